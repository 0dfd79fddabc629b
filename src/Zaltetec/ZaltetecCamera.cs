using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
namespace Zaltetec
{
  public partial class ZaltetecCamera : IDisposable
  {
    [MessagePack.IgnoreMember]
    internal unsafe Engine.Camera* camera;
    internal virtual unsafe void SetInternal(Engine.Camera* camera)
    {
      this.camera = camera;
    }
    internal unsafe Engine.Camera* GetInternal()
    {
      return this.camera;
    }
    /// <summary>
    /// Allocates 360 bytes, a size that delete must repeat, and constructs the camera in them. If
    /// coz throws, the block is freed and no pointer is stored.
    /// </summary>
    public unsafe ZaltetecCamera(int screenWidth, int screenHeight)
    {
      Engine.Camera* ptr0 = (Engine.Camera*)Module1.@new(360ul);
      var hasThrown = false;
      try
      {
        Engine.Camera* __temp0;
        if (ptr0 != null)
        {
          __temp0 = Module1.coz(ptr0, screenWidth, screenHeight);
        }
        else
        {
          __temp0 = (Engine.Camera*)0;
        }
        // Set only after coz has returned, so the finally frees ptr0 only on a throw.
        hasThrown = true;
        this.SetInternal(__temp0);
      }
      finally
      {
        if (!hasThrown)
        {
          Module1.delete((void*)ptr0, 360ul);
        }
      }
    }
    /// <summary>
    /// Wraps an existing native camera without allocating.
    /// </summary>
    internal unsafe ZaltetecCamera(Engine.Camera* input)
    {
      this.SetInternal(input);
    }
    private void ReleaseManaged()
    {
      dcx();
    }
    /// <summary>
    /// Calls Camera_dtor and then frees 360 bytes, which must match the constructor's allocation,
    /// and clears the pointer. A null pointer is skipped.
    /// </summary>
    private unsafe void dcx()
    {
      Engine.Camera* ptr0 = camera;
      if (ptr0 != null)
      {
        Module1.Camera_dtor(ptr0);
        Module1.delete((void*)ptr0, 360ul);
        camera = null;
      }
    }
    public unsafe void OpenEditorWindow(ZaltetecImGuiWrapper gui)
    {
      Module1.cpc(camera, gui.imguiwrapper);
    }
    /// <summary>
    /// Both branches call dcx, so the release path is the same whether or not disposing is true.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      if (disposing)
      {
        dcx();
      }
      else
      {
        dcx();
      }

    }
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }
  }

}

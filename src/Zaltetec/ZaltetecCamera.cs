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
      Engine.Camera* memory = (Engine.Camera*)Module1.@new(360ul);
      var constructed = false;
      try
      {
        Engine.Camera* instance = memory != null ? Module1.coz(memory, screenWidth, screenHeight) : null;
        // Set only after coz has returned, so the finally frees memory only on a throw.
        constructed = true;
        this.SetInternal(instance);
      }
      finally
      {
        if (!constructed)
        {
          Module1.delete(memory, 360ul);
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
      ReleaseNative();
    }
    /// <summary>
    /// Calls Camera_dtor and then frees 360 bytes, which must match the constructor's allocation,
    /// and clears the pointer. A null pointer is skipped.
    /// </summary>
    private unsafe void ReleaseNative()
    {
      if (camera != null)
      {
        Module1.Camera_dtor(camera);
        Module1.delete(camera, 360ul);
        camera = null;
      }
    }
    public unsafe void OpenEditorWindow(ZaltetecImGuiWrapper gui)
    {
      Module1.cpc(camera, gui.imguiwrapper);
    }
    /// <summary>
    /// Both branches call ReleaseNative, so the release path is the same whether or not disposing
    /// is true.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      if (disposing)
      {
        ReleaseNative();
      }
      else
      {
        ReleaseNative();
      }

    }
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }
  }

}

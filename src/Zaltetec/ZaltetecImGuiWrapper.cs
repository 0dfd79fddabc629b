/*
 * Wraps a native ImGuiWrapper that lives in unmanaged memory and forwards each public call to a
 * Module1 function, passing the stored pointer as the first argument. The public constructor
 * allocates 104 bytes with Module1.@new, builds the object there with cpf and the application's
 * native pointer, and frees the block if cpf throws. ReleaseNative tears it down. Native pointers
 * from other wrappers (scene render data, font, style editor, camera) are read straight from their
 * internal fields at call time, so those objects must still be undisposed when passed in.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
namespace Zaltetec
{
  public partial class ZaltetecImGuiWrapper : IDisposable
  {
    /// <summary>
    /// Excluded from MessagePack serialization. It stays null once ReleaseNative has run, and every
    /// forwarding method passes it as it stands.
    /// </summary>
    [MessagePack.IgnoreMember]
    internal unsafe Engine.ImGuiWrapper* imguiwrapper;
    /// <summary>
    /// Virtual and called from both constructors, so a subclass override runs before that
    /// subclass's own constructor body.
    /// </summary>
    internal virtual unsafe void SetInternal(Engine.ImGuiWrapper* imguiwrapper)
    {
      this.imguiwrapper = imguiwrapper;
    }
    internal unsafe Engine.ImGuiWrapper* GetInternal()
    {
      return this.imguiwrapper;
    }
    public unsafe ZaltetecImGuiWrapper(ZaltetecApplication app)
    {
      Engine.ImGuiWrapper* memory = (Engine.ImGuiWrapper*)Module1.@new(104ul);
      var constructed = false;
      try
      {
        // Reading app.application happens inside the try, so a null app throws
        // NullReferenceException here and the finally still frees the 104 bytes. If @new returns
        // null, cpf is skipped and the wrapper keeps a null pointer.
        Engine.ImGuiWrapper* instance = memory != null ? Module1.cpf(memory, app.application) : null;
        // Set only after cpf has returned, so the finally frees memory only when construction
        // threw, and the exception then propagates.
        constructed = true;
        this.SetInternal(instance);
      }
      finally
      {
        if (!constructed)
        {
          Module1.delete(memory, 104ul);
        }
      }
    }
    /// <summary>
    /// Adopts input without allocating. Dispose still runs ImGuiWrapper_dtor and deletes it as 104
    /// bytes, so input must be a block of that size that nothing else frees.
    /// </summary>
    internal unsafe ZaltetecImGuiWrapper(Engine.ImGuiWrapper* input)
    {
      this.SetInternal(input);
    }
    private void ReleaseManaged()
    {
      ReleaseNative();
    }
    /// <summary>
    /// Calls ImGuiWrapper_dtor and then frees 104 bytes, which must match the constructor's
    /// allocation, and clears the pointer. A null pointer is skipped.
    /// </summary>
    private unsafe void ReleaseNative()
    {
      if (imguiwrapper != null)
      {
        Module1.ImGuiWrapper_dtor(imguiwrapper);
        Module1.delete(imguiwrapper, 104ul);
        imguiwrapper = null;
      }
    }
    public unsafe void Initialize(ZaltetecSceneRenderData data)
    {
      // A disposed data object has a null scenerenderdata field, and that null is what cpg
      // receives.
      Module1.cpg(imguiwrapper, data.scenerenderdata);
    }
    public unsafe void Update(float dt)
    {
      Module1.cph(imguiwrapper, dt);
    }
    public unsafe void Draw(float dt)
    {
      Module1.cpi(imguiwrapper, dt);
    }
    public unsafe void CloseGenericWindows()
    {
      Module1.cpj(imguiwrapper);
    }
    public unsafe int GenericWindowCount()
    {
      return Module1.cpk(imguiwrapper);
    }
    public unsafe void AddCustomFont(ZaltetecImGuiFont font)
    {
      Module1.cpl(imguiwrapper, font.imguifont);
    }
    public unsafe void ApplyCustomStyle(ZaltetecImGuiStyleEditor style)
    {
      Module1.cpm(imguiwrapper, style.imguistyleeditor);
    }
    public unsafe void SetCustomFontEvent(ZaltetecDelegate function)
    {
      // Only the value from ToFunctionPointer reaches cpn; the ZaltetecDelegate object itself is
      // not kept by this class.
      Module1.cpn(imguiwrapper, function.ToFunctionPointer());
    }
    public unsafe void SetCustomStyleEvent(ZaltetecDelegate function)
    {
      Module1.cpo(imguiwrapper, function.ToFunctionPointer());
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool BeginMainMenuBar()
    {
      return Module1.cpp(imguiwrapper);
    }
    public unsafe void EndMainMenuBar()
    {
      Module1.cpq(imguiwrapper);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool BeginMenuBar()
    {
      return Module1.cpr(imguiwrapper);
    }
    public unsafe void EndMenuBar()
    {
      Module1.cps(imguiwrapper);
    }
    public unsafe void EndMenu()
    {
      Module1.cpu(imguiwrapper);
    }
    public unsafe void End()
    {
      Module1.cpx(imguiwrapper);
    }
    public unsafe void CloseCurrentPopup()
    {
      Module1.cqd(imguiwrapper);
    }
    public unsafe void EndPopup()
    {
      Module1.cqe(imguiwrapper);
    }
    public unsafe void DockSpace()
    {
      Module1.cqg(imguiwrapper);
    }
    public unsafe void EditorDockLayout()
    {
      Module1.cqh(imguiwrapper);
    }
    public unsafe void PushFont(ZaltetecImGuiFont font)
    {
      Module1.cqi(imguiwrapper, font.imguifont);
    }
    public unsafe void PopFont()
    {
      Module1.cqj(imguiwrapper);
    }
    public unsafe void PopStyleColor()
    {
      Module1.cql(imguiwrapper);
    }
    public unsafe void Separator()
    {
      Module1.cqm(imguiwrapper);
    }
    public unsafe void SameLine()
    {
      Module1.cqn(imguiwrapper);
    }
    public unsafe void PushItemWidth(float width)
    {
      Module1.cqo(imguiwrapper, width);
    }
    public unsafe void PopItemWidth()
    {
      Module1.cqp(imguiwrapper);
    }
    public unsafe void SetNextWindowPosCenter(ZaltetecImGuiCondition condition)
    {
      // The cast is by numeric value, so ZaltetecImGuiCondition and Engine.EImGuiCondition must
      // keep matching member values.
      Module1.cqs(imguiwrapper, (Engine.EImGuiCondition)condition);
    }
    public unsafe void SetScrollHereY(float value)
    {
      Module1.cqv(imguiwrapper, value);
    }
    public unsafe void SetKeyboardFocusHere(int offset)
    {
      Module1.crf(imguiwrapper, offset);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool IsMouseInGui()
    {
      return Module1.cri(imguiwrapper);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool IsKeyboardInGui()
    {
      return Module1.crj(imguiwrapper);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool IsMouseInMenuBar()
    {
      return Module1.crk(imguiwrapper);
    }
    public unsafe void DebugRenderVisualization(ZaltetecCamera camera)
    {
      // Reads the camera's field directly rather than through GetInternal.
      Module1.crm(imguiwrapper, camera.camera);
    }
    /// <summary>
    /// Both branches end in ReleaseNative: the true branch goes through ReleaseManaged, the false
    /// branch calls it directly.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      if (disposing)
      {
        ReleaseManaged();
      }
      else
      {
        ReleaseNative();
      }

    }
    public void Dispose()
    {
      Dispose(true);
      // A later second Dispose does nothing, because ReleaseNative skips a null pointer.
      GC.SuppressFinalize(this);
    }
  }

}

using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
namespace Zaltetec
{
  /// <summary>
  /// Owns one native engine core that the constructor allocates and the release path frees.
  /// </summary>
  public class IxteTorCore : IDisposable
  {
    internal unsafe Engine.EngineCore* enginecore;
    /// <summary>
    /// Allocates 64 bytes, constructs the core in them and keeps the pointer. If csx throws, the
    /// finally frees the block and the exception propagates.
    /// </summary>
    public unsafe IxteTorCore()
    {
      Engine.EngineCore* memory = (Engine.EngineCore*)Module1.@new(64ul);
      var constructed = false;
      try
      {
        Engine.EngineCore* instance = memory != null ? Module1.csx(memory) : null;
        // Set only after csx has returned, so the finally frees memory only when construction threw.
        constructed = true;
        enginecore = instance;
      }
      finally
      {
        if (!constructed)
        {
          Module1.delete(memory, 64ul);
        }
      }
    }
    private void ReleaseManaged()
    {
      ReleaseNative();
    }
    /// <summary>
    /// Calls csy and then frees 64 bytes, which must match the constructor's allocation, and clears
    /// the pointer. A null pointer is skipped.
    /// </summary>
    private unsafe void ReleaseNative()
    {
      if (enginecore != null)
      {
        Module1.csy(enginecore);
        Module1.delete(enginecore, 64ul);
        enginecore = null;
      }
    }
    public unsafe void EngineDebug()
    {
      Module1.cta(enginecore);
    }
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
      GC.SuppressFinalize(this);
    }
  }

}

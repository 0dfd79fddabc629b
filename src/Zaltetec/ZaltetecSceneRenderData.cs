/*
 * Wraps a native SceneRenderData of 856 bytes and forwards each public call to a Module1 function
 * with the stored pointer. Construction and teardown follow the same pattern as the other
 * wrappers: allocate with Module1.@new, build with ctg, free on a throw, and in ReleaseNative run
 * cek and then delete. Entities and lights are registered with native pointers taken from
 * component wrappers, and ints come back. Those ints, and material indices, are passed back
 * unchecked to the unregister, update and material calls. Materials cross the boundary as
 * ZaltetecMaterial wrappers around raw native pointers.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
namespace Zaltetec
{
  public class ZaltetecSceneRenderData : IDisposable
  {
    /// <summary>
    /// Excluded from MessagePack serialization. It is null after ReleaseNative, and later calls
    /// would pass that null on.
    /// </summary>
    [MessagePack.IgnoreMember]
    internal unsafe Engine.SceneRenderData* scenerenderdata;
    /// <summary>
    /// Virtual and called from both constructors, so an override runs before a subclass constructor
    /// body.
    /// </summary>
    internal virtual unsafe void SetInternal(Engine.SceneRenderData* scenerenderdata)
    {
      this.scenerenderdata = scenerenderdata;
    }
    internal unsafe Engine.SceneRenderData* GetInternal()
    {
      return this.scenerenderdata;
    }
    public unsafe ZaltetecSceneRenderData()
    {
      Engine.SceneRenderData* memory = (Engine.SceneRenderData*)Module1.@new(856ul);
      var constructed = false;
      try
      {
        // If @new returns null, ctg is skipped and the instance keeps a null pointer.
        Engine.SceneRenderData* instance = memory != null ? Module1.ctg(memory) : null;
        // Set only after ctg has returned, so the finally frees memory only on a throw.
        constructed = true;
        this.SetInternal(instance);
      }
      finally
      {
        if (!constructed)
        {
          Module1.delete(memory, 856ul);
        }
      }
    }
    /// <summary>
    /// Adopts input without allocating. Dispose still deletes it as 856 bytes, so it must be a
    /// block of that size with no other owner.
    /// </summary>
    internal unsafe ZaltetecSceneRenderData(Engine.SceneRenderData* input)
    {
      this.SetInternal(input);
    }
    private void ReleaseManaged()
    {
      ReleaseNative();
    }
    /// <summary>
    /// Calls cek and then frees 856 bytes, which must match the constructor's allocation, and clears
    /// the pointer. A null pointer is skipped.
    /// </summary>
    private unsafe void ReleaseNative()
    {
      if (scenerenderdata != null)
      {
        Module1.cek(scenerenderdata);
        Module1.delete(scenerenderdata, 856ul);
        scenerenderdata = null;
      }
    }
    public unsafe void Clear()
    {
      Module1.cth(scenerenderdata);
    }
    public unsafe int RegisterEntity(ZaltetecTransformComponent transform, ZaltetecMeshComponent mesh)
    {
      // Returns cti's int unchanged. The int-taking methods below do no range or validity check on
      // this side.
      return Module1.cti(scenerenderdata, transform.transformcomponent, mesh.meshcomponent);
    }
    public unsafe void UnregisterEntity(int instanceId)
    {
      Module1.ctj(scenerenderdata, instanceId);
    }
    public unsafe int RegisterLight(ZaltetecAreaLight light, ZaltetecTransformComponent transform)
    {
      return Module1.ctk(scenerenderdata, light.arealight, transform.transformcomponent);
    }
    public unsafe void UnregisterLight(int instanceId)
    {
      Module1.ctl(scenerenderdata, instanceId);
    }
    public unsafe void UpdateTransform(int index, ZaltetecTransformComponent transform)
    {
      // Argument order here is index then transform, while UpdateLight takes the light first and
      // the id second.
      Module1.ctm(scenerenderdata, index, transform.transformcomponent);
    }
    public unsafe void UpdateLight(ZaltetecAreaLight light, int instanceId)
    {
      Module1.ctn(scenerenderdata, light.arealight, instanceId);
    }
    public unsafe void SetRenderer(ZaltetecRendererType type)
    {
      Module1.cto(scenerenderdata, (Engine.ERendererType)type);
    }
    public unsafe void SetRenderCamera(ZaltetecCamera camera)
    {
      // A disposed camera has a null camera field, and that null is passed to ctp.
      Module1.ctp(scenerenderdata, camera.camera);
    }
    public unsafe void RenderScene()
    {
      Module1.ctq(scenerenderdata);
    }
    public unsafe void PostFrame()
    {
      Module1.ctr(scenerenderdata);
    }
    public unsafe void OpenRenderStatistics()
    {
      Module1.cts(scenerenderdata);
    }
    public unsafe void RenderStatistics()
    {
      Module1.ctt(scenerenderdata);
    }
    public unsafe void RenderDebugRays(ZaltetecImGuiWrapper gui)
    {
      Module1.ctu(scenerenderdata, gui.imguiwrapper);
    }
    /// <summary>
    /// Cast to Engine.ERenderMode by value. GetRenderMode returns a raw int, so cast it back to
    /// ZaltetecRenderMode to compare.
    /// </summary>
    public unsafe void ChangeRendermode(ZaltetecRenderMode mode)
    {
      Module1.ctx(scenerenderdata, (Engine.ERenderMode)mode);
    }
    public unsafe int GetRenderMode()
    {
      return Module1.cty(scenerenderdata);
    }
    public unsafe void SetNextEventEstimation([MarshalAs(UnmanagedType.U1)] bool enabled)
    {
      // U1 marshals the flag as a single byte.
      Module1.ctz(scenerenderdata, enabled);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool GetNextEventEstimation()
    {
      return Module1.cua(scenerenderdata);
    }
    public unsafe void SetMaxPathDepth(uint value)
    {
      // The setters in this group take uint while the matching getters return int, so a round trip
      // needs a cast. For example, SetMaxPathDepth(8u) is read back as 8.
      Module1.cub(scenerenderdata, value);
    }
    public unsafe int GetMaxPathDepth()
    {
      return Module1.cuc(scenerenderdata);
    }
    public unsafe void SetMaxTransmissivePathDepth(uint value)
    {
      Module1.cud(scenerenderdata, value);
    }
    public unsafe int GetMaxTransmissivePathDepth()
    {
      return Module1.cue(scenerenderdata);
    }
    public unsafe void SetMaxSecondaryRayLevel(uint value)
    {
      Module1.cuf(scenerenderdata, value);
    }
    public unsafe int GetMaxSecondaryRayLevel()
    {
      return Module1.cug(scenerenderdata);
    }
    public unsafe int GetMaterialOffset(int index)
    {
      // index is forwarded unchanged. The same holds for GetMaterialCount.
      return Module1.cuh(scenerenderdata, index);
    }
    public unsafe int GetMaterialCount(int index)
    {
      return Module1.cui(scenerenderdata, index);
    }
    /// <summary>
    /// Every call wraps the returned native pointer in a new ZaltetecMaterial, so two calls give two
    /// distinct wrappers.
    /// </summary>
    public unsafe ZaltetecMaterial GetMaterial(int instanceId, int objectMaterialId)
    {
      return new ZaltetecMaterial(Module1.cuj(scenerenderdata, instanceId, objectMaterialId));
    }
    public unsafe ZaltetecMaterial GetMaterial(int materialId)
    {
      // The one-argument overload calls cuj with two arguments instead of three, so it reaches a
      // different native overload, and each call still wraps the result in a new ZaltetecMaterial.
      return new ZaltetecMaterial(Module1.cuj(scenerenderdata, materialId));
    }
    public unsafe void SetMaterial(int instanceId, int objectMaterialId, ZaltetecMaterial material)
    {
      // Passes material.material as it stands, so a disposed material passes a null pointer.
      Module1.cuk(scenerenderdata, instanceId, objectMaterialId, material.material);
    }
    public unsafe void CreateSeparateMaterialsForInstance(int instanceId)
    {
      // instanceId is forwarded unchanged to cul.
      Module1.cul(scenerenderdata, instanceId);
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
      // A later second Dispose does nothing, because ReleaseNative skips a null pointer.
      GC.SuppressFinalize(this);
    }
  }

}

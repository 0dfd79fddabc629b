// Stand-in for the native engine's scene, camera and material entry points (see
// shared/ENGINE-STANDIN.md). Nothing is rendered: RenderScene and RenderStatistics write one line
// each to Engine.Window.Screen.
using System;
using System.Collections.Generic;

internal static unsafe partial class Module1
{
    private const ulong MaterialSize = 120;

    private sealed class Entity
    {
        public int Offset, Count;
        public Engine.TransformComponent Transform;
    }

    private sealed class Light
    {
        public Engine.AreaLight AreaLight;
        public Engine.TransformComponent Transform;
    }

    private sealed class Scene
    {
        public readonly Dictionary<int, Entity> Entities = new Dictionary<int, Entity>();
        public readonly Dictionary<int, Light> Lights = new Dictionary<int, Light>();
        public readonly List<IntPtr> Materials = new List<IntPtr>();
        public readonly List<IntPtr> Allocated = new List<IntPtr>();
        public readonly Dictionary<IntPtr, int> MeshSlots = new Dictionary<IntPtr, int>();
        public int NextEntity, NextLight;
    }

    private static Scene SceneOf(Engine.SceneRenderData* data) => (Scene)table[(IntPtr)data];
    private static List<IntPtr> TexturesOf(Engine.Material* material) => (List<IntPtr>)table[(IntPtr)material];

    internal static Engine.Camera* coz(Engine.Camera* camera, int screenWidth, int screenHeight)
    {
        camera->Width = screenWidth;
        camera->Height = screenHeight;
        return camera;
    }

    internal static void Camera_dtor(Engine.Camera* camera)
    {
    }

    internal static Engine.TransformComponent* TransformComponent_init(Engine.TransformComponent* transform) => transform;
    internal static Engine.AreaLight* AreaLight_init(Engine.AreaLight* light) => light;
    internal static Engine.MeshComponent* MeshComponent_init(Engine.MeshComponent* mesh) => mesh;

    internal static Engine.Ray* Ray_init(Engine.Ray* ray)
    {
        ray->DirectionZ = 1;
        return ray;
    }

    internal static Engine.TextureInstance* TextureInstance_init(Engine.TextureInstance* texture)
    {
        texture->Type = Engine.TextureType.Texture2D;
        return texture;
    }

    internal static Engine.TextureType TextureInstance_GetType(Engine.TextureInstance* texture) => texture->Type;

    internal static void TextureInstance_SetType(Engine.TextureInstance* texture, Engine.TextureType type)
    {
        texture->Type = type;
    }

    internal static Engine.Material* Material_init(Engine.Material* material)
    {
        material->Metallic = 0;
        table[(IntPtr)material] = new List<IntPtr>();
        return material;
    }

    internal static void Material_AddTexture(Engine.Material* material, Engine.TextureInstance* texture)
    {
        TexturesOf(material).Add((IntPtr)texture);
    }

    internal static void Material_RemoveTexture(Engine.Material* material, Engine.TextureInstance* texture)
    {
        TexturesOf(material).Remove((IntPtr)texture);
    }

    internal static IntPtr[] Material_GetTextures(Engine.Material* material) => TexturesOf(material).ToArray();

    /// <summary>
    /// True when texture indexes one of the material's textures and channel is R, G, B or A.
    /// </summary>
    internal static bool Material_LinkTextureChannel(Engine.Material* material, int texture, int channel, int parameter)
    {
        return texture >= 0 && texture < TexturesOf(material).Count && channel >= 0 && channel <= 3;
    }

    internal static Engine.SceneRenderData* ctg(Engine.SceneRenderData* data)
    {
        table[(IntPtr)data] = new Scene();
        return data;
    }

    internal static void cek(Engine.SceneRenderData* data)
    {
        cth(data);
        table.Remove((IntPtr)data);
    }

    /// <summary>
    /// Empties the scene and frees the materials it allocated.
    /// </summary>
    internal static void cth(Engine.SceneRenderData* data)
    {
        foreach (var material in SceneOf(data).Allocated)
        {
            table.Remove(material);
            delete((void*)material, MaterialSize);
        }
        table[(IntPtr)data] = new Scene();
    }

    private static IntPtr NewMaterial(Scene scene)
    {
        var material = (IntPtr)Material_init((Engine.Material*)@new(MaterialSize));
        scene.Allocated.Add(material);
        return material;
    }

    /// <summary>
    /// Instances of one mesh share its material slot; the first instance of a mesh adds a new
    /// material at the end of the list.
    /// </summary>
    internal static int cti(Engine.SceneRenderData* data, Engine.TransformComponent* transform, Engine.MeshComponent* mesh)
    {
        var scene = SceneOf(data);
        if (!scene.MeshSlots.TryGetValue((IntPtr)mesh, out int slot))
        {
            slot = scene.Materials.Count;
            scene.MeshSlots[(IntPtr)mesh] = slot;
            scene.Materials.Add(NewMaterial(scene));
        }
        int id = scene.NextEntity++;
        scene.Entities[id] = new Entity { Offset = slot, Count = 1, Transform = *transform };
        return id;
    }

    internal static void ctj(Engine.SceneRenderData* data, int instanceId)
    {
        SceneOf(data).Entities.Remove(instanceId);
    }

    internal static int ctk(Engine.SceneRenderData* data, Engine.AreaLight* light, Engine.TransformComponent* transform)
    {
        var scene = SceneOf(data);
        int id = scene.NextLight++;
        scene.Lights[id] = new Light { AreaLight = *light, Transform = *transform };
        return id;
    }

    internal static void ctl(Engine.SceneRenderData* data, int instanceId)
    {
        SceneOf(data).Lights.Remove(instanceId);
    }

    internal static void ctm(Engine.SceneRenderData* data, int index, Engine.TransformComponent* transform)
    {
        SceneOf(data).Entities[index].Transform = *transform;
    }

    internal static void ctn(Engine.SceneRenderData* data, Engine.AreaLight* light, int instanceId)
    {
        SceneOf(data).Lights[instanceId].AreaLight = *light;
    }

    internal static void cto(Engine.SceneRenderData* data, Engine.ERendererType type) => data->Renderer = type;
    internal static void ctp(Engine.SceneRenderData* data, Engine.Camera* camera) => data->Camera = camera;
    internal static void ctx(Engine.SceneRenderData* data, Engine.ERenderMode mode) => data->Mode = mode;
    internal static int cty(Engine.SceneRenderData* data) => (int)data->Mode;
    internal static void ctz(Engine.SceneRenderData* data, bool enabled) => data->NextEventEstimation = enabled;
    internal static bool cua(Engine.SceneRenderData* data) => data->NextEventEstimation;
    internal static void cub(Engine.SceneRenderData* data, uint value) => data->MaxPathDepth = value;
    internal static int cuc(Engine.SceneRenderData* data) => (int)data->MaxPathDepth;
    internal static void cud(Engine.SceneRenderData* data, uint value) => data->MaxTransmissivePathDepth = value;
    internal static int cue(Engine.SceneRenderData* data) => (int)data->MaxTransmissivePathDepth;
    internal static void cuf(Engine.SceneRenderData* data, uint value) => data->MaxSecondaryRayLevel = value;
    internal static int cug(Engine.SceneRenderData* data) => (int)data->MaxSecondaryRayLevel;

    internal static void ctq(Engine.SceneRenderData* data)
    {
        var scene = SceneOf(data);
        string camera = data->Camera == null ? "no camera set" : $"camera {data->Camera->Width}x{data->Camera->Height}";
        Engine.Window.Write($"scene rendered: {data->Renderer}, {data->Mode}, {scene.Entities.Count} entities, {scene.Lights.Count} lights, {camera}, NEE {(data->NextEventEstimation ? "on" : "off")}, depths {data->MaxPathDepth}/{data->MaxTransmissivePathDepth}/{data->MaxSecondaryRayLevel}");
    }

    internal static void ctr(Engine.SceneRenderData* data) => data->Frames++;
    internal static void cts(Engine.SceneRenderData* data) => data->StatisticsOpen = true;

    internal static void ctt(Engine.SceneRenderData* data)
    {
        if (data->StatisticsOpen)
        {
            var scene = SceneOf(data);
            Engine.Window.Write($"render statistics: {data->Frames} frames, {scene.Entities.Count} entities, {scene.Lights.Count} lights, {scene.Materials.Count} materials");
        }
    }

    internal static void ctu(Engine.SceneRenderData* data, Engine.ImGuiWrapper* gui)
    {
        Widget(gui, $"DebugRays({SceneOf(data).Entities.Count} entities)");
    }

    internal static int cuh(Engine.SceneRenderData* data, int index) => SceneOf(data).Entities[index].Offset;
    internal static int cui(Engine.SceneRenderData* data, int index) => SceneOf(data).Entities[index].Count;

    internal static Engine.Material* cuj(Engine.SceneRenderData* data, int instanceId, int objectMaterialId)
    {
        var scene = SceneOf(data);
        return (Engine.Material*)scene.Materials[scene.Entities[instanceId].Offset + objectMaterialId];
    }

    internal static Engine.Material* cuj(Engine.SceneRenderData* data, int materialId)
    {
        return (Engine.Material*)SceneOf(data).Materials[materialId];
    }

    internal static void cuk(Engine.SceneRenderData* data, int instanceId, int objectMaterialId, Engine.Material* material)
    {
        var scene = SceneOf(data);
        scene.Materials[scene.Entities[instanceId].Offset + objectMaterialId] = (IntPtr)material;
    }

    /// <summary>
    /// Copies the instance's materials into new slots at the end and points the instance there.
    /// </summary>
    internal static void cul(Engine.SceneRenderData* data, int instanceId)
    {
        var scene = SceneOf(data);
        var entity = scene.Entities[instanceId];
        int offset = scene.Materials.Count;
        for (int k = 0; k < entity.Count; k++)
        {
            var copy = NewMaterial(scene);
            Buffer.MemoryCopy((void*)scene.Materials[entity.Offset + k], (void*)copy, MaterialSize, MaterialSize);
            scene.Materials.Add(copy);
        }
        entity.Offset = offset;
    }
}

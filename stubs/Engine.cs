// Stand-in for the native engine's types (see shared/ENGINE-STANDIN.md): one plain struct per
// native type the library names. A field the library reads straight from the block sits at
// offset 0, and every struct fits in the byte count the library allocates for it.
using System;
using System.Runtime.InteropServices;

namespace Engine
{
    internal enum TextureType { Texture2D, Texture3D, Cubemap }
    internal enum EImGuiCondition { None = 0, Always = 1, Once = 2, FirstUseEver = 4, Appearing = 8 }
    internal enum ERendererType { Rasterizer, PathTracer }
    internal enum ERenderMode { Shaded, Albedo, Normal }

    internal struct Float4 { public float X, Y, Z, W; }
    internal struct EngineCore { }
    internal struct MemoryCheck { public long FirstBlock; }
    internal struct ApplicationConfig { public int Width; }
    internal struct Camera { public int Width, Height; }
    internal struct Material { public float Metallic; }
    internal struct TextureInstance { public TextureType Type; }
    internal struct Ray { public float OriginX, OriginY, OriginZ, DirectionX, DirectionY, DirectionZ; }
    internal struct CollisionComponent { public Float4 Data1; public int Shape; }
    internal struct ImGuiStyleEditor { public float WindowRounding; }
    internal struct ImGuiFont { }
    internal struct ImGuiTextInput { }
    internal struct MeshComponent { }
    internal struct CollisionData { }
    internal struct ResourceManager { }
    [StructLayout(LayoutKind.Sequential, Size = 64)] internal struct TransformComponent { }
    [StructLayout(LayoutKind.Sequential, Size = 32)] internal struct AreaLight { }

    internal unsafe struct NodeEditor
    {
        public int Selected;
        public IntPtr OnNodeRemoved;
    }

    internal unsafe struct SceneRenderData
    {
        public ERendererType Renderer;
        public ERenderMode Mode;
        public Camera* Camera;
        public bool NextEventEstimation, StatisticsOpen;
        public uint MaxPathDepth, MaxTransmissivePathDepth, MaxSecondaryRayLevel;
        public int Frames;
    }

    internal unsafe struct ImGuiWrapper
    {
        public Application* Application;
        public SceneRenderData* Scene;
        public IntPtr FontEvent, StyleEvent;
        public int OpenWindows;
        public float WindowRounding;
        public bool MainMenuBarDrawn, KeyboardFocus;
    }

    internal unsafe struct Texture
    {
        public TextureType Type;
        public bool Loaded;

        public static Texture* create()
        {
            return (Texture*)Module1.@new((ulong)sizeof(Texture));
        }

        /// <summary>
        /// Succeeds only for a defined texture type.
        /// </summary>
        public bool Load()
        {
            Loaded = Enum.IsDefined(Type);
            return Loaded;
        }

        public new TextureType GetType()
        {
            return Type;
        }

        public void SetType(TextureType type)
        {
            Type = type;
        }
    }

    internal unsafe struct AABB
    {
        public float MinX, MinY, MinZ, MaxX, MaxY, MaxZ;

        /// <summary>
        /// A new unit box (0,0,0)-(1,1,1).
        /// </summary>
        public static AABB* create()
        {
            var box = (AABB*)Module1.@new((ulong)sizeof(AABB));
            box->MaxX = box->MaxY = box->MaxZ = 1;
            return box;
        }

        public float Area()
        {
            float dx = MaxX - MinX, dy = MaxY - MinY, dz = MaxZ - MinZ;
            return 2 * (dx * dy + dy * dz + dz * dx);
        }
    }

    internal unsafe struct Application
    {
        public EngineCore* Core;
        public double Clock;
        public long Frame;
        public IntPtr OnSizeChanged;
        public bool Dragging;

        public static Application* create(EngineCore* core)
        {
            var application = (Application*)Module1.@new((ulong)sizeof(Application));
            application->Core = core;
            return application;
        }

        public void Update(float dt)
        {
            Clock += dt;
        }

        public void StartFrame()
        {
            if (Window.StartFrame())
            {
                Module1.Call(OnSizeChanged);
            }
            if (Dragging && !Window.Buttons[0])
            {
                Dragging = false;
                Window.Write($"window drag ended");
            }
        }

        public void EndFrame()
        {
            Frame++;
            Window.Write($"frame {Frame} presented at {Clock:0.###} s");
        }

        public bool KeyDown(int key) => Window.IsDown(Window.Keys, key);
        public bool KeyPressed(int key) => Window.IsDown(Window.Keys, key) && !Window.IsDown(Window.PreviousKeys, key);
        public bool KeyReleased(int key) => !Window.IsDown(Window.Keys, key) && Window.IsDown(Window.PreviousKeys, key);
        public bool MouseDown(int button) => Window.IsDown(Window.Buttons, button);
        public bool MousePressed(int button) => Window.IsDown(Window.Buttons, button) && !Window.IsDown(Window.PreviousButtons, button);
        public bool MouseReleased(int button) => !Window.IsDown(Window.Buttons, button) && Window.IsDown(Window.PreviousButtons, button);

        /// <summary>
        /// True when this frame's wheel delta is non-zero and has the sign of direction.
        /// </summary>
        public bool MouseWheelScroll(int direction)
        {
            return Window.Wheel != 0 && Math.Sign(Window.Wheel) == Math.Sign(direction);
        }

        public void SetCursorHidden(bool hidden)
        {
            Window.Write($"cursor {(hidden ? "hidden" : "shown")}");
        }

        public void StartDragWindow()
        {
            Dragging = true;
            Window.Write($"window drag started");
        }

        public void RenderTextureFullscreen(Texture* texture, bool sRGB)
        {
            if (texture->Loaded)
            {
                Window.Write($"fullscreen texture {texture->Type}, sRGB {(sRGB ? "on" : "off")}");
            }
            else
            {
                Window.Write($"fullscreen texture not loaded");
            }
        }

        public void SetOnSizeChanged(IntPtr function)
        {
            OnSizeChanged = function;
        }

        public void ClearCallbacks()
        {
            OnSizeChanged = IntPtr.Zero;
        }
    }
}

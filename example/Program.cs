// The library's example: one small scene with a GUI and a node editor, run for three frames on the
// engine stand-in, which writes what the engine would draw as text lines.
using System;
using Zaltetec;

const int KeyA = 65;

var memoryCheck = new ZaltetecMemoryCheck();
var core = new IxteTorCore();
var application = new ZaltetecApplication(core);
var camera = new ZaltetecCamera(1280, 720);

var scene = new ZaltetecSceneRenderData();
var mesh = new ZaltetecMeshComponent();
scene.RegisterEntity(new ZaltetecTransformComponent(), mesh);
scene.RegisterEntity(new ZaltetecTransformComponent(), mesh);
scene.RegisterLight(new ZaltetecAreaLight(), new ZaltetecTransformComponent());
scene.SetRenderer(ZaltetecRendererType.PathTracer);
scene.SetRenderCamera(camera);

var gui = new ZaltetecImGuiWrapper(application);
gui.Initialize(scene);

var editor = new ZaltetecNodeEditor();
var source = new ZaltetecNode { NodeId = 1 };
var target = new ZaltetecNode { NodeId = 2 };
var linked = new ZaltetecDelegate(() => Console.WriteLine("node 2: input connected"));
target.SetOnInputSetEvent(linked);
editor.AddConnection(1, 0, 2, 0);

for (int frame = 1; frame <= 3; frame++)
{
    if (frame == 2) Engine.Window.KeyEvent(KeyA, true);
    if (frame == 3) Engine.Window.KeyEvent(KeyA, false);
    application.StartFrame();
    application.Update(1 / 60f);
    Console.WriteLine($"frame {frame}: key A down {application.KeyDown(KeyA)}, pressed {application.KeyPressed(KeyA)}, released {application.KeyReleased(KeyA)}");

    scene.RenderScene();
    scene.PostFrame();

    gui.Update(1 / 60f);
    if (gui.BeginMainMenuBar())
    {
        gui.EndMainMenuBar();
    }
    gui.Draw(1 / 60f);

    editor.StartDraw();
    editor.StartNode(1);
    editor.EndNode();
    editor.StartNode(2);
    editor.EndNode();
    editor.EndDraw();

    application.EndFrame();
}

GC.KeepAlive(linked);
core.EngineDebug();
gui.Dispose();
scene.Dispose();
camera.Dispose();
core.Dispose();
// The application, mesh, transforms, light and nodes have no Dispose, so their blocks stay live.
Console.WriteLine($"native blocks made since the memory check and still live: {memoryCheck.CheckMemoryLeaks()}");
memoryCheck.Dispose();

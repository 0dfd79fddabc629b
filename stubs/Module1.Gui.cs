// Stand-in for the native engine's ImGui entry points (see shared/ENGINE-STANDIN.md). There is no
// ImGui: each layout call appends its name to the frame's widget list, and Draw writes that list as
// one line to Engine.Window.Screen.
using System;
using System.Collections.Generic;

internal static unsafe partial class Module1
{
    private sealed class Gui
    {
        public readonly List<string> Widgets = new List<string>();
        public readonly List<IntPtr> Fonts = new List<IntPtr>();
    }

    private static Gui GuiOf(Engine.ImGuiWrapper* gui) => (Gui)table[(IntPtr)gui];

    private static void Widget(Engine.ImGuiWrapper* gui, FormattableString entry)
    {
        GuiOf(gui).Widgets.Add(FormattableString.Invariant(entry));
    }

    internal static Engine.ImGuiWrapper* cpf(Engine.ImGuiWrapper* gui, Engine.Application* application)
    {
        gui->Application = application;
        table[(IntPtr)gui] = new Gui();
        return gui;
    }

    internal static void ImGuiWrapper_dtor(Engine.ImGuiWrapper* gui)
    {
        table.Remove((IntPtr)gui);
    }

    internal static void cpg(Engine.ImGuiWrapper* gui, Engine.SceneRenderData* data)
    {
        gui->Scene = data;
        Call(gui->FontEvent);
        Call(gui->StyleEvent);
    }

    internal static void cph(Engine.ImGuiWrapper* gui, float dt)
    {
        GuiOf(gui).Widgets.Clear();
        gui->MainMenuBarDrawn = false;
        gui->KeyboardFocus = false;
    }

    internal static void cpi(Engine.ImGuiWrapper* gui, float dt)
    {
        var state = GuiOf(gui);
        Engine.Window.Write($"gui frame: [{string.Join(", ", state.Widgets)}], {gui->OpenWindows} generic windows, {state.Fonts.Count} custom fonts, window rounding {gui->WindowRounding}");
    }

    internal static void cpc(Engine.Camera* camera, Engine.ImGuiWrapper* gui)
    {
        gui->OpenWindows++;
        Widget(gui, $"CameraEditor({camera->Width}x{camera->Height})");
    }

    internal static void cpj(Engine.ImGuiWrapper* gui) => gui->OpenWindows = 0;
    internal static int cpk(Engine.ImGuiWrapper* gui) => gui->OpenWindows;
    internal static void cpl(Engine.ImGuiWrapper* gui, Engine.ImGuiFont* font) => GuiOf(gui).Fonts.Add((IntPtr)font);
    internal static void cpm(Engine.ImGuiWrapper* gui, Engine.ImGuiStyleEditor* style) => gui->WindowRounding = style->WindowRounding;
    internal static void cpn(Engine.ImGuiWrapper* gui, IntPtr function) => gui->FontEvent = function;
    internal static void cpo(Engine.ImGuiWrapper* gui, IntPtr function) => gui->StyleEvent = function;

    internal static bool cpp(Engine.ImGuiWrapper* gui)
    {
        Widget(gui, $"BeginMainMenuBar");
        gui->MainMenuBarDrawn = true;
        return true;
    }

    /// <summary>
    /// A menu bar belongs to a window, so it opens only while a generic window is open.
    /// </summary>
    internal static bool cpr(Engine.ImGuiWrapper* gui)
    {
        Widget(gui, $"BeginMenuBar");
        return gui->OpenWindows > 0;
    }

    internal static void cpq(Engine.ImGuiWrapper* gui) => Widget(gui, $"EndMainMenuBar");
    internal static void cps(Engine.ImGuiWrapper* gui) => Widget(gui, $"EndMenuBar");
    internal static void cpu(Engine.ImGuiWrapper* gui) => Widget(gui, $"EndMenu");
    internal static void cpx(Engine.ImGuiWrapper* gui) => Widget(gui, $"End");
    internal static void cqd(Engine.ImGuiWrapper* gui) => Widget(gui, $"CloseCurrentPopup");
    internal static void cqe(Engine.ImGuiWrapper* gui) => Widget(gui, $"EndPopup");
    internal static void cqg(Engine.ImGuiWrapper* gui) => Widget(gui, $"DockSpace");
    internal static void cqh(Engine.ImGuiWrapper* gui) => Widget(gui, $"EditorDockLayout");
    internal static void cqi(Engine.ImGuiWrapper* gui, Engine.ImGuiFont* font) => Widget(gui, $"PushFont({GuiOf(gui).Fonts.IndexOf((IntPtr)font)})");
    internal static void cqj(Engine.ImGuiWrapper* gui) => Widget(gui, $"PopFont");
    internal static void cql(Engine.ImGuiWrapper* gui) => Widget(gui, $"PopStyleColor");
    internal static void cqm(Engine.ImGuiWrapper* gui) => Widget(gui, $"Separator");
    internal static void cqn(Engine.ImGuiWrapper* gui) => Widget(gui, $"SameLine");
    internal static void cqo(Engine.ImGuiWrapper* gui, float width) => Widget(gui, $"PushItemWidth({width})");
    internal static void cqp(Engine.ImGuiWrapper* gui) => Widget(gui, $"PopItemWidth");
    internal static void cqs(Engine.ImGuiWrapper* gui, Engine.EImGuiCondition condition) => Widget(gui, $"SetNextWindowPosCenter({condition})");
    internal static void cqv(Engine.ImGuiWrapper* gui, float value) => Widget(gui, $"SetScrollHereY({value})");
    internal static void crm(Engine.ImGuiWrapper* gui, Engine.Camera* camera) => Widget(gui, $"DebugRenderVisualization({camera->Width}x{camera->Height})");

    internal static void crf(Engine.ImGuiWrapper* gui, int offset)
    {
        Widget(gui, $"SetKeyboardFocusHere({offset})");
        gui->KeyboardFocus = true;
    }

    /// <summary>
    /// A main menu bar was drawn this frame and the pointer is in its top 20 px.
    /// </summary>
    internal static bool crk(Engine.ImGuiWrapper* gui)
    {
        return gui->MainMenuBarDrawn && Engine.Window.MouseY >= 0 && Engine.Window.MouseY < 20;
    }

    internal static bool cri(Engine.ImGuiWrapper* gui) => crk(gui) || gui->OpenWindows > 0;
    internal static bool crj(Engine.ImGuiWrapper* gui) => gui->KeyboardFocus;

    internal static Engine.ImGuiFont* ImGuiFont_init(Engine.ImGuiFont* font) => font;
    internal static Engine.ImGuiStyleEditor* ImGuiStyleEditor_init(Engine.ImGuiStyleEditor* style) => style;
    internal static Engine.ImGuiTextInput* ImGuiTextInput_init(Engine.ImGuiTextInput* input) => input;

    /// <summary>
    /// True in a frame where a key went down.
    /// </summary>
    internal static bool ImGuiTextInput_InputText(Engine.ImGuiTextInput* input) => Engine.Window.AnyKeyPressed();
}

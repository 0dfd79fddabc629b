/*
 * Tests ZaltetecImGuiWrapper with one application and scene per test. Calls made between
 * gui.Update and gui.Draw are recorded, and Draw writes them as one "gui frame" line together with
 * the generic window count, the custom font count and the window rounding. The tests cover that
 * line, the font and style events run at Initialize, generic windows opened by a camera editor,
 * pointer and keyboard queries, text input and debug drawing. Dispose frees the wrapper and the
 * scene after each test.
 */
using System;
using Xunit;
using Zaltetec;

namespace Zaltetec.Tests
{
    public class GuiTests : IDisposable
    {
        private readonly ZaltetecApplication application = new ZaltetecApplication(new IxteTorCore());
        private readonly ZaltetecSceneRenderData scene = new ZaltetecSceneRenderData();
        private readonly ZaltetecImGuiWrapper gui;
        /// <summary>
        /// Field initializers run before the constructor, so this capture is already in place when
        /// the wrapper is built.
        /// </summary>
        private readonly System.IO.StringWriter screen = Screen.Capture();

        public GuiTests()
        {
            gui = new ZaltetecImGuiWrapper(application);
        }

        public void Dispose()
        {
            gui.Dispose();
            scene.Dispose();
        }

        private string[] Lines()
        {
            return screen.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
        }

        [Fact]
        public void AFrameDrawsItsLayoutCalls()
        {
            // Initialize takes the scene before the first frame; Update starts a frame's record,
            // and Draw writes it.
            gui.Initialize(scene);
            gui.Update(0.1f);
            Assert.True(gui.BeginMainMenuBar());
            gui.EndMainMenuBar();
            gui.DockSpace();
            gui.EditorDockLayout();
            gui.SetNextWindowPosCenter(ZaltetecImGuiCondition.FirstUseEver);
            gui.PushItemWidth(120);
            gui.Separator();
            gui.SameLine();
            gui.PopItemWidth();
            gui.SetScrollHereY(0.5f);
            gui.PopStyleColor();
            gui.CloseCurrentPopup();
            gui.EndPopup();
            gui.EndMenu();
            gui.End();
            gui.Draw(0.1f);
            // Each call made between Update and Draw appears in call order with its arguments, and
            // BeginMainMenuBar is expected to return true here.
            Assert.Equal("gui frame: [BeginMainMenuBar, EndMainMenuBar, DockSpace, EditorDockLayout, SetNextWindowPosCenter(FirstUseEver), "
                + "PushItemWidth(120), Separator, SameLine, PopItemWidth, SetScrollHereY(0.5), PopStyleColor, CloseCurrentPopup, EndPopup, EndMenu, End], "
                + "0 generic windows, 0 custom fonts, window rounding 0", Lines()[0]);

            // A fresh Update starts an empty record, so a frame with no calls writes "gui frame:
            // []".
            gui.Update(0.1f);
            gui.Draw(0.1f);
            Assert.StartsWith("gui frame: [],", Lines()[1]);
        }

        [Fact]
        public void DisposeFreesTheGuiAndANullApplicationLeavesNothing()
        {
            using (var check = new ZaltetecMemoryCheck())
            {
                // One wrapper is made and disposed at once, and a null application is expected to
                // throw NullReferenceException; the check expects neither case to leave a live
                // block.
                new ZaltetecImGuiWrapper(application).Dispose();
                Assert.Throws<NullReferenceException>(() => new ZaltetecImGuiWrapper(null));
                Assert.Equal(0, check.CheckMemoryLeaks());
            }
        }

        [Fact]
        public void FontAndStyleEventsRunAtInitialize()
        {
            var font = new ZaltetecImGuiFont();
            var style = new ZaltetecImGuiStyleEditor { WindowRounding = 4 };
            var order = "";
            var fontEvent = new ZaltetecDelegate(() => { order += "font "; gui.AddCustomFont(font); });
            var styleEvent = new ZaltetecDelegate(() => { order += "style"; gui.ApplyCustomStyle(style); });
            gui.SetCustomStyleEvent(styleEvent);
            gui.SetCustomFontEvent(fontEvent);
            // Setting the events doesn't run them; order stays empty until Initialize.
            Assert.Equal("", order);

            gui.Initialize(scene);
            // Initialize runs the font event before the style event, even though the style event
            // was set first.
            Assert.Equal("font style", order);
            gui.Update(0.1f);
            gui.PushFont(font);
            gui.PopFont();
            gui.Draw(0.1f);
            // PushFont is recorded with 0 for the one custom font added, and the rounding 4 comes
            // from the style the style event applied.
            Assert.Equal("gui frame: [PushFont(0), PopFont], 0 generic windows, 1 custom fonts, window rounding 4", Lines()[0]);
            // Both delegates stay reachable up to this point, past the Initialize call that ran
            // them.
            GC.KeepAlive(fontEvent);
            GC.KeepAlive(styleEvent);
        }

        [Fact]
        public void CameraEditorOpensAGenericWindowWithAMenuBar()
        {
            var camera = new ZaltetecCamera(320, 200);
            gui.Update(0.1f);
            // With no generic window open, BeginMenuBar returns false, though the call still shows
            // in the frame line.
            Assert.False(gui.BeginMenuBar());
            camera.OpenEditorWindow(gui);
            Assert.Equal(1, gui.GenericWindowCount());
            Assert.True(gui.BeginMenuBar());
            gui.EndMenuBar();
            gui.Draw(0.1f);
            Assert.Equal("gui frame: [BeginMenuBar, CameraEditor(320x200), BeginMenuBar, EndMenuBar], 1 generic windows, 0 custom fonts, window rounding 0", Lines()[0]);

            gui.CloseGenericWindows();
            // Closing the generic windows brings the count to 0 and BeginMenuBar back to false.
            Assert.Equal(0, gui.GenericWindowCount());
            Assert.False(gui.BeginMenuBar());
            camera.Dispose();
        }

        [Fact]
        public void InputQueriesFollowThePointerAndFocus()
        {
            Engine.Window.MouseMove(50, 10);
            application.StartFrame();
            gui.Update(0.1f);
            // The pointer is at (50, 10), but no menu bar has been drawn in this frame yet, so
            // every query is false.
            Assert.False(gui.IsMouseInMenuBar() || gui.IsMouseInGui() || gui.IsKeyboardInGui());

            gui.BeginMainMenuBar();
            gui.EndMainMenuBar();
            gui.SetKeyboardFocusHere(0);
            // Once the menu bar is drawn, the same pointer falls inside it, and
            // SetKeyboardFocusHere puts the keyboard in the GUI.
            Assert.True(gui.IsMouseInMenuBar() && gui.IsMouseInGui() && gui.IsKeyboardInGui());

            Engine.Window.MouseMove(50, 300);
            application.StartFrame();
            // A new Update starts a new frame; the focus from the last frame doesn't carry over,
            // and at y 300 the pointer lies outside the menu bar.
            gui.Update(0.1f);
            gui.BeginMainMenuBar();
            Assert.False(gui.IsMouseInMenuBar() || gui.IsMouseInGui() || gui.IsKeyboardInGui());

            // With a camera editor open as a generic window, the pointer at (50, 300) is expected
            // to count as in the GUI but not in the menu bar.
            new ZaltetecCamera(1, 1).OpenEditorWindow(gui);
            Assert.True(gui.IsMouseInGui());
            Assert.False(gui.IsMouseInMenuBar());
        }

        [Fact]
        public void TextInputSeesAKeyOnlyInTheFrameItWentDown()
        {
            var input = new ZaltetecImGuiTextInput();
            Engine.Window.KeyEvent(70, true);
            application.StartFrame();
            // Key 70 went down in this frame, so InputText sees it; after the next StartFrame the
            // key is in PreviousKeys too and is no longer new.
            Assert.True(input.InputText());
            application.StartFrame();
            Assert.False(input.InputText());
            // Releasing key 70 clears Window's static key table for later tests.
            Engine.Window.KeyEvent(70, false);
            application.StartFrame();
        }

        [Fact]
        public void DebugDrawingAppearsInTheFrame()
        {
            var camera = new ZaltetecCamera(64, 32);
            scene.RegisterEntity(new ZaltetecTransformComponent(), new ZaltetecMeshComponent());
            gui.Update(0.1f);
            // Each record carries data from its source: the camera's 64x32 size and the scene's
            // one registered entity.
            gui.DebugRenderVisualization(camera);
            scene.RenderDebugRays(gui);
            gui.Draw(0.1f);
            Assert.StartsWith("gui frame: [DebugRenderVisualization(64x32), DebugRays(1 entities)]", Lines()[0]);
            camera.Dispose();
        }
    }
}

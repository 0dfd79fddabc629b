/*
 * Exercises the engine layer through ZaltetecApplication and the other Zaltetec wrappers. Input is
 * queued on Engine.Window and is expected to reach the application's queries only after
 * application.StartFrame. Output is read back from the lines Engine.Window writes to a captured
 * screen. The tests cover per-frame key, button and wheel queries, the window drag, the
 * size-changed callback, textures, frame presentation and the leak count kept by
 * ZaltetecMemoryCheck. Window's tables and queue are static, so a test that presses a key or
 * button releases it again before it ends.
 */
using System;
using System.IO;
using Xunit;
using Zaltetec;

// The stand-in's heap and window are process-wide, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Zaltetec.Tests
{
    /// <summary>Sends the stand-in's screen lines to a string the test can read.</summary>
    internal static class Screen
    {
        /// <summary>
        /// Each call installs a fresh writer, so a test reads only the lines written since its own
        /// capture; that writer stays in place for later tests until another capture replaces it.
        /// </summary>
        public static StringWriter Capture()
        {
            var screen = new StringWriter();
            Engine.Window.Screen = screen;
            return screen;
        }
    }

    public class EngineTests
    {
        /// <summary>
        /// xUnit builds a new EngineTests for each test, so each test gets its own application
        /// while Engine.Window's static tables and queue carry over.
        /// </summary>
        private readonly ZaltetecApplication application = new ZaltetecApplication(new IxteTorCore());

        [Fact]
        public void CoreStartsWritesItsDebugLineAndIsDisposed()
        {
            var screen = Screen.Capture();
            using (var check = new ZaltetecMemoryCheck())
            {
                var core = new IxteTorCore();
                core.EngineDebug();
                // Dispose is called twice, and the test expects the second call to be harmless: no
                // exception and nothing left for the leak check.
                core.Dispose();
                core.Dispose();
                Assert.Contains("native blocks live", screen.ToString());
                Assert.Equal(0, check.CheckMemoryLeaks());
            }
        }

        [Fact]
        public void KeyQueriesAnswerPerFrame()
        {
            Engine.Window.KeyEvent(32, true);
            application.StartFrame();
            // After this StartFrame, key 32 is set in Keys but not in PreviousKeys, so it counts
            // as both down and pressed.
            Assert.True(application.KeyDown(32) && application.KeyPressed(32));
            Assert.False(application.KeyReleased(32));

            // StartFrame copies Keys into PreviousKeys before applying events, so 32 is still down
            // but no longer newly pressed.
            application.StartFrame();
            Assert.True(application.KeyDown(32));
            Assert.False(application.KeyPressed(32));

            // Releasing the key also leaves Window's static Keys table clear for later tests.
            Engine.Window.KeyEvent(32, false);
            application.StartFrame();
            Assert.False(application.KeyDown(32));
            Assert.True(application.KeyReleased(32));
        }

        [Fact]
        public void MouseButtonsAndWheelAnswerPerFrame()
        {
            Engine.Window.MouseButtonEvent(1, true);
            Engine.Window.WheelEvent(-1);
            application.StartFrame();
            Assert.True(application.MouseDown(1) && application.MousePressed(1));
            // StartFrame resets Wheel to 0 before adding the queued -1, so this frame holds
            // exactly -1: scrolling -1 matches and 1 doesn't.
            Assert.True(application.MouseWheelScroll(-1));
            Assert.False(application.MouseWheelScroll(1));

            Engine.Window.MouseButtonEvent(1, false);
            application.StartFrame();
            Assert.True(application.MouseReleased(1));
            // The next StartFrame sets Wheel back to 0 with no new wheel event, so neither
            // direction scrolls.
            Assert.False(application.MouseDown(1) || application.MouseWheelScroll(-1) || application.MouseWheelScroll(1));
        }

        [Fact]
        public void WindowDragEndsOnceButtonZeroIsUp()
        {
            var screen = Screen.Capture();
            application.SetCursorHidden(true);
            application.SetCursorHidden(false);
            Engine.Window.MouseButtonEvent(0, true);
            application.StartFrame();
            application.StartDragWindow();
            application.StartFrame();
            // Button 0 is still down in this frame, so the drag must not end yet.
            Assert.DoesNotContain("drag ended", screen.ToString());

            // Once button 0 is up, the next frame ends the drag; the expected list also holds the
            // two cursor lines, in call order.
            Engine.Window.MouseButtonEvent(0, false);
            application.StartFrame();
            Assert.Equal(new[] { "cursor hidden", "cursor shown", "window drag started", "window drag ended" },
                screen.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
        }

        [Fact]
        public void SizeChangedCallbackRunsUntilCallbacksAreCleared()
        {
            int calls = 0;
            var onSizeChanged = new ZaltetecDelegate(() => calls++);
            application.SetOnSizeChanged(onSizeChanged);
            // No resize is queued, so StartFrame reports none and the callback isn't called.
            application.StartFrame();
            Assert.Equal(0, calls);

            Engine.Window.Resize(800, 600);
            application.StartFrame();
            Assert.Equal(1, calls);

            // After ClearCallbacks a resize still happens, but the count stays at 1.
            application.ClearCallbacks();
            Engine.Window.Resize(640, 480);
            application.StartFrame();
            Assert.Equal(1, calls);
            // Keeps onSizeChanged reachable until here, so the garbage collector can't reclaim it
            // while the application may still call it.
            GC.KeepAlive(onSizeChanged);
        }

        [Fact]
        public void TexturesLoadOnlyForADefinedTypeAndRenderFullscreen()
        {
            var screen = Screen.Capture();
            var texture = new ZaltetecTexture();
            // A texture with no type set and no Load isn't drawn; it only yields the "not loaded"
            // line.
            application.RenderTextureFullscreen(texture, true);
            texture.Type = ZaltetecTextureType.Cubemap;
            Assert.Equal(ZaltetecTextureType.Cubemap, texture.Type);
            Assert.True(texture.Load());
            application.RenderTextureFullscreen(texture, true);
            application.RenderTextureFullscreen(texture, false);
            Assert.Equal(new[] { "fullscreen texture not loaded", "fullscreen texture Cubemap, sRGB on", "fullscreen texture Cubemap, sRGB off" },
                screen.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));

            // 7 is cast to the enum but isn't one of its named values, and Load is expected to
            // fail for it.
            var undefined = new ZaltetecTexture { Type = (ZaltetecTextureType)7 };
            Assert.False(undefined.Load());
        }

        [Fact]
        public void FramesArePresentedWithTheClock()
        {
            var screen = Screen.Capture();
            // The clock sums each Update: 0.5 + 0.25 = 0.75 s when the second frame is presented,
            // and that frame's line is the second one written.
            application.Update(0.5f);
            application.EndFrame();
            application.Update(0.25f);
            application.EndFrame();
            Assert.Equal("frame 2 presented at 0.75 s", screen.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries)[1]);
        }

        [Fact]
        public void ConfigWidthAndBoxAreaReadTheNativeBlocks()
        {
            var config = new ZaltetecApplicationConfig { Width = 1920 };
            Assert.Equal(1920, config.Width);
            // The test expects a default box to report an area of 6.
            Assert.Equal(6f, new ZaltetecAABB().Area());
        }

        [Fact]
        public void MemoryCheckCountsWhatIsMadeAfterItAndStillLive()
        {
            // Made before the check starts, so the check never counts it; it is disposed only
            // after the check ends.
            var before = new ZaltetecCamera(1, 1);
            using (var check = new ZaltetecMemoryCheck())
            {
                var camera = new ZaltetecCamera(2, 2);
                // Only the camera made inside the check counts as live, and disposing it brings
                // the count back to 0.
                Assert.Equal(1, check.CheckMemoryLeaks());
                camera.Dispose();
                Assert.Equal(0, check.CheckMemoryLeaks());
            }
            before.Dispose();
        }
    }
}

// Stand-in for the native engine's window (see shared/ENGINE-STANDIN.md). No real window exists:
// input arrives through the methods below and is applied at the next StartFrame, and whatever the
// engine would draw is written as one plain text line to Screen.
using System;
using System.Collections.Generic;
using System.IO;

namespace Engine
{
    public static class Window
    {
        /// <summary>
        /// Where the stand-in writes its screen lines; Console.Out until a caller sets another.
        /// </summary>
        public static TextWriter Screen { get; set; } = Console.Out;

        internal static readonly bool[] Keys = new bool[512];
        internal static readonly bool[] PreviousKeys = new bool[512];
        internal static readonly bool[] Buttons = new bool[8];
        internal static readonly bool[] PreviousButtons = new bool[8];
        internal static float MouseX, MouseY, Wheel;
        private static readonly List<Action> queue = new List<Action>();
        private static bool resized;

        public static void KeyEvent(int key, bool down)
        {
            queue.Add(() => Set(Keys, key, down));
        }

        public static void MouseButtonEvent(int button, bool down)
        {
            queue.Add(() => Set(Buttons, button, down));
        }

        public static void MouseMove(float x, float y)
        {
            queue.Add(() => { MouseX = x; MouseY = y; });
        }

        public static void WheelEvent(float delta)
        {
            queue.Add(() => Wheel += delta);
        }

        public static void Resize(int width, int height)
        {
            queue.Add(() => resized = true);
        }

        /// <summary>
        /// Keeps the last frame's keys and buttons, then applies the queued events; true after a
        /// resize.
        /// </summary>
        internal static bool StartFrame()
        {
            Array.Copy(Keys, PreviousKeys, Keys.Length);
            Array.Copy(Buttons, PreviousButtons, Buttons.Length);
            Wheel = 0;
            resized = false;
            foreach (var apply in queue)
            {
                apply();
            }
            queue.Clear();
            return resized;
        }

        /// <summary>
        /// A key or button outside the table is never down.
        /// </summary>
        internal static bool IsDown(bool[] state, int index)
        {
            return index >= 0 && index < state.Length && state[index];
        }

        internal static bool AnyKeyPressed()
        {
            for (int key = 0; key < Keys.Length; key++)
            {
                if (Keys[key] && !PreviousKeys[key])
                {
                    return true;
                }
            }
            return false;
        }

        internal static void Write(FormattableString line)
        {
            Screen.WriteLine(FormattableString.Invariant(line));
        }

        private static void Set(bool[] state, int index, bool down)
        {
            if (index >= 0 && index < state.Length)
            {
                state[index] = down;
            }
        }
    }
}

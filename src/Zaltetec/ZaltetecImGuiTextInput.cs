/*
 * Wraps a native ImGui text input by pointer and forwards InputText to native code. The public
 * constructor allocates 16 bytes, runs native init and frees those bytes if init throws. In every
 * case the pointer is recorded through SetInternal before any other call.
 */
using MessagePack;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Zaltetec
{
    public class ZaltetecImGuiTextInput
    {
        [IgnoreMember] internal unsafe Engine.ImGuiTextInput* imguitextinput;
        internal virtual unsafe void SetInternal(Engine.ImGuiTextInput* imguitextinput)
        {
            this.imguitextinput = imguitextinput;
        }

        internal unsafe Engine.ImGuiTextInput* GetInternal()
        {
            return imguitextinput;
        }

        public unsafe ZaltetecImGuiTextInput()
        {
            // 16-byte native text input; the same size goes to delete if init throws.
            var memory = (Engine.ImGuiTextInput*)Module1.@new(16ul);
            bool constructed = false;
            Engine.ImGuiTextInput* instance;
            try
            {
                // A null allocation skips init, so the wrapper stores a null pointer.
                instance = memory != null ? Module1.ImGuiTextInput_init(memory) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    Module1.delete(memory, 16ul);
                }
            }
            SetInternal(instance);
        }

        internal unsafe ZaltetecImGuiTextInput(Engine.ImGuiTextInput* input)
        {
            // Wraps an existing native text input without owning it.
            SetInternal(input);
        }

        /// <summary>
        /// The result is marshalled as a one-byte value, so any nonzero byte reads as true.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool InputText()
        {
            return Module1.ImGuiTextInput_InputText(imguitextinput);
        }
    }
}

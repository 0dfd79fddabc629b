using MessagePack;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Zaltetec
{
    //make first
    public class ZaltetecImGuiTextInput
    {
        //make first
        [IgnoreMember] internal unsafe Engine.ImGuiTextInput* imguitextinput;
        /// <summary>
        /// Virtual so subclasses can keep their own typed pointer in step when the base pointer is
        /// replaced.
        /// </summary>
        internal virtual unsafe void SetInternal(Engine.ImGuiTextInput* imguitextinput)
        {
            this.imguitextinput = imguitextinput;
        }

        internal unsafe Engine.ImGuiTextInput* GetInternal()
        {
            return imguitextinput;
        }

        //make second

        //make third
        internal unsafe ZaltetecImGuiTextInput(Engine.ImGuiTextInput* input)
        {
            // Only native code supplies this pointer; no public constructor exists for the text
            // input.
            SetInternal(input);
        }

        //make seventh
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool InputText()
        {
            return Module1.ImGuiTextInput_InputText(imguitextinput);
        }

        //make eighth
    }
}

using MessagePack;
using System.Runtime.CompilerServices;
using ZaltetecObject = Zaltetec.ZaltetecObject;
using ZaltetecComponent = Zaltetec.ZaltetecComponent;

namespace Zaltetec
{
    //make first
    public class ZaltetecImGuiStyleEditor
    {
        //make first
        [IgnoreMember] internal unsafe Engine.ImGuiStyleEditor* imguistyleeditor;
        /// <summary>
        /// Virtual so subclasses can keep their own typed pointer in step when the base pointer is
        /// replaced.
        /// </summary>
        internal virtual unsafe void SetInternal(Engine.ImGuiStyleEditor* imguistyleeditor)
        {
            this.imguistyleeditor = imguistyleeditor;
        }

        internal unsafe Engine.ImGuiStyleEditor* GetInternal()
        {
            return imguistyleeditor;
        }

        //make second

        //make third
        internal unsafe ZaltetecImGuiStyleEditor(Engine.ImGuiStyleEditor* input)
        {
            // Borrows the native style editor; writes through this wrapper change native state
            // directly.
            SetInternal(input);
        }

        //make fourth
        public unsafe float WindowRounding { get { return (*(((float*)imguistyleeditor) + 0)); } set { *(((float*)imguistyleeditor) + 0) = value; } }

        //make eighth
    }
}

/*
 * Wraps a native ImGui style editor by pointer and exposes WindowRounding as a float read and
 * written directly at offset 0 of the native memory. An instance either gets new 16-byte native
 * storage initialised by Module1.ImGuiStyleEditor_init or adopts an existing pointer.
 */
using MessagePack;
using System.Runtime.CompilerServices;
using ZaltetecObject = Zaltetec.ZaltetecObject;
using ZaltetecComponent = Zaltetec.ZaltetecComponent;

namespace Zaltetec
{
    public class ZaltetecImGuiStyleEditor
    {
        [IgnoreMember] internal unsafe Engine.ImGuiStyleEditor* imguistyleeditor;
        internal virtual unsafe void SetInternal(Engine.ImGuiStyleEditor* imguistyleeditor)
        {
            this.imguistyleeditor = imguistyleeditor;
        }

        internal unsafe Engine.ImGuiStyleEditor* GetInternal()
        {
            return imguistyleeditor;
        }

        public unsafe ZaltetecImGuiStyleEditor()
        {
            // 16-byte native style editor; the same size goes to delete if init throws.
            var memory = (Engine.ImGuiStyleEditor*)Module1.@new(16ul);
            bool constructed = false;
            Engine.ImGuiStyleEditor* instance;
            try
            {
                instance = memory != null ? Module1.ImGuiStyleEditor_init(memory) : null;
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

        internal unsafe ZaltetecImGuiStyleEditor(Engine.ImGuiStyleEditor* input)
        {
            SetInternal(input);
        }

        /// <summary>
        /// No Module1 call is made here: the getter and setter dereference the pointer directly, so
        /// it must be non-null, and a set writes straight into the native memory.
        /// </summary>
        public unsafe float WindowRounding { get { return *(float*)imguistyleeditor; } set { *(float*)imguistyleeditor = value; } }
    }
}

/*
 * Wraps a native ImGui font by pointer. The public constructor allocates and initialises a new
 * native font, the internal constructor adopts an existing pointer, and GetInternal returns the
 * stored pointer unchanged.
 */
using MessagePack;
using System.Runtime.CompilerServices;
using ZaltetecObject = Zaltetec.ZaltetecObject;
using ZaltetecComponent = Zaltetec.ZaltetecComponent;

namespace Zaltetec
{
    public class ZaltetecImGuiFont
    {
        [IgnoreMember] internal unsafe Engine.ImGuiFont* imguifont;
        internal virtual unsafe void SetInternal(Engine.ImGuiFont* imguifont)
        {
            this.imguifont = imguifont;
        }

        internal unsafe Engine.ImGuiFont* GetInternal()
        {
            return imguifont;
        }

        public unsafe ZaltetecImGuiFont()
        {
            // 16-byte native font; the same size goes to delete if init throws.
            var memory = (Engine.ImGuiFont*)Module1.@new(16ul);
            bool constructed = false;
            Engine.ImGuiFont* instance;
            try
            {
                // When the 16-byte allocation returns null, init is never called; the wrapper is
                // still constructed and holds null.
                instance = memory != null ? Module1.ImGuiFont_init(memory) : null;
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

        internal unsafe ZaltetecImGuiFont(Engine.ImGuiFont* input)
        {
            SetInternal(input);
        }
    }
}

/*
 * Wraps a native transform component held by raw pointer. The public constructor takes a block
 * from Module1.@new and passes it through TransformComponent_init, while the internal one wraps a
 * pointer it is given. Both store the pointer through SetInternal for GetInternal to return.
 */
using MessagePack;
using System.Runtime.CompilerServices;
using ZaltetecObject = Zaltetec.ZaltetecObject;
using ZaltetecComponent = Zaltetec.ZaltetecComponent;

namespace Zaltetec
{
    public class ZaltetecTransformComponent
    {
        [IgnoreMember] internal unsafe Engine.TransformComponent* transformcomponent;
        internal virtual unsafe void SetInternal(Engine.TransformComponent* transformcomponent)
        {
            this.transformcomponent = transformcomponent;
        }

        internal unsafe Engine.TransformComponent* GetInternal()
        {
            return transformcomponent;
        }

        public unsafe ZaltetecTransformComponent()
        {
            // 64-byte native transform component; delete needs the same size, so change both numbers
            // together.
            var memory = (Engine.TransformComponent*)Module1.@new(64ul);
            bool constructed = false;
            Engine.TransformComponent* instance;
            try
            {
                // If the allocation came back null, init is skipped and the wrapper holds null.
                instance = memory != null ? Module1.TransformComponent_init(memory) : null;
                constructed = true;
            }
            finally
            {
                // constructed is still false here only when init threw, so the block is freed and
                // the exception still propagates.
                if (!constructed)
                {
                    Module1.delete(memory, 64ul);
                }
            }
            SetInternal(instance);
        }

        internal unsafe ZaltetecTransformComponent(Engine.TransformComponent* input)
        {
            // Borrows a native transform component; this wrapper never deletes it.
            SetInternal(input);
        }
    }
}

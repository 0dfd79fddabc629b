/*
 * Wraps a native mesh component by pointer. The public constructor allocates 56 bytes, initialises
 * them through Module1.MeshComponent_init and frees them only if init throws. The internal
 * constructor adopts a pointer without allocating anything.
 */
using MessagePack;
using System.Runtime.CompilerServices;
using ZaltetecObject = Zaltetec.ZaltetecObject;
using ZaltetecComponent = Zaltetec.ZaltetecComponent;

namespace Zaltetec
{
    public class ZaltetecMeshComponent
    {
        [IgnoreMember] internal unsafe Engine.MeshComponent* meshcomponent;
        internal virtual unsafe void SetInternal(Engine.MeshComponent* meshcomponent)
        {
            this.meshcomponent = meshcomponent;
        }

        internal unsafe Engine.MeshComponent* GetInternal()
        {
            return meshcomponent;
        }

        public unsafe ZaltetecMeshComponent()
        {
            var memory = (Engine.MeshComponent*)Module1.@new(56ul);
            bool constructed = false;
            Engine.MeshComponent* instance;
            try
            {
                // When the allocation returns null, init is skipped and SetInternal stores null.
                instance = memory != null ? Module1.MeshComponent_init(memory) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    Module1.delete(memory, 56ul);
                }
            }
            SetInternal(instance);
        }

        internal unsafe ZaltetecMeshComponent(Engine.MeshComponent* input)
        {
            SetInternal(input);
        }
    }
}

/*
 * Wraps a native ray by pointer, created either new as 32 bytes initialised natively or around an
 * existing pointer. Apart from the pointer accessors it has no members, so managed code reaches
 * the ray only through its pointer.
 */
using MessagePack;
using System.Runtime.CompilerServices;
using ZaltetecObject = Zaltetec.ZaltetecObject;
using ZaltetecComponent = Zaltetec.ZaltetecComponent;

namespace Zaltetec
{
    public class ZaltetecRay
    {
        [IgnoreMember] internal unsafe Engine.Ray* ray;
        internal virtual unsafe void SetInternal(Engine.Ray* ray)
        {
            this.ray = ray;
        }

        internal unsafe Engine.Ray* GetInternal()
        {
            return ray;
        }

        public unsafe ZaltetecRay()
        {
            var memory = (Engine.Ray*)Module1.@new(32ul);
            bool constructed = false;
            Engine.Ray* instance;
            try
            {
                // A null allocation skips Ray_init, and the wrapper then holds null.
                instance = memory != null ? Module1.Ray_init(memory) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    Module1.delete(memory, 32ul);
                }
            }
            SetInternal(instance);
        }

        internal unsafe ZaltetecRay(Engine.Ray* input)
        {
            SetInternal(input);
        }
    }
}

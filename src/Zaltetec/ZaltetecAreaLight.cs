/*
 * Wraps a native area light by pointer. The public constructor allocates and initialises a new
 * 32-byte native object, and the internal constructor adopts an existing pointer. Both record the
 * pointer through SetInternal, which is virtual so a subclass can see it.
 */
using MessagePack;
using System.Runtime.CompilerServices;
using ZaltetecObject = Zaltetec.ZaltetecObject;
using ZaltetecComponent = Zaltetec.ZaltetecComponent;

namespace Zaltetec
{
    public class ZaltetecAreaLight
    {
        [IgnoreMember] internal unsafe Engine.AreaLight* arealight;
        internal virtual unsafe void SetInternal(Engine.AreaLight* arealight)
        {
            this.arealight = arealight;
        }

        internal unsafe Engine.AreaLight* GetInternal()
        {
            return arealight;
        }

        public unsafe ZaltetecAreaLight()
        {
            // 32-byte native area light; the same size goes to delete if init throws.
            var memory = (Engine.AreaLight*)Module1.@new(32ul);
            bool constructed = false;
            Engine.AreaLight* instance;
            try
            {
                // A null allocation skips init and leaves the wrapper holding a null pointer; only
                // an init that throws reaches the delete in finally.
                instance = memory != null ? Module1.AreaLight_init(memory) : null;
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

        internal unsafe ZaltetecAreaLight(Engine.AreaLight* input)
        {
            SetInternal(input);
        }
    }
}

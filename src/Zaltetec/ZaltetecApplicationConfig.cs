/*
 * Wraps a native application config held by pointer. The public constructor allocates 16 native
 * bytes and runs native init on them, while the internal constructor adopts an existing pointer.
 * Both record the pointer through SetInternal, and Width then reads and writes the first int of
 * that memory directly.
 */
using MessagePack;
using Engine;

namespace Zaltetec
{
    public class ZaltetecApplicationConfig
    {
        [IgnoreMember] internal unsafe Engine.ApplicationConfig* applicationconfig;
        internal virtual unsafe void SetInternal(Engine.ApplicationConfig* applicationconfig)
        {
            this.applicationconfig = applicationconfig;
        }

        internal unsafe Engine.ApplicationConfig* GetInternal()
        {
            return applicationconfig;
        }

        public unsafe ZaltetecApplicationConfig()
        {
            var memory = (Engine.ApplicationConfig*)Module1.@new(16ul);
            bool constructed = false;
            Engine.ApplicationConfig* instance;
            try
            {
                // If init throws, constructed stays false and the finally block frees the 16 bytes
                // before the exception leaves. A null allocation skips init and stores a null
                // pointer.
                instance = memory != null ? Module1.ApplicationConfig_init(memory) : null;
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

        internal unsafe ZaltetecApplicationConfig(Engine.ApplicationConfig* input)
        {
            SetInternal(input);
        }
        /// <summary>
        /// Width touches the int at offset 0 of the native config, so the pointer must be non-null
        /// before it is used.
        /// </summary>
        public unsafe int Width { get { return *(int*)applicationconfig; } set { *(int*)applicationconfig = value; } }
    }
}

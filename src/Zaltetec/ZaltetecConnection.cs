/*
 * Wraps a native connection by pointer, either allocated fresh as 64 bytes and initialised
 * natively or adopted from an existing pointer. The 64 matches the Size of the Engine.Connection
 * layout.
 */
using MessagePack;
using System.Runtime.CompilerServices;
using ZaltetecObject = Zaltetec.ZaltetecObject;
using ZaltetecComponent = Zaltetec.ZaltetecComponent;

namespace Zaltetec
{
    public class ZaltetecConnection
    {
        [IgnoreMember] internal unsafe Engine.Connection* connection;
        internal virtual unsafe void SetInternal(Engine.Connection* connection)
        {
            this.connection = connection;
        }

        internal unsafe Engine.Connection* GetInternal()
        {
            return connection;
        }

        public unsafe ZaltetecConnection()
        {
            var memory = (Engine.Connection*)Module1.@new(64ul);
            bool constructed = false;
            Engine.Connection* instance;
            try
            {
                // The finally block frees the 64 bytes only when init throws; after a successful
                // init the wrapper keeps the memory.
                instance = memory != null ? Module1.Connection_init(memory) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    Module1.delete(memory, 64ul);
                }
            }
            SetInternal(instance);
        }

        internal unsafe ZaltetecConnection(Engine.Connection* input)
        {
            SetInternal(input);
        }
    }
}

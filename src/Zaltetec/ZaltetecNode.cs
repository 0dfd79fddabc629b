/*
 * Wraps a native node by pointer; NodeId is the int at offset 0 of the native memory. Each event
 * setter turns a ZaltetecDelegate into a connection callback with ToConnectionCallback and hands
 * it to the native node, and ClearOutputs forwards directly. A new node gets 160 bytes, matching
 * the Size of Engine.Node, which are freed again if native init throws.
 */
using MessagePack;
using System.Runtime.CompilerServices;
using ZaltetecDelegate = Zaltetec.ZaltetecDelegate;

namespace Zaltetec
{
    public class ZaltetecNode
    {
        [IgnoreMember] internal unsafe Engine.Node* node;
        internal virtual unsafe void SetInternal(Engine.Node* node)
        {
            this.node = node;
        }

        internal unsafe Engine.Node* GetInternal()
        {
            return node;
        }

        public unsafe ZaltetecNode()
        {
            var memory = (Engine.Node*)Module1.@new(160ul);
            bool constructed = false;
            Engine.Node* instance;
            try
            {
                instance = memory != null ? Module1.Node_init(memory) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    Module1.delete(memory, 160ul);
                }
            }
            SetInternal(instance);
        }

        internal unsafe ZaltetecNode(Engine.Node* input)
        {
            SetInternal(input);
        }

        public unsafe void ClearOutputs()
        {
            Module1.Node_ClearOutputs(node);
        }

        public unsafe void SetOnInputSetEvent(ZaltetecDelegate function)
        {
            // function must be non-null, because ToConnectionCallback is called on it before the
            // native call.
            Module1.Node_SetOnInputSetEvent(node, function.ToConnectionCallback());
        }

        public unsafe void SetOnOutputSetEvent(ZaltetecDelegate function)
        {
            Module1.Node_SetOnOutputSetEvent(node, function.ToConnectionCallback());
        }

        public unsafe void SetOnInputConnectionRemovedEvent(ZaltetecDelegate function)
        {
            // Uses the same ToConnectionCallback conversion as the input and output setters.
            Module1.Node_SetOnInputConnectionRemovedEvent(node, function.ToConnectionCallback());
        }

        /// <summary>
        /// NodeId is read and written directly in native memory, without a Module1 call.
        /// </summary>
        public unsafe int NodeId { get { return *(int*)node; } set { *(int*)node = value; } }
    }
}

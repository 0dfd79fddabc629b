/*
 * Wraps a native node editor by pointer and forwards drawing, node, connection and selection calls
 * to Module1, always with the pointer as the first argument. The calls come in Start/End pairs
 * (StartProperties/EndProperties, StartDraw/EndDraw, StartNode/EndNode). This wrapper keeps no
 * state of its own, so it does not check how those pairs are ordered or nested. New editors get
 * 168 bytes initialised by native code.
 */
using MessagePack;
using System.Runtime.CompilerServices;
using ZaltetecDelegate = Zaltetec.ZaltetecDelegate;

namespace Zaltetec
{
    public class ZaltetecNodeEditor
    {
        [IgnoreMember] internal unsafe Engine.NodeEditor* nodeeditor;
        internal virtual unsafe void SetInternal(Engine.NodeEditor* nodeeditor)
        {
            this.nodeeditor = nodeeditor;
        }

        internal unsafe Engine.NodeEditor* GetInternal()
        {
            return nodeeditor;
        }

        public unsafe ZaltetecNodeEditor()
        {
            // The 168 bytes are freed again only if init throws.
            var memory = (Engine.NodeEditor*)Module1.@new(168ul);
            bool constructed = false;
            Engine.NodeEditor* instance;
            try
            {
                instance = memory != null ? Module1.NodeEditor_init(memory) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    Module1.delete(memory, 168ul);
                }
            }
            SetInternal(instance);
        }

        internal unsafe ZaltetecNodeEditor(Engine.NodeEditor* input)
        {
            SetInternal(input);
        }

        public unsafe void StartProperties()
        {
            Module1.NodeEditor_StartProperties(nodeeditor);
        }

        public unsafe void EndProperties()
        {
            Module1.NodeEditor_EndProperties(nodeeditor);
        }

        public unsafe void StartDraw()
        {
            Module1.NodeEditor_StartDraw(nodeeditor);
        }

        public unsafe void EndDraw()
        {
            Module1.NodeEditor_EndDraw(nodeeditor);
        }

        /// <summary>
        /// The id is passed through unchanged; EndNode takes no id and just closes the current
        /// node.
        /// </summary>
        public unsafe void StartNode(int nodeId)
        {
            Module1.NodeEditor_StartNode(nodeeditor, nodeId);
        }

        public unsafe void EndNode()
        {
            Module1.NodeEditor_EndNode(nodeeditor);
        }

        /// <summary>
        /// A connection runs from output slot outputConnectionId of nodeId to input slot
        /// inputConnectionId of targetNodeId; none of the four ids is checked here.
        /// </summary>
        public unsafe void AddConnection(int nodeId, int outputConnectionId, int targetNodeId, int inputConnectionId)
        {
            Module1.NodeEditor_AddConnection(nodeeditor, nodeId, outputConnectionId, targetNodeId, inputConnectionId);
        }

        public unsafe void RemoveConnection(int nodeId, int inputConnectionId)
        {
            // Removal is keyed only by the node and its input connection id.
            Module1.NodeEditor_RemoveConnection(nodeeditor, nodeId, inputConnectionId);
        }

        public unsafe void SetOnNodeRemovedEvent(ZaltetecDelegate function)
        {
            // Uses ToNodeCallback, not the ToConnectionCallback used by ZaltetecNode's event
            // setters; function must be non-null.
            Module1.NodeEditor_SetOnNodeRemovedEvent(nodeeditor, function.ToNodeCallback());
        }

        public unsafe int GetSelectedNodeId()
        {
            // The selected id is read from native code on every call, because this wrapper keeps
            // no managed copy.
            return Module1.NodeEditor_GetSelectedNodeId(nodeeditor);
        }

        public unsafe void SelectNode(int nodeId)
        {
            Module1.NodeEditor_SelectNode(nodeeditor, nodeId);
        }
    }
}

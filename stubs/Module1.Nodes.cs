// Stand-in for the native engine's node editor and collision entry points (see
// shared/ENGINE-STANDIN.md). There is no canvas: EndDraw writes the nodes drawn and their links as
// one line to Engine.Window.Screen.
using System;
using System.Collections.Generic;

internal static unsafe partial class Module1
{
    private struct Link
    {
        public int Output, Input;
        public IntPtr Target;
    }

    private sealed class NodeState
    {
        public IntPtr OnInputSet, OnOutputSet, OnInputConnectionRemoved;
        public readonly List<Link> Outputs = new List<Link>();
    }

    private sealed class Editor
    {
        public List<int> Drawn = new List<int>(), Previous = new List<int>();
    }

    private static NodeState NodeOf(IntPtr node) => (NodeState)table[node];
    private static Editor EditorOf(Engine.NodeEditor* editor) => (Editor)table[(IntPtr)editor];
    private static int IdOf(IntPtr node) => *(int*)node;

    /// <summary>
    /// The first live node with this id, or zero when none has it.
    /// </summary>
    private static IntPtr FindNode(int id)
    {
        foreach (var entry in table)
        {
            if (entry.Value is NodeState && IdOf(entry.Key) == id)
            {
                return entry.Key;
            }
        }
        return IntPtr.Zero;
    }

    internal static Engine.Node* Node_init(Engine.Node* node)
    {
        table[(IntPtr)node] = new NodeState();
        return node;
    }

    internal static void Node_dtor(Engine.Node* node)
    {
        table.Remove((IntPtr)node);
    }

    internal static Engine.Connection* Connection_init(Engine.Connection* connection) => connection;
    internal static void Node_SetOnInputSetEvent(Engine.Node* node, IntPtr function) => NodeOf((IntPtr)node).OnInputSet = function;
    internal static void Node_SetOnOutputSetEvent(Engine.Node* node, IntPtr function) => NodeOf((IntPtr)node).OnOutputSet = function;
    internal static void Node_SetOnInputConnectionRemovedEvent(Engine.Node* node, IntPtr function) => NodeOf((IntPtr)node).OnInputConnectionRemoved = function;

    /// <summary>
    /// Drops every link out of the node and tells each target.
    /// </summary>
    internal static void Node_ClearOutputs(Engine.Node* node)
    {
        var outputs = NodeOf((IntPtr)node).Outputs;
        var dropped = outputs.ToArray();
        outputs.Clear();
        foreach (var link in dropped)
        {
            Call(NodeOf(link.Target).OnInputConnectionRemoved);
        }
    }

    internal static Engine.NodeEditor* NodeEditor_init(Engine.NodeEditor* editor)
    {
        editor->Selected = -1;
        table[(IntPtr)editor] = new Editor();
        return editor;
    }

    internal static void NodeEditor_AddConnection(Engine.NodeEditor* editor, int nodeId, int outputConnectionId, int targetNodeId, int inputConnectionId)
    {
        IntPtr source = FindNode(nodeId), target = FindNode(targetNodeId);
        if (source == IntPtr.Zero || target == IntPtr.Zero)
        {
            return;
        }
        NodeOf(source).Outputs.Add(new Link { Output = outputConnectionId, Target = target, Input = inputConnectionId });
        Call(NodeOf(source).OnOutputSet);
        Call(NodeOf(target).OnInputSet);
    }

    internal static void NodeEditor_RemoveConnection(Engine.NodeEditor* editor, int nodeId, int inputConnectionId)
    {
        IntPtr target = FindNode(nodeId);
        int removed = 0;
        foreach (var entry in table)
        {
            if (entry.Value is NodeState node)
            {
                removed += node.Outputs.RemoveAll(link => link.Target == target && link.Input == inputConnectionId);
            }
        }
        if (removed > 0)
        {
            Call(NodeOf(target).OnInputConnectionRemoved);
        }
    }

    internal static void NodeEditor_SetOnNodeRemovedEvent(Engine.NodeEditor* editor, IntPtr function) => editor->OnNodeRemoved = function;
    internal static int NodeEditor_GetSelectedNodeId(Engine.NodeEditor* editor) => editor->Selected;
    internal static void NodeEditor_SelectNode(Engine.NodeEditor* editor, int nodeId) => editor->Selected = nodeId;
    internal static void NodeEditor_StartDraw(Engine.NodeEditor* editor) => EditorOf(editor).Drawn = new List<int>();
    internal static void NodeEditor_StartNode(Engine.NodeEditor* editor, int nodeId) => EditorOf(editor).Drawn.Add(nodeId);

    internal static void NodeEditor_EndNode(Engine.NodeEditor* editor)
    {
    }

    /// <summary>
    /// Writes the frame, then reports each node drawn last frame and missing from this one.
    /// </summary>
    internal static void NodeEditor_EndDraw(Engine.NodeEditor* editor)
    {
        var state = EditorOf(editor);
        var links = new List<string>();
        foreach (int id in state.Drawn)
        {
            IntPtr node = FindNode(id);
            if (node != IntPtr.Zero)
            {
                foreach (var link in NodeOf(node).Outputs)
                {
                    links.Add($"{id}.{link.Output}->{IdOf(link.Target)}.{link.Input}");
                }
            }
        }
        Engine.Window.Write($"node editor: nodes [{string.Join(", ", state.Drawn)}], links [{string.Join(", ", links)}]");
        foreach (int id in state.Previous)
        {
            if (!state.Drawn.Contains(id))
            {
                if (editor->Selected == id)
                {
                    editor->Selected = -1;
                }
                Call(editor->OnNodeRemoved);
            }
        }
        state.Previous = state.Drawn;
    }

    internal static void NodeEditor_StartProperties(Engine.NodeEditor* editor)
    {
        if (editor->Selected < 0)
        {
            Engine.Window.Write($"node properties: no node selected");
        }
        else
        {
            Engine.Window.Write($"node properties: node {editor->Selected}");
        }
    }

    internal static void NodeEditor_EndProperties(Engine.NodeEditor* editor)
    {
    }

    internal static Engine.CollisionComponent* CollisionComponent_init(Engine.CollisionComponent* collision)
    {
        collision->Data1 = new Engine.Float4 { X = 0.5f, Y = 0.5f, Z = 0.5f };
        collision->Shape = 0;
        return collision;
    }

    internal static int CollisionComponent_GetShape(Engine.CollisionComponent* collision) => collision->Shape;
    internal static void CollisionComponent_SetShape(Engine.CollisionComponent* collision, int shape) => collision->Shape = shape;
}

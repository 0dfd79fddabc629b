/*
 * Tests ZaltetecNodeEditor connections and frames, the collision component's defaults and Int4
 * arithmetic. Nodes built by Node are afterwards named to the editor only by NodeId. Their
 * callbacks append tags such as "out11" or "in12" to events, so a test can check the order in
 * which the editor calls them. The editor's draw and properties passes write lines that are read
 * from the captured screen.
 */
using System;
using Xunit;
using Zaltetec;

namespace Zaltetec.Tests
{
    public class NodeTests
    {
        private readonly ZaltetecNodeEditor editor = new ZaltetecNodeEditor();
        private readonly System.IO.StringWriter screen = Screen.Capture();
        /// <summary>
        /// Collects callback tags in call order; each test starts with it empty, because xUnit
        /// makes a new NodeTests per test.
        /// </summary>
        private string events = "";
        // Native code holds only function pointers, so the delegates are kept reachable here.
        private readonly System.Collections.Generic.List<ZaltetecDelegate> callbacks = new System.Collections.Generic.List<ZaltetecDelegate>();

        /// <summary>
        /// Wraps the action and stores the wrapper in callbacks, so it stays reachable for the
        /// whole test.
        /// </summary>
        private ZaltetecDelegate Callback(Action action)
        {
            var callback = new ZaltetecDelegate(action);
            callbacks.Add(callback);
            return callback;
        }

        private ZaltetecNode Node(int id)
        {
            var node = new ZaltetecNode { NodeId = id };
            node.SetOnInputSetEvent(Callback(() => events += $"in{id} "));
            node.SetOnOutputSetEvent(Callback(() => events += $"out{id} "));
            node.SetOnInputConnectionRemovedEvent(Callback(() => events += $"removed{id} "));
            return node;
        }

        private string[] Lines()
        {
            return screen.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
        }

        [Fact]
        public void ConnectionsCallTheNodesCallbacks()
        {
            var source = Node(11);
            Node(12);
            Node(13);
            // Linking node 11's output 0 to node 12's input 1 calls the source's output callback
            // before the target's input callback.
            editor.AddConnection(11, 0, 12, 1);
            editor.AddConnection(11, 1, 13, 0);
            Assert.Equal("out11 in12 out11 in13 ", events);

            events = "";
            // A link is removed by its target node and input slot, and only the target's callback
            // runs.
            editor.RemoveConnection(12, 1);
            Assert.Equal("removed12 ", events);

            events = "";
            editor.AddConnection(11, 0, 12, 1);
            // ClearOutputs removes node 11's links in the order they were made: 11 to 13 remains
            // from the start and 11 to 12 was added again afterwards, so removed13 comes before
            // removed12.
            source.ClearOutputs();
            Assert.Equal("out11 in12 removed13 removed12 ", events);
        }

        [Fact]
        public void EditorFrameDrawsNodesAndReportsRemovedOnes()
        {
            Node(21);
            Node(22);
            editor.AddConnection(21, 2, 22, 3);
            int removed = 0;
            editor.SetOnNodeRemovedEvent(Callback(() => removed++));
            // -1 means no node is selected.
            Assert.Equal(-1, editor.GetSelectedNodeId());
            editor.SelectNode(22);
            Assert.Equal(22, editor.GetSelectedNodeId());

            editor.StartDraw();
            editor.StartNode(21);
            editor.EndNode();
            editor.StartNode(22);
            editor.EndNode();
            editor.EndDraw();
            editor.StartProperties();
            editor.EndProperties();
            // Both nodes were drawn in this frame, so none counts as removed.
            Assert.Equal(0, removed);

            // Node 22 isn't drawn in this frame, so the editor reports one removal and clears the
            // selection that pointed at 22.
            editor.StartDraw();
            editor.StartNode(21);
            editor.EndNode();
            editor.EndDraw();
            editor.StartProperties();
            editor.EndProperties();
            Assert.Equal(1, removed);
            Assert.Equal(-1, editor.GetSelectedNodeId());
            // The link 21.2->22.3 is still listed in the second frame, though node 22 wasn't drawn
            // there.
            Assert.Equal(new[] { "node editor: nodes [21, 22], links [21.2->22.3]", "node properties: node 22",
                "node editor: nodes [21], links [21.2->22.3]", "node properties: no node selected" }, Lines());
        }

        [Fact]
        public void CollisionComponentShapeAndData()
        {
            var collision = new ZaltetecCollisionComponent();
            Assert.Equal(ZaltetecCollisionShape.Box, collision.Shape);
            collision.Shape = ZaltetecCollisionShape.Sphere;
            Assert.Equal(ZaltetecCollisionShape.Sphere, collision.Shape);
            Float4 data = collision.Data1;
            // A new collision component is expected to start as a box with Data1 at (0.5, 0.5,
            // 0.5, 0).
            Assert.Equal((0.5f, 0.5f, 0.5f, 0f), (data.X, data.Y, data.Z, data.W));
        }

        [Fact]
        public void Int4Arithmetic()
        {
            var v = new Int4(1, 2, 3, 4);
            Assert.Equal(new Int4(9, 8, 7, 6), 10 - v);
            Assert.Equal(new Int4(-9, -8, -7, -6), v - 10);
            Assert.Equal(new Int4(0), v - v);
            Assert.Equal(new Int4(3, 4, 5, 6), 2 + v);
            Assert.Equal(v + 2, 2 + v);
            Assert.Equal(new Int4(2, 4, 6, 8), v + v);
            Assert.Equal(new Int4(3, 6, 9, 12), 3 * v);
            Assert.Equal(v * 3, 3 * v);
            Assert.Equal(new Int4(1, 4, 9, 16), v * v);
            // Division truncates toward zero, as int does: 7 / -2 = -3 and 7 / 8 = 0.
            Assert.Equal(new Int4(3, -3, 1, 0), 7 / new Int4(2, -2, 4, 8));
            // The same truncation gives -7 / 4 = -1, not -2.
            Assert.Equal(new Int4(-1, 1, 1, 0), new Int4(-7, 7, 4, 3) / 4);
            Assert.Equal(new Int4(4, 3, 2, 2), new Int4(8, 9, 10, 11) / new Int4(2, 3, 4, 5));
            // A zero divisor throws DivideByZeroException, whether it is a scalar or a single lane
            // of an Int4.
            Assert.Throws<DivideByZeroException>(() => v / 0);
            Assert.Throws<DivideByZeroException>(() => 1 / new Int4(1, 1, 0, 1));
            Assert.Throws<DivideByZeroException>(() => v / new Int4(1, 1, 1, 0));
        }
    }
}

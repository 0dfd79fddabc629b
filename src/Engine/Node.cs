/*
 * Gives managed code a 160-byte native value type to point at, and hands both copy assignment and
 * destruction to native Module1 functions.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Engine
{
    [UnsafeValueType]
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 160)]
    internal struct Node
    {
        /// <summary>
        /// One long is declared, but StructLayout Size = 160 pads the struct to the full native
        /// size.
        /// </summary>
        private long storage;

        [SpecialName]
        public static unsafe void Assign(Node* destination, Node* source)
        {
            Module1.Node_op_Assign(destination, source);
        }

        [SpecialName]
        public static unsafe void Destroy(Node* node)
        {
            Module1.Node_dtor(node);
        }
    }
}

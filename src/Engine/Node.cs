using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Engine
{
    /// <summary>
    /// Opaque 160-byte native node; copy it with Assign and release it with Destroy, never by plain
    /// struct copy.
    /// </summary>
    [UnsafeValueType]
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 160)]
    internal struct Node
    {
        private long storage;

        [SpecialName]
        public static unsafe void Assign(Node* A_0, Node* A_1)
        {
            Module1.Node_op_Assign(A_0, A_1);
        }

        [SpecialName]
        public static unsafe void Destroy(Node* A_0)
        {
            // Runs the native destructor only; the 160-byte block itself still needs freeing
            // separately.
            Module1.Node_dtor(A_0);
        }
    }
}

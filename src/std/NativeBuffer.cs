/*
 * Gives managed code a 24-byte native value type in namespace std, with copy assignment and
 * destruction handed to Module1. Unlike Connection and Node, it is not marked UnsafeValueType.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace std
{
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct NativeBuffer
    {
        private long storage;

        [SpecialName]
        public static unsafe void Assign(NativeBuffer* destination, NativeBuffer* source)
        {
            Module1.NativeBuffer_op_Assign(destination, source);
        }

        [SpecialName]
        public static unsafe void Destroy(NativeBuffer* buffer)
        {
            Module1.NativeBuffer_dtor(buffer);
        }
    }
}

/*
 * Gives managed code a 64-byte native value type to point at, and hands copy assignment to the
 * native Module1.Connection_op_Assign.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Engine
{
    [UnsafeValueType]
    [NativeCppClass]
    [StructLayout(LayoutKind.Sequential, Size = 64)]
    internal struct Connection
    {
        /// <summary>
        /// Only one long is declared, but StructLayout Size = 64 pads the struct to its full native
        /// size.
        /// </summary>
        private long storage;

        [SpecialName]
        public static unsafe void Assign(Connection* destination, Connection* source)
        {
            Module1.Connection_op_Assign(destination, source);
        }
    }
}

using System;
using System.Runtime.InteropServices;

namespace Zaltetec
{
    public class ZaltetecDelegate
    {
        internal Action function;

        public ZaltetecDelegate(Action function)
        {
            this.function = function;
        }

        /// <summary>
        /// The pointer runs the function only while this object stays reachable, so callers keep it
        /// for as long as native code may call back.
        /// </summary>
        internal IntPtr ToFunctionPointer()
        {
            return Marshal.GetFunctionPointerForDelegate(function);
        }

        internal IntPtr ToConnectionCallback()
        {
            return ToFunctionPointer();
        }

        internal IntPtr ToNodeCallback()
        {
            return ToFunctionPointer();
        }
    }
}

using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Security;

namespace Zaltetec
{
    public unsafe class ZaltetecMemoryCheck : IDisposable
    {
        private unsafe Engine.MemoryCheck* memory;
        public unsafe ZaltetecMemoryCheck()
        {
            {
                Engine.MemoryCheck* __ret = (Engine.MemoryCheck*)Module1.@new(312ul);
                Engine.MemoryCheck* __ret_1 = null;
                bool constructed = false;
                try
                {
                    if (__ret != null)
                    {
                        __ret_1 = Module1.ctc(__ret);
                    }
                    constructed = true;
                }
                finally
                {
                    // If ctc throws, constructed stays false and the buffer from @new is deleted
                    // before the exception propagates, so a failed construction keeps nothing.
                    if (!constructed)
                    {
                        Module1.delete(__ret, 312ul);
                    }
                }
                // Stays null when @new returned null.
                memory = __ret_1;
            }
        }

        private unsafe void __MarshalFree()
        {
            Module1.delete(memory, 312ul);
        }
        private unsafe void __ProxyFree()
        {
            Module1.delete(memory, 312ul);
        }
        public unsafe int CheckMemoryLeaks()
        {
            // After Dispose, memory is null, so call this only while the wrapper is undisposed.
            return Module1.ctd(memory);
        }
        [HandleProcessCorruptedStateExceptions]
        protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                Module1.delete(memory, 312ul);
            }
            else
            {
                __ProxyFree();
            }
            // Cleared so the released native object is not reached through this field.
            memory = null;
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}

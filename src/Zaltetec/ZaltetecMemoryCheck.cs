/*
 * Wraps a natively allocated memory-check object so it can be released through IDisposable. The
 * constructor allocates a 312-byte block and initializes it, CheckMemoryLeaks hands that pointer
 * to a native routine and returns its integer result, and Dispose frees the block and clears the
 * pointer.
 */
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
                Engine.MemoryCheck* block = (Engine.MemoryCheck*)Module1.@new(312ul);
                Engine.MemoryCheck* instance = null;
                bool constructed = false;
                // If initialization throws, constructed stays false and the finally frees the raw
                // block so it is not lost; on success the block is kept.
                try
                {
                    if (block != null)
                    {
                        instance = Module1.ctc(block);
                    }
                    constructed = true;
                }
                finally
                {
                    if (!constructed)
                    {
                        Module1.delete(block, 312ul);
                    }
                }
                // Stays null when the allocation returned null, since initialization is then
                // skipped.
                memory = instance;
            }
        }

        private unsafe void ReleaseNative()
        {
            Module1.delete(memory, 312ul);
        }
        public unsafe int CheckMemoryLeaks()
        {
            // Requires a live pointer, so call this before Dispose.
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
                ReleaseNative();
            }
            // Cleared so the wrapper no longer holds the freed address.
            memory = null;
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}

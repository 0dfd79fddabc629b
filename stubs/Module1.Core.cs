// Stand-in for the native engine's entry points (see shared/ENGINE-STANDIN.md): the heap, the
// memory check, the engine core and the copy helpers. Every block is remembered with its size and
// a running number; managed state that cannot sit in a block lives in one table keyed by its
// address.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal static unsafe partial class Module1
{
    private struct Block
    {
        public ulong Size;
        public long Number;
    }

    private static readonly Dictionary<IntPtr, Block> blocks = new Dictionary<IntPtr, Block>();
    private static readonly Dictionary<IntPtr, object> table = new Dictionary<IntPtr, object>();
    private static long nextNumber;

    /// <summary>
    /// A zeroed native block.
    /// </summary>
    internal static void* @new(ulong size)
    {
        void* block = NativeMemory.AllocZeroed((nuint)size);
        blocks[(IntPtr)block] = new Block { Size = size, Number = nextNumber++ };
        return block;
    }

    /// <summary>
    /// Null is ignored. A sized delete with the wrong size would corrupt a real heap, so it throws.
    /// </summary>
    internal static void delete(void* block, ulong size)
    {
        if (block == null)
        {
            return;
        }
        if (!blocks.TryGetValue((IntPtr)block, out var known) || known.Size != size)
        {
            throw new InvalidOperationException($"delete of {size} bytes does not match a live native block");
        }
        blocks.Remove((IntPtr)block);
        NativeMemory.Free(block);
    }

    internal static Engine.MemoryCheck* ctc(Engine.MemoryCheck* check)
    {
        check->FirstBlock = nextNumber;
        return check;
    }

    /// <summary>
    /// How many blocks allocated since the check was made are still live.
    /// </summary>
    internal static int ctd(Engine.MemoryCheck* check)
    {
        int live = 0;
        foreach (var block in blocks.Values)
        {
            if (block.Number >= check->FirstBlock)
            {
                live++;
            }
        }
        return live;
    }

    internal static Engine.EngineCore* csx(Engine.EngineCore* core)
    {
        return core;
    }

    internal static void csy(Engine.EngineCore* core)
    {
    }

    internal static void cta(Engine.EngineCore* core)
    {
        ulong bytes = 0;
        foreach (var block in blocks.Values)
        {
            bytes += block.Size;
        }
        Engine.Window.Write($"engine core: {blocks.Count} native blocks live, {bytes} bytes");
    }

    internal static Engine.ApplicationConfig* ApplicationConfig_init(Engine.ApplicationConfig* config)
    {
        return config;
    }

    internal static void Connection_op_Assign(Engine.Connection* target, Engine.Connection* source)
    {
        Buffer.MemoryCopy(source, target, 64, 64);
    }

    internal static void Node_op_Assign(Engine.Node* target, Engine.Node* source)
    {
        Buffer.MemoryCopy(source, target, 160, 160);
    }

    internal static void NativeBuffer_op_Assign(std.NativeBuffer* target, std.NativeBuffer* source)
    {
        Buffer.MemoryCopy(source, target, 24, 24);
    }

    internal static void NativeBuffer_dtor(std.NativeBuffer* buffer)
    {
    }

    /// <summary>
    /// Runs a callback that the library handed over as a native function pointer, where one is set.
    /// </summary>
    internal static void Call(IntPtr function)
    {
        if (function != IntPtr.Zero)
        {
            ((delegate* unmanaged<void>)function)();
        }
    }
}

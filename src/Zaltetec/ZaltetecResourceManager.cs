/*
 * Wraps a native resource manager by pointer. Without an allocating constructor it can only adopt
 * an existing pointer, and ZaltetecGlobal.GlobalResourceManager provides a static field where a
 * shared instance can be kept.
 */
using MessagePack;
using System.Runtime.CompilerServices;
using ZaltetecObject = Zaltetec.ZaltetecObject;
using ZaltetecComponent = Zaltetec.ZaltetecComponent;

namespace Zaltetec
{
    public class ZaltetecResourceManager
    {
        [IgnoreMember] internal unsafe Engine.ResourceManager* resourcemanager;
        internal virtual unsafe void SetInternal(Engine.ResourceManager* resourcemanager)
        {
            this.resourcemanager = resourcemanager;
        }

        internal unsafe Engine.ResourceManager* GetInternal()
        {
            return resourcemanager;
        }

        internal unsafe ZaltetecResourceManager(Engine.ResourceManager* input)
        {
            SetInternal(input);
        }
    }
}

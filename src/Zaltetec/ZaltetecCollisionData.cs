/*
 * Wraps a native collision data pointer. Only internal code can create one, and only around an
 * existing pointer, because no constructor here allocates native memory.
 */
using MessagePack;
using System.Runtime.CompilerServices;
using ZaltetecObject = Zaltetec.ZaltetecObject;
using ZaltetecComponent = Zaltetec.ZaltetecComponent;

namespace Zaltetec
{
    public class ZaltetecCollisionData
    {
        [IgnoreMember] internal unsafe Engine.CollisionData* collisiondata;
        internal virtual unsafe void SetInternal(Engine.CollisionData* collisiondata)
        {
            this.collisiondata = collisiondata;
        }

        internal unsafe Engine.CollisionData* GetInternal()
        {
            return collisiondata;
        }

        internal unsafe ZaltetecCollisionData(Engine.CollisionData* input)
        {
            SetInternal(input);
        }
    }
}

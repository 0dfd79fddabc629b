/*
 * Wraps a native collision component by pointer and exposes its state. Data1 reads the
 * four-component value at the start of the native memory, and Shape converts between the native
 * int and ZaltetecCollisionShape through the native getter and setter. The public constructor
 * allocates 36 bytes and runs native init, freeing them if init throws; the internal constructor
 * adopts an existing pointer.
 */
using MessagePack;
using System.Runtime.CompilerServices;
using ZaltetecObject = Zaltetec.ZaltetecObject;
using ZaltetecComponent = Zaltetec.ZaltetecComponent;

namespace Zaltetec
{
    public partial class ZaltetecCollisionComponent
    {
        [IgnoreMember] internal unsafe Engine.CollisionComponent* collisioncomponent;
        internal virtual unsafe void SetInternal(Engine.CollisionComponent* collisioncomponent)
        {
            this.collisioncomponent = collisioncomponent;
        }

        internal unsafe Engine.CollisionComponent* GetInternal()
        {
            return collisioncomponent;
        }

        public unsafe ZaltetecCollisionComponent()
        {
            var memory = (Engine.CollisionComponent*)Module1.@new(36ul);
            bool constructed = false;
            Engine.CollisionComponent* instance;
            try
            {
                instance = memory != null ? Module1.CollisionComponent_init(memory) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    Module1.delete(memory, 36ul);
                }
            }
            SetInternal(instance);
        }

        internal unsafe ZaltetecCollisionComponent(Engine.CollisionComponent* input)
        {
            SetInternal(input);
        }

        /// <summary>
        /// Data1 is read-only: on every read, the native Float4 at offset 0 is dereferenced and
        /// passed by value to the managed Float4 constructor.
        /// </summary>
        public unsafe Float4 Data1 { get { return new Float4(*(Engine.Float4*)collisioncomponent); } }

        public unsafe ZaltetecCollisionShape GetShape()
        {
            // The native int is cast to the enum without a range check, so an unknown native value
            // comes back as an unnamed ZaltetecCollisionShape value.
            return (ZaltetecCollisionShape)Module1.CollisionComponent_GetShape(collisioncomponent);
        }

        public unsafe void SetShape(ZaltetecCollisionShape value)
        {
            Module1.CollisionComponent_SetShape(collisioncomponent, (int)value);
        }

        /// <summary>
        /// Shape only forwards to GetShape and SetShape, so every get and set goes to native code.
        /// </summary>
        public ZaltetecCollisionShape Shape { get { return this.GetShape(); } set { this.SetShape(value); } }
    }
}

/*
 * Wraps a native texture instance by pointer; ZaltetecMaterial reads the internal field directly
 * to pass it to native code. The texture type crosses into native code as an enum cast in both
 * directions: ZaltetecTextureType to Engine.TextureType, and back from the native getter. New
 * instances get 48 bytes initialised by native code.
 */
using MessagePack;
using System.Runtime.CompilerServices;
using ZaltetecObject = Zaltetec.ZaltetecObject;
using ZaltetecComponent = Zaltetec.ZaltetecComponent;

namespace Zaltetec
{
    public partial class ZaltetecTextureInstance
    {
        [IgnoreMember] internal unsafe Engine.TextureInstance* textureinstance;
        internal virtual unsafe void SetInternal(Engine.TextureInstance* textureinstance)
        {
            this.textureinstance = textureinstance;
        }

        internal unsafe Engine.TextureInstance* GetInternal()
        {
            return textureinstance;
        }

        public unsafe ZaltetecTextureInstance()
        {
            // The instance takes 48 bytes; delete gets the same size if init throws.
            var memory = (Engine.TextureInstance*)Module1.@new(48ul);
            bool constructed = false;
            Engine.TextureInstance* instance;
            try
            {
                instance = memory != null ? Module1.TextureInstance_init(memory) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    Module1.delete(memory, 48ul);
                }
            }
            SetInternal(instance);
        }

        internal unsafe ZaltetecTextureInstance(Engine.TextureInstance* input)
        {
            SetInternal(input);
        }

        /// <summary>
        /// Hides object.GetType on purpose: the Type property reads the native texture type here.
        /// </summary>
        public new unsafe ZaltetecTextureType GetType()
        {
            return (ZaltetecTextureType)Module1.TextureInstance_GetType(textureinstance);
        }

        public unsafe void SetType(ZaltetecTextureType value)
        {
            // The cast keeps the underlying value, so both enums must number their members the
            // same way.
            Module1.TextureInstance_SetType(textureinstance, (Engine.TextureType)value);
        }

        /// <summary>
        /// Type calls the new GetType, not object.GetType; through an object-typed reference,
        /// GetType() still returns the CLR Type.
        /// </summary>
        public ZaltetecTextureType Type { get { return this.GetType(); } set { this.SetType(value); } }
    }
}

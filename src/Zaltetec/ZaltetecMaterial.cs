/*
 * Wraps a native material by pointer and manages its texture list. AddTexture and RemoveTexture
 * pass a texture wrapper's native pointer to Module1, and GetTextures wraps each pointer from
 * Module1.Material_GetTextures in a new ZaltetecTextureInstance. SetTextures builds on these by
 * removing every current texture and then adding the given ones. Metallic reads and writes a float
 * at offset 0 of the native memory.
 */
using MessagePack;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Zaltetec
{
    public partial class ZaltetecMaterial
    {
        [IgnoreMember] internal unsafe Engine.Material* material;
        internal virtual unsafe void SetInternal(Engine.Material* material)
        {
            this.material = material;
        }

        internal unsafe Engine.Material* GetInternal()
        {
            return material;
        }

        public unsafe ZaltetecMaterial()
        {
            // The material takes 120 bytes; delete gets the same size if init throws.
            var memory = (Engine.Material*)Module1.@new(120ul);
            bool constructed = false;
            Engine.Material* instance;
            try
            {
                instance = memory != null ? Module1.Material_init(memory) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    Module1.delete(memory, 120ul);
                }
            }
            SetInternal(instance);
        }

        internal unsafe ZaltetecMaterial(Engine.Material* input)
        {
            SetInternal(input);
        }

        public unsafe void AddTexture(ZaltetecTextureInstance texture)
        {
            // Reading texture.textureinstance on a null texture throws NullReferenceException
            // before any native call.
            Module1.Material_AddTexture(material, texture.textureinstance);
        }

        public unsafe void RemoveTexture(ZaltetecTextureInstance texture)
        {
            // Like AddTexture, this passes only the native pointer, so removal matches by the
            // native texture, not by wrapper identity.
            Module1.Material_RemoveTexture(material, texture.textureinstance);
        }

        /// <summary>
        /// A new list on every call, wrapping the instances the material holds in their order.
        /// </summary>
        public unsafe System.Collections.Generic.List<ZaltetecTextureInstance> GetTextures()
        {
            var textures = new System.Collections.Generic.List<ZaltetecTextureInstance>();
            foreach (var texture in Module1.Material_GetTextures(material))
            {
                // Each pointer gets a new wrapper, so two calls return different wrapper objects
                // for the same native texture; compare their GetInternal pointers, not the
                // references.
                textures.Add(new ZaltetecTextureInstance((Engine.TextureInstance*)texture));
            }
            return textures;
        }

        /// <summary>
        /// Leaves the material holding exactly the given instances.
        /// </summary>
        public unsafe void SetTextures(System.Collections.Generic.List<ZaltetecTextureInstance> textures)
        {
            // The loop runs over a new list from GetTextures, so removing textures from the native
            // material does not disturb the enumeration. For the same reason, passing in the list
            // that Textures returned still works.
            foreach (var texture in GetTextures())
            {
                RemoveTexture(texture);
            }
            // Textures are added in list order; with an empty list the material ends up with no
            // textures.
            foreach (var texture in textures)
            {
                AddTexture(texture);
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool LinkTextureChannel(int textureId, int channelId, int parameterId)
        {
            // The three ids go through to native code unchecked, and the native bool comes back as
            // a single byte.
            return Module1.Material_LinkTextureChannel(material, textureId, channelId, parameterId);
        }

        public unsafe float Metallic { get { return *(float*)material; } set { *(float*)material = value; } }

        /// <summary>
        /// Each get builds a new list, so adding to it leaves the material unchanged; assign a
        /// whole list to apply changes.
        /// </summary>
        public System.Collections.Generic.List<ZaltetecTextureInstance> Textures { get { return this.GetTextures(); } set { this.SetTextures(value); } }
    }
}

/*
 * ZaltetecTexture wraps a native Engine.Texture pointer, which the public constructor creates and
 * the internal one adopts. Load and the Type property both forward to that pointer.
 */
using System;
using MessagePack;
using System.Runtime.InteropServices;

namespace Zaltetec
{
	/// <summary>テクスチャ</summary>
	public class ZaltetecTexture
	{
		#region 内部ポインタ
		/// <summary>非公開</summary>
		[IgnoreMember]
		internal unsafe Engine.Texture* texture;

        /// <summary>非公開</summary>
		internal virtual unsafe void SetInternal(Engine.Texture * texture) {
			this.texture = texture;
		}
		
		/// <summary>非公開</summary>
		internal unsafe Engine.Texture * GetInternal() {
			return this.texture;
		}
		#endregion

		/// <summary>コンストラクタ</summary>
		public unsafe ZaltetecTexture() {

            SetInternal( Engine.Texture.create());
		}
		
		//以下非公開メソッド
		
		/// <summary>コンストラクタ</summary>
		internal unsafe ZaltetecTexture(Engine.Texture* input) {
			SetInternal(input);
		}

        #region 制作

        /// <summary>メモリ上でテクスチャを生成</summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Load()
        {

            return texture->Load();
        }
        /// <summary>テクスチャのタイプ</summary>
        public unsafe ZaltetecTextureType Type
        {
            get
            {
                // Converts by numeric value between ZaltetecTextureType and Engine.TextureType in
                // both directions, so the two enums must keep matching underlying values.
                // texture->GetType is the native method, not object.GetType.
                return    (ZaltetecTextureType)texture->GetType();
            }
            set
            {
                texture->SetType(    (Engine.TextureType) value);
            }


        }
        #endregion
    }
}

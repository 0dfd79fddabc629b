/*
 * ZaltetecAABB wraps a native Engine.AABB pointer. The public constructor gets one from
 * Engine.AABB.create, and the internal one adopts an existing pointer. Area forwards to that
 * pointer.
 */
using MessagePack;

namespace Zaltetec
{
	/// <summary>軸平行境界ボックス</summary>
	public class ZaltetecAABB
	{
		#region 内部ポインタ
		/// <summary>非公開</summary>
		[IgnoreMember]
		internal unsafe Engine.AABB* aabb;

        /// <summary>非公開</summary>
		internal virtual unsafe void SetInternal(Engine.AABB * aabb) {
			this.aabb = aabb;
		}
		
		/// <summary>非公開</summary>
		internal unsafe Engine.AABB * GetInternal() {
			return this.aabb;
		}
		#endregion

		/// <summary>コンストラクタ</summary>
		public unsafe ZaltetecAABB() {

            // Both constructors go through the virtual SetInternal, so an override in a derived
            // class runs during construction.
            SetInternal( Engine.AABB.create());
		}
		
		//以下非公開メソッド
		
		/// <summary>コンストラクタ</summary>
		internal unsafe ZaltetecAABB(Engine.AABB* input) {
			SetInternal(input);
		}
        #region メンバ関数

        /// <summary>面積を取得</summary>
        public unsafe float Area()
        {
            return aabb->Area();
        }

        #endregion

    }
}

/*
 * A managed four-float vector for the public API. The internal constructor fills it field by field
 * from the engine's own Float4.
 */
using System.Diagnostics;

namespace Zaltetec
{
	/// <summary>四次元ベクトル(浮動小数点)</summary>
	[DebuggerDisplay("X = {X} Y = {Y} Z = {Z} W = {W}")]
	public struct Float4 {
		/// <summary>X成分</summary>
		public float X;
		/// <summary>Y成分</summary>
		public float Y;
		/// <summary>Z成分</summary>
		public float Z;
		/// <summary>W成分</summary>
		public float W;
	
		/// <summary>ネイティブの値からコピー</summary>
		internal Float4(Engine.Float4 a) {
			X = a.X;
			Y = a.Y;
			Z = a.Z;
			W = a.W;
		}
	}
}

/*
 * Int4 holds four int components, and every operator works component by component, returning a new
 * value and leaving its operands untouched. Each arithmetic operator has three overloads (scalar
 * on the left, scalar on the right, and two vectors), and a scalar is applied to all four
 * components. Results follow C# int rules: division truncates toward zero, and overflow wraps in
 * the default unchecked context.
 */
using System.Diagnostics;

namespace Zaltetec
{
	/// <summary>四次元ベクトル</summary>
	[DebuggerDisplay("X = {X} Y = {Y} Z = {Z} W = {W}")]
	public struct Int4 {
		/// <summary>X成分</summary>
        public int X;
		/// <summary>Y成分</summary>
		public int Y;
		/// <summary>Z成分</summary>
		public int Z;
		/// <summary>W成分</summary>
		public int W;
	
		/// <summary>成分を指定</summary>
		public Int4(int a) {
			// Spreads one value to all components, so new Int4(3) equals new Int4(3, 3, 3, 3).
			X = a;
			Y = a;
			Z = a;
			W = a;
		}	
	
		/// <summary>成分を指定</summary>
		public Int4(int X, int Y, int Z, int W) {
			this.X = X;
			this.Y = Y;
			this.Z = Z;
			this.W = W;
		}	
		
		/// <summary>デバッグ表示</summary>
		public override string ToString() {
			return "X=" + X + " Y=" + Y + " Z=" + Z + " W=" + W;
		}
		
		#region 演算子
		
		/// <summary>演算(減算)</summary>
		public static Int4 operator -(int a, Int4 b) {
			// The local starts unassigned, and C# accepts returning it only because all four
			// fields are written first; a new field would have to be set in every operator.
			Int4 result;
			// The scalar is the minuend here, so 10 - new Int4(1, 2, 3, 4) gives (9, 8, 7, 6),
			// whereas new Int4(1, 2, 3, 4) - 10 gives (-9, -8, -7, -6).
			result.X = a - b.X;
			result.Y = a - b.Y;
			result.Z = a - b.Z;
			result.W = a - b.W;
			return result;
		}

		/// <summary>演算(減算)</summary>
		public static Int4 operator -(Int4 a, int b) {
			Int4 result;
			result.X = a.X - b;
			result.Y = a.Y - b;
			result.Z = a.Z - b;
			result.W = a.W - b;
			return result;
		}

		/// <summary>演算(減算)</summary>
		public static Int4 operator -(Int4 a, Int4 b) {
			Int4 result;
			result.X = a.X - b.X;
			result.Y = a.Y - b.Y;
			result.Z = a.Z - b.Z;
			result.W = a.W - b.W;
			return result;
		}

		/// <summary>演算(加算)</summary>
		public static Int4 operator +(int a, Int4 b) {
			Int4 result;
			result.X = b.X + a;
			result.Y = b.Y + a;
			result.Z = b.Z + a;
			result.W = b.W + a;
			return result;
		}

		/// <summary>演算(加算)</summary>
		public static Int4 operator +(Int4 a, int b) {
			Int4 result;
			result.X = a.X + b;
			result.Y = a.Y + b;
			result.Z = a.Z + b;
			result.W = a.W + b;
			return result;
		}

		/// <summary>演算(加算)</summary>
		public static Int4 operator +(Int4 a, Int4 b) {
			Int4 result;
			result.X = a.X + b.X;
			result.Y = a.Y + b.Y;
			result.Z = a.Z + b.Z;
			result.W = a.W + b.W;
			return result;
		}

		/// <summary>演算(積算)</summary>
		public static Int4 operator *(int a, Int4 b) {
			Int4 result;
			result.X = b.X * a;
			result.Y = b.Y * a;
			result.Z = b.Z * a;
			result.W = b.W * a;
			return result;
		}

		/// <summary>演算(積算)</summary>
		public static Int4 operator *(Int4 a, int b) {
			Int4 result;
			result.X = a.X * b;
			result.Y = a.Y * b;
			result.Z = a.Z * b;
			result.W = a.W * b;
			return result;
		}
		
		/// <summary>演算(積算)</summary>
		public static Int4 operator *(Int4 a, Int4 b) {
			Int4 result;
			// Multiplies matching components, not a dot product: (1, 2, 3, 4) * (2, 2, 2, 2) gives
			// (2, 4, 6, 8).
			result.X = a.X * b.X;
			result.Y = a.Y * b.Y;
			result.Z = a.Z * b.Z;
			result.W = a.W * b.W;
			return result;
		}

		/// <summary>演算(除算)</summary>
		public static Int4 operator /(int a, Int4 b) {
			Int4 result;
			// A zero divisor component throws DivideByZeroException, and 7 / new Int4(2, -2, 7, 8)
			// gives (3, -3, 1, 0) because each quotient is truncated toward zero.
			result.X = a / b.X;
			result.Y = a / b.Y;
			result.Z = a / b.Z;
			result.W = a / b.W;
			return result;
		}

		/// <summary>演算(除算)</summary>
		public static Int4 operator /(Int4 a, int b) {
			Int4 result;
			result.X = a.X / b;
			result.Y = a.Y / b;
			result.Z = a.Z / b;
			result.W = a.W / b;
			return result;
		}
		
		/// <summary>演算(除算)</summary>
		public static Int4 operator /(Int4 a, Int4 b) {
			Int4 result;
			result.X = a.X / b.X;
			result.Y = a.Y / b.Y;
			result.Z = a.Z / b.Z;
			result.W = a.W / b.W;
			return result;
		}
		#endregion
    }
	
}

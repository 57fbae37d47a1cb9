/*
 * Multiplies a point by a positive scalar by walking its compact windowed NAF from the top entry
 * down, doubling and adding entries of precomputed point tables.
 */
using System;

namespace Org.BouncyCastle.Math.EC.Multiplier
{
	public class WNafL2RMultiplier : AbstractECMultiplier
	{
		public WNafL2RMultiplier() { }
		protected virtual int GetWindowSize(int A) { return WNafUtilities.GetWindowSize(A); }
		/// <summary>
		/// The window width is clamped to 2..16. Each packed entry holds a signed digit in its high
		/// 16 bits and a doubling count in its low 16 bits. Negative digits select the negated
		/// table, and index W &gt;&gt; 1 maps the odd digit W into the table.
		/// </summary>
		protected override ECPoint MultiplyPositive(ECPoint A, BigInteger B) { int C = System.Math.Max(2, System.Math.Min(16, GetWindowSize(B.BitLength))); WNafPreCompInfo D = WNafUtilities.Precompute(A, C, true); ECPoint[] E = D.PreComp; ECPoint[] F = D.PreCompNeg; int[] G = WNafUtilities.GenerateCompactWindowNaf(C, B); ECPoint H = A.Curve.Infinity; int I = G.Length; if (I > 1) { int J = G[I = I - 1]; int K = J >> 16; int L = J & 65535; int M = System.Math.Abs(K); ECPoint[] N = K < 0 ? F : E; if (M << 2 < 1 << C) { int O = LongArray.ABB[M]; int P = C - O; int Q = M ^ 1 << O - 1; int R = (1 << C - 1) - 1; int S = (Q << P) + 1; H = N[R >> 1].Add(N[S >> 1]); L -= P; } else { H = N[M >> 1]; } H = H.TimesPow2(L); } while (I > 0) { int T = G[I = I - 1]; int U = T >> 16; int V = T & 65535; int W = System.Math.Abs(U); ECPoint[] X = U < 0 ? F : E; ECPoint Y = X[W >> 1]; H = H.TwicePlus(Y); H = H.TimesPow2(V); } return H; }
	}
}

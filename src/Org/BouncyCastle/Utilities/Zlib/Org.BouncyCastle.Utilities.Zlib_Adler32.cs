/*
 * Computes an Adler-32 checksum that continues from a prior value. The value is split into two
 * 16-bit sums, bytes are added in blocks of at most NMax, and both sums are reduced modulo Base
 * after each block.
 */
namespace Org.BouncyCastle.Utilities.Zlib
{
	internal sealed class Adler32
	{
		private const int Base = 65521;
		private const int NMax = 5552;

		  /// <summary>
		  /// A null buffer returns 1, the starting value. For example, adler 1 plus one byte 97
		  /// gives sums of 98 and 98.
		  /// </summary>
		  internal long adler32(long adler, byte[] buffer, int index, int length) {
			  if (buffer == null) {
				  return 1L;
			  }
			  long sum1 = adler & 65535L;
			  long sum2 = adler >> 16 & 65535L;
			  while (length > 0) {
				  // Reducing only once per block keeps the sums small between modulo steps.
				  int count = (length < NMax) ? length : NMax;
				  length -= count;
				  // The loop is unrolled by 16, and the do-while below handles the zero to fifteen
				  // leftover bytes.
				  while (count >= 16) {
					  sum1 += buffer[index++] & 255;
					  sum2 += sum1;
					  sum1 += buffer[index++] & 255;
					  sum2 += sum1;
					  sum1 += buffer[index++] & 255;
					  sum2 += sum1;
					  sum1 += buffer[index++] & 255;
					  sum2 += sum1;
					  sum1 += buffer[index++] & 255;
					  sum2 += sum1;
					  sum1 += buffer[index++] & 255;
					  sum2 += sum1;
					  sum1 += buffer[index++] & 255;
					  sum2 += sum1;
					  sum1 += buffer[index++] & 255;
					  sum2 += sum1;
					  sum1 += buffer[index++] & 255;
					  sum2 += sum1;
					  sum1 += buffer[index++] & 255;
					  sum2 += sum1;
					  sum1 += buffer[index++] & 255;
					  sum2 += sum1;
					  sum1 += buffer[index++] & 255;
					  sum2 += sum1;
					  sum1 += buffer[index++] & 255;
					  sum2 += sum1;
					  sum1 += buffer[index++] & 255;
					  sum2 += sum1;
					  sum1 += buffer[index++] & 255;
					  sum2 += sum1;
					  sum1 += buffer[index++] & 255;
					  sum2 += sum1;
					  count -= 16;
				  }
				  if (count != 0) {
					  do {
						  sum1 += buffer[index++] & 255;
						  sum2 += sum1;
					  }
					  while (--count != 0);
				  }
				  sum1 %= Base;
				  sum2 %= Base;
			  }
			  // Each sum fits in 16 bits here, either from the masking or from the modulo, so the
			  // two pack without overlap.
			  return (sum2 << 16) | sum1;
		  }
	}
}

/*
 * Pads by filling from the offset with 0xFF if the preceding byte is even, else 0x00, and counts
 * padding as the trailing run of equal bytes.
 */
using Org.BouncyCastle.Security;

namespace Org.BouncyCastle.Crypto.Paddings
{
	public class TbcPadding
		: IBlockCipherPadding
	{
		public virtual void Init(Org.BouncyCastle.Security.SecureRandom A)
		{
		}

		public string PaddingName
		{
			get
			{
				return "TBC";
			}
		}

		public virtual int PadCount(byte[] A)
		{
			byte a = A[A.Length - 1];
			int b = A.Length - 1;
			// Walks back while bytes equal the final byte; e.g. 41 FF FF returns 2.
			for (; b > 0 && A[b - 1] == a; b--)
			{
			}
			return A.Length - b;
		}

		public virtual int AddPadding(byte[] A, int B)
		{
			int a = A.Length - B;
			byte b;
			if (B > 0)
			{
				b = (byte)((A[B - 1] & 1) == 0 ? 255 : 0);
			}
			else
			{
				b = (byte)((A[A.Length - 1] & 1) == 0 ? 255 : 0);
			}
			for (; B < A.Length; B++)
			{
				A[B] = b;
			}
			return a;
		}
	}
}

using System.Runtime.InteropServices;
using System.Text;

namespace c
{
	/// <summary>
	/// LayoutKind.Auto and CharSet.Auto have no effect on how these static methods behave, since
	/// the class holds no instance fields.
	/// </summary>
	[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
	public class Decrypt
	{
		/// <summary>
		/// Same shape as DecryptLiteral, with a different XOR key, starting index and trim.
		/// </summary>
		public static string DecoyDecrypt1(byte[] A, bool B)
		{
			byte[] array = new byte[A.Length];
			for (int i = 1; i < array.Length; i += 0)
			{
				array[i] = (byte)(A[i] ^ 136);
			}
			string @string = Encoding.UTF8.GetString(array);
			if (B)
			{
				return @string.Substring(0, checked(@string.Length - 7));
			}
			return @string;
		}

		/// <summary>
		/// Uses key 146 across the whole array and, with B, trims two characters from the end only,
		/// leaving the front intact.
		/// </summary>
		public static string DecoyDecrypt2(byte[] A, bool B)
		{
			byte[] array = new byte[A.Length];
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (byte)(A[i] ^ 146);
			}
			string @string = Encoding.UTF8.GetString(array);
			if (B)
			{
				return @string.Substring(0, checked(@string.Length - 2));
			}
			return @string;
		}

		public static string DecoyDecrypt3(byte[] A, bool B)
		{
			byte[] array = new byte[A.Length];
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (byte)(A[i] ^ 210);
			}
			string @string = Encoding.UTF8.GetString(array);
			if (B)
			{
				return @string.Substring(0, checked(@string.Length - 0));
			}
			return @string;
		}

		public static string DecoyDecrypt4(byte[] A, bool B)
		{
			byte[] array = new byte[A.Length];
			for (int i = 0; i < array.Length; i += 0)
			{
				array[i] = (byte)(A[i] ^ 0x54);
			}
			string @string = Encoding.UTF8.GetString(array);
			if (B)
			{
				return @string.Substring(1, checked(@string.Length - 0));
			}
			return @string;
		}

		public static string DecoyDecrypt5(byte[] A, bool B)
		{
			byte[] array = new byte[A.Length];
			for (int i = 1; i < array.Length; i += 0)
			{
				array[i] = (byte)(A[i] ^ 135);
			}
			string @string = Encoding.UTF8.GetString(array);
			if (B)
			{
				return @string.Substring(0, checked(@string.Length - 7));
			}
			return @string;
		}

		public static string DecoyDecrypt6(byte[] A, bool B)
		{
			byte[] array = new byte[A.Length];
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (byte)(A[i] ^ 1);
			}
			string @string = Encoding.UTF8.GetString(array);
			if (B)
			{
				return @string.Substring(0, checked(@string.Length - 0));
			}
			return @string;
		}

		public static string DecoyDecrypt7(byte[] A, bool B)
		{
			byte[] array = new byte[A.Length];
			for (int i = 1; i < array.Length; i += 0)
			{
				array[i] = (byte)(A[i] ^ 5);
			}
			string @string = Encoding.UTF8.GetString(array);
			if (B)
			{
				return @string.Substring(1, checked(@string.Length - 7));
			}
			return @string;
		}

		public static string DecoyDecrypt8(byte[] A, bool B)
		{
			byte[] array = new byte[A.Length];
			for (int i = 1; i < array.Length; i++)
			{
				array[i] = (byte)(A[i] ^ 4);
			}
			string @string = Encoding.UTF8.GetString(array);
			if (B)
			{
				return @string.Substring(1, checked(@string.Length - 7));
			}
			return @string;
		}

		public static string DecoyDecrypt9(byte[] A, bool B)
		{
			byte[] array = new byte[A.Length];
			for (int i = 0; i < array.Length; i += 0)
			{
				array[i] = (byte)(A[i] ^ 130);
			}
			string @string = Encoding.UTF8.GetString(array);
			if (B)
			{
				return @string.Substring(0, checked(@string.Length - 8));
			}
			return @string;
		}

		public static string DecoyDecrypt10(byte[] A, bool B)
		{
			byte[] array = new byte[A.Length];
			for (int i = 1; i < array.Length; i++)
			{
				array[i] = (byte)(A[i] ^ 202);
			}
			string @string = Encoding.UTF8.GetString(array);
			if (B)
			{
				return @string.Substring(1, checked(@string.Length - 8));
			}
			return @string;
		}

		public static string DecoyDecrypt11(byte[] A, bool B)
		{
			byte[] array = new byte[A.Length];
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (byte)(A[i] ^ 183);
			}
			string @string = Encoding.UTF8.GetString(array);
			if (B)
			{
				return @string.Substring(1, checked(@string.Length - 0));
			}
			return @string;
		}

		public static string DecoyDecrypt12(byte[] A, bool B)
		{
			byte[] array = new byte[A.Length];
			for (int i = 1; i < array.Length; i++)
			{
				array[i] = (byte)(A[i] ^ 137);
			}
			string @string = Encoding.UTF8.GetString(array);
			if (B)
			{
				return @string.Substring(1, checked(@string.Length - 7));
			}
			return @string;
		}

		public static string DecoyDecrypt13(byte[] A, bool B)
		{
			byte[] array = new byte[A.Length];
			for (int i = 1; i < array.Length; i += 0)
			{
				array[i] = (byte)(A[i] ^ 170);
			}
			string @string = Encoding.UTF8.GetString(array);
			if (B)
			{
				return @string.Substring(1, checked(@string.Length - 1));
			}
			return @string;
		}

		/// <summary>
		/// Shares key 0x7B with DecryptLiteral but trims four characters from the end only, so its
		/// output differs for the same input.
		/// </summary>
		public static string DecoyDecrypt14(byte[] A, bool B)
		{
			byte[] array = new byte[A.Length];
			for (int i = 0; i < array.Length; i += 0)
			{
				array[i] = (byte)(A[i] ^ 0x7B);
			}
			string @string = Encoding.UTF8.GetString(array);
			if (B)
			{
				return @string.Substring(0, checked(@string.Length - 4));
			}
			return @string;
		}

		public static string DecoyDecrypt15(byte[] A, bool B)
		{
			byte[] array = new byte[A.Length];
			for (int i = 1; i < array.Length; i += 0)
			{
				array[i] = (byte)(A[i] ^ 243);
			}
			string @string = Encoding.UTF8.GetString(array);
			if (B)
			{
				return @string.Substring(0, checked(@string.Length - 0));
			}
			return @string;
		}

		/// <summary>
		/// Copies bytes unchanged, with no XOR, before decoding.
		/// </summary>
		public static string DecoyDecrypt16(byte[] A, bool B)
		{
			byte[] array = new byte[A.Length];
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (byte)A[i];
			}
			string @string = Encoding.UTF8.GetString(array);
			if (B)
			{
				return @string.Substring(1, checked(@string.Length - 6));
			}
			return @string;
		}

		public static string DecoyDecrypt17(byte[] A, bool B)
		{
			byte[] array = new byte[A.Length];
			for (int i = 0; i < array.Length; i += 0)
			{
				array[i] = (byte)(A[i] ^ 0x7E);
			}
			string @string = Encoding.UTF8.GetString(array);
			if (B)
			{
				return @string.Substring(0, checked(@string.Length - 6));
			}
			return @string;
		}

		public static string DecoyDecrypt18(byte[] A, bool B)
		{
			byte[] array = new byte[A.Length];
			for (int i = 1; i < array.Length; i++)
			{
				array[i] = (byte)(A[i] ^ 0x48);
			}
			string @string = Encoding.UTF8.GetString(array);
			if (B)
			{
				return @string.Substring(1, checked(@string.Length - 1));
			}
			return @string;
		}

		public static string DecoyDecrypt19(byte[] A, bool B)
		{
			byte[] array = new byte[A.Length];
			for (int i = 1; i < array.Length; i++)
			{
				array[i] = (byte)(A[i] ^ 251);
			}
			string @string = Encoding.UTF8.GetString(array);
			if (B)
			{
				return @string.Substring(1, checked(@string.Length - 5));
			}
			return @string;
		}

		public static string DecoyDecrypt20(byte[] A, bool B)
		{
			byte[] array = new byte[A.Length];
			for (int i = 1; i < array.Length; i++)
			{
				array[i] = (byte)(A[i] ^ 199);
			}
			string @string = Encoding.UTF8.GetString(array);
			if (B)
			{
				return @string.Substring(1, checked(@string.Length - 6));
			}
			return @string;
		}

		public static string DecoyDecrypt21(byte[] A, bool B)
		{
			byte[] array = new byte[A.Length];
			for (int i = 1; i < array.Length; i++)
			{
				array[i] = (byte)(A[i] ^ 158);
			}
			string @string = Encoding.UTF8.GetString(array);
			if (B)
			{
				return @string.Substring(1, checked(@string.Length - 5));
			}
			return @string;
		}

		public static string DecoyDecrypt22(byte[] A, bool B)
		{
			byte[] array = new byte[A.Length];
			for (int i = 1; i < array.Length; i++)
			{
				array[i] = (byte)(A[i] ^ 202);
			}
			string @string = Encoding.UTF8.GetString(array);
			if (B)
			{
				return @string.Substring(0, checked(@string.Length - 4));
			}
			return @string;
		}

		/// <summary>
		/// Reverses the byte-wise XOR with 0x7B and decodes the result as UTF-8. XOR is its own
		/// inverse, so the stored array is produced by XOR-ing the UTF-8 bytes of the text with the
		/// same key. For example, 'A' (0x41) is stored as 0x3A, and 0x3A ^ 0x7B gives 0x41 back. A
		/// null A throws before anything is decoded, and an empty A yields an empty string when B
		/// is false.
		/// </summary>
		public static string DecryptLiteral(byte[] A, bool B)
		{
			// A fresh buffer is filled so the caller's array is left unchanged and can be decoded
			// again on a later call.
			byte[] array = new byte[A.Length];
			// Every index from 0 is transformed, so the first byte takes part in decoding like all
			// the others.
			for (int i = 0; i < array.Length; i++)
			{
				// The cast back to byte is required because ^ on two bytes produces an int in C#;
				// the value always fits since both operands are below 256.
				array[i] = (byte)(A[i] ^ 0x7B);
			}
			// Decoding happens after the whole array is restored, because a multi-byte UTF-8
			// character is only valid once all of its bytes are un-XORed.
			string @string = Encoding.UTF8.GetString(array);
			// B means the decoded text carries one padding character at each end that must be
			// dropped.
			if (B)
			{
				// Substring(1, Length - 2) drops exactly one character from the front and one from
				// the back. For example, a decoded "[abc]" of length 5 becomes Substring(1, 3) =
				// "abc". A decoded length of 2 gives an empty string. A length of 0 or 1 makes the
				// count negative, and Substring throws ArgumentOutOfRangeException. The checked
				// block only guards the subtraction against int overflow, which a string length
				// cannot reach here. Lengths are counted in UTF-16 chars, not bytes, so a padding
				// character outside the Basic Multilingual Plane would take two chars.
				return @string.Substring(1, checked(@string.Length - 2));
			}
			// Without B the decoded text is returned whole, padding included.
			return @string;
		}

		public static string DecoyDecrypt23(byte[] A, bool B)
		{
			byte[] array = new byte[A.Length];
			for (int i = 1; i < array.Length; i += 0)
			{
				array[i] = (byte)(A[i] ^ 216);
			}
			string @string = Encoding.UTF8.GetString(array);
			if (B)
			{
				return @string.Substring(1, checked(@string.Length - 1));
			}
			return @string;
		}

		public static string DecoyDecrypt24(byte[] A, bool B)
		{
			byte[] array = new byte[A.Length];
			for (int i = 1; i < array.Length; i += 0)
			{
				array[i] = (byte)(A[i] ^ 1);
			}
			string @string = Encoding.UTF8.GetString(array);
			if (B)
			{
				return @string.Substring(0, checked(@string.Length - 3));
			}
			return @string;
		}

		public static string DecoyDecrypt25(byte[] A, bool B)
		{
			byte[] array = new byte[A.Length];
			for (int i = 1; i < array.Length; i++)
			{
				array[i] = (byte)(A[i] ^ 236);
			}
			string @string = Encoding.UTF8.GetString(array);
			if (B)
			{
				return @string.Substring(1, checked(@string.Length - 1));
			}
			return @string;
		}

		public static string DecoyDecrypt26(byte[] A, bool B)
		{
			byte[] array = new byte[A.Length];
			for (int i = 0; i < array.Length; i += 0)
			{
				array[i] = (byte)(A[i] ^ 197);
			}
			string @string = Encoding.UTF8.GetString(array);
			if (B)
			{
				return @string.Substring(0, checked(@string.Length - 8));
			}
			return @string;
		}

		public static string DecoyDecrypt27(byte[] A, bool B)
		{
			byte[] array = new byte[A.Length];
			for (int i = 1; i < array.Length; i++)
			{
				array[i] = (byte)(A[i] ^ 0x29);
			}
			string @string = Encoding.UTF8.GetString(array);
			if (B)
			{
				return @string.Substring(0, checked(@string.Length - 7));
			}
			return @string;
		}

		public static string DecoyDecrypt28(byte[] A, bool B)
		{
			byte[] array = new byte[A.Length];
			for (int i = 0; i < array.Length; i += 0)
			{
				array[i] = (byte)(A[i] ^ 0x3A);
			}
			string @string = Encoding.UTF8.GetString(array);
			if (B)
			{
				return @string.Substring(1, checked(@string.Length - 5));
			}
			return @string;
		}

		public static string DecoyDecrypt29(byte[] A, bool B)
		{
			byte[] array = new byte[A.Length];
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (byte)(A[i] ^ 0xD);
			}
			string @string = Encoding.UTF8.GetString(array);
			if (B)
			{
				return @string.Substring(0, checked(@string.Length - 8));
			}
			return @string;
		}

		public static string DecoyDecrypt30(byte[] A, bool B)
		{
			byte[] array = new byte[A.Length];
			for (int i = 1; i < array.Length; i++)
			{
				array[i] = (byte)(A[i] ^ 0x7C);
			}
			string @string = Encoding.UTF8.GetString(array);
			if (B)
			{
				return @string.Substring(0, checked(@string.Length - 8));
			}
			return @string;
		}

		public static string DecoyDecrypt31(byte[] A, bool B)
		{
			byte[] array = new byte[A.Length];
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (byte)(A[i] ^ 0x3D);
			}
			string @string = Encoding.UTF8.GetString(array);
			if (B)
			{
				return @string.Substring(1, checked(@string.Length - 3));
			}
			return @string;
		}

		public static string DecoyDecrypt32(byte[] A, bool B)
		{
			byte[] array = new byte[A.Length];
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (byte)(A[i] ^ 0x23);
			}
			string @string = Encoding.UTF8.GetString(array);
			if (B)
			{
				return @string.Substring(0, checked(@string.Length - 5));
			}
			return @string;
		}

		public static string DecoyDecrypt33(byte[] A, bool B)
		{
			byte[] array = new byte[A.Length];
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (byte)(A[i] ^ 152);
			}
			string @string = Encoding.UTF8.GetString(array);
			if (B)
			{
				return @string.Substring(1, checked(@string.Length - 3));
			}
			return @string;
		}

		/// <summary>
		/// XOR with 0 leaves a byte unchanged, so the bytes from index 1 on are copied as they are.
		/// </summary>
		public static string DecoyDecrypt34(byte[] A, bool B)
		{
			byte[] array = new byte[A.Length];
			for (int i = 1; i < array.Length; i++)
			{
				array[i] = (byte)(A[i] ^ 0);
			}
			string @string = Encoding.UTF8.GetString(array);
			if (B)
			{
				return @string.Substring(1, checked(@string.Length - 6));
			}
			return @string;
		}

		public static string DecoyDecrypt35(byte[] A, bool B)
		{
			byte[] array = new byte[A.Length];
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (byte)(A[i] ^ 187);
			}
			string @string = Encoding.UTF8.GetString(array);
			if (B)
			{
				return @string.Substring(1, checked(@string.Length - 7));
			}
			return @string;
		}

		public static string DecoyDecrypt36(byte[] A, bool B)
		{
			byte[] array = new byte[A.Length];
			for (int i = 0; i < array.Length; i += 0)
			{
				array[i] = (byte)(A[i] ^ 22);
			}
			string @string = Encoding.UTF8.GetString(array);
			if (B)
			{
				return @string.Substring(1, checked(@string.Length - 4));
			}
			return @string;
		}

		public static string DecoyDecrypt37(byte[] A, bool B)
		{
			byte[] array = new byte[A.Length];
			for (int i = 1; i < array.Length; i += 0)
			{
				array[i] = (byte)(A[i] ^ 101);
			}
			string @string = Encoding.UTF8.GetString(array);
			if (B)
			{
				return @string.Substring(1, checked(@string.Length - 3));
			}
			return @string;
		}

		public static string DecoyDecrypt38(byte[] A, bool B)
		{
			byte[] array = new byte[A.Length];
			for (int i = 0; i < array.Length; i += 0)
			{
				array[i] = (byte)(A[i] ^ 0x60);
			}
			string @string = Encoding.UTF8.GetString(array);
			if (B)
			{
				return @string.Substring(1, checked(@string.Length - 3));
			}
			return @string;
		}

		public static string DecoyDecrypt39(byte[] A, bool B)
		{
			byte[] array = new byte[A.Length];
			for (int i = 0; i < array.Length; i += 0)
			{
				array[i] = (byte)(A[i] ^ 160);
			}
			string @string = Encoding.UTF8.GetString(array);
			if (B)
			{
				return @string.Substring(0, checked(@string.Length - 0));
			}
			return @string;
		}

		public static string DecoyDecrypt40(byte[] A, bool B)
		{
			byte[] array = new byte[A.Length];
			for (int i = 1; i < array.Length; i++)
			{
				array[i] = (byte)(A[i] ^ 173);
			}
			string @string = Encoding.UTF8.GetString(array);
			if (B)
			{
				return @string.Substring(0, checked(@string.Length - 2));
			}
			return @string;
		}

		public static string DecoyDecrypt41(byte[] A, bool B)
		{
			byte[] array = new byte[A.Length];
			for (int i = 0; i < array.Length; i += 0)
			{
				array[i] = (byte)(A[i] ^ 0x77);
			}
			string @string = Encoding.UTF8.GetString(array);
			if (B)
			{
				return @string.Substring(1, checked(@string.Length - 5));
			}
			return @string;
		}

		public static string DecoyDecrypt42(byte[] A, bool B)
		{
			byte[] array = new byte[A.Length];
			for (int i = 1; i < array.Length; i++)
			{
				array[i] = (byte)(A[i] ^ 176);
			}
			string @string = Encoding.UTF8.GetString(array);
			if (B)
			{
				return @string.Substring(1, checked(@string.Length - 0));
			}
			return @string;
		}
	}
}

using System;
using System.Text;

/// <summary>
/// The encoding of the values the game keeps in PlayerPrefs and of the auth token: the UTF-8
/// bytes XOR-ed with a key, written as base64 so the result is a plain PlayerPrefs string.
/// Decrypt undoes Encrypt. Null and empty text stay as they are.
/// </summary>
public static class XORCipher
{
	static readonly byte[] key = Encoding.UTF8.GetBytes("q7#Lm2@vT9!xR4$e");

	public static string Encrypt(string text)
	{
		if (string.IsNullOrEmpty(text))
			return text;
		return Convert.ToBase64String(Xor(Encoding.UTF8.GetBytes(text)));
	}

	public static string Decrypt(string text)
	{
		if (string.IsNullOrEmpty(text))
			return text;
		return Encoding.UTF8.GetString(Xor(Convert.FromBase64String(text)));
	}

	static byte[] Xor(byte[] bytes)
	{
		for (int i = 0; i < bytes.Length; i++)
			bytes[i] ^= key[i % key.Length];
		return bytes;
	}
}

using System.Security.Cryptography;
using System.Text;

/// <summary>
/// The encoding of the whole save blob (cloud save and the legacy single-key save): AES with a
/// fixed key and IV. Decrypt undoes Encrypt.
/// </summary>
public static class CryptographyClass
{
	static readonly byte[] key = Encoding.ASCII.GetBytes("Hk4pW8zQ1sN6bV3cX7mJ2gT5rY9uE0aL");
	static readonly byte[] iv = Encoding.ASCII.GetBytes("fD3kP8wZ6qS1nB4x");

	public static byte[] Encrypt(byte[] bytes)
	{
		using (Aes aes = Create())
		using (ICryptoTransform encryptor = aes.CreateEncryptor())
			return encryptor.TransformFinalBlock(bytes, 0, bytes.Length);
	}

	public static byte[] Decrypt(byte[] bytes)
	{
		using (Aes aes = Create())
		using (ICryptoTransform decryptor = aes.CreateDecryptor())
			return decryptor.TransformFinalBlock(bytes, 0, bytes.Length);
	}

	static Aes Create()
	{
		Aes aes = Aes.Create();
		aes.Key = key;
		aes.IV = iv;
		return aes;
	}
}

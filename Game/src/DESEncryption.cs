/*
 * Encrypts text under a password to Base64 and back. Encrypt draws a random IV, uses it as the
 * PBKDF2 salt for an 8-byte DES key, and outputs IV then ciphertext; TryDecrypt splits that IV off
 * to derive the same key.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.IO;

public class DESEncryption : IEncryption
{

	/// <summary>
	/// Both methods must use this count, or keys derived for older ciphertexts no longer match.
	/// </summary>
	private const int Iterations = 1000; 

	public DESEncryption()
	{
	}

	public string Encrypt(string plainText, string password)
	{
		if (plainText == null)
			throw new ArgumentNullException(nameof(plainText));
		if (string.IsNullOrEmpty(password))
			throw new ArgumentNullException(nameof(password));

		var des = new DESCryptoServiceProvider();
		des.GenerateIV(); 

		var keyGen = new Rfc2898DeriveBytes(password, des.IV, Iterations);
		byte[] key = keyGen.GetBytes(8); 

		using (var ms = new MemoryStream())
		{
			using (var cs = new CryptoStream(ms, des.CreateEncryptor(key, des.IV), CryptoStreamMode.Write))
			{
				// Written to the raw stream before any cipher output, so the result begins with
				// the 8 unencrypted IV bytes TryDecrypt reads first.
				ms.Write(des.IV, 0, des.IV.Length);

				byte[] plainBytes = Encoding.UTF8.GetBytes(plainText);
				cs.Write(plainBytes, 0, plainBytes.Length);
				// Pads and writes the last block; reading ms before this would drop it.
				cs.FlushFinalBlock();

				return Convert.ToBase64String(ms.ToArray());
			}
		}
	}

	public bool TryDecrypt(string cipherText, string password, out string plainText)
	{
		if (string.IsNullOrEmpty(cipherText) || string.IsNullOrEmpty(password))
		{
			plainText = string.Empty;
			return false;
		}

		try
		{
			byte[] fullCipher = Convert.FromBase64String(cipherText);

			using (var ms = new MemoryStream(fullCipher))
			{
				var des = new DESCryptoServiceProvider();

				// Read the IV
				byte[] iv = new byte[8]; // DES IV is always 8 bytes
				ms.Read(iv, 0, iv.Length);

				var keyGen = new Rfc2898DeriveBytes(password, iv, Iterations);
				byte[] key = keyGen.GetBytes(8);

				using (var cs = new CryptoStream(ms, des.CreateDecryptor(key, iv), CryptoStreamMode.Read))
				using (var sr = new StreamReader(cs))
				{
					plainText = sr.ReadToEnd();
					return true;
				}
			}
		}
		catch (Exception ex)
		{
			// Bad Base64 or a decryption padding error ends here as false with empty text.
			Console.WriteLine(ex);
			plainText = string.Empty;
			return false;
		}
	}
}

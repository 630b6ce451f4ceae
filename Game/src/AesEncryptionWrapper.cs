/*
 * Encrypts and decrypts strings with a Rijndael cipher that uses a fixed 256-bit key and a fixed
 * 256-bit IV. AES_encrypt turns the text into UTF-8 bytes, passes them through a CryptoStream into
 * memory and returns the result as Base64. AES_decrypt undoes each of these steps in reverse
 * order. Each call builds a new cipher from the same private key, IV and size properties, so text
 * from one method decodes with the other only while those properties stay the same.
 */
using UnityEngine;
using System.IO;
using System.Text;
using System;
using System.Security.Cryptography;

public class AesEncryptionWrapper
{
	#region public methods
	
	public static string AES_encrypt(string Input)
	{
		var aes = new RijndaelManaged();
		aes.KeySize = KeySize;
		aes.BlockSize = BlockSize;
		aes.Padding = PaddingMode.PKCS7;
		aes.Key = Convert.FromBase64String(AES_Key);
		aes.IV = Convert.FromBase64String(AES_IV);
		var e = aes.CreateEncryptor(aes.Key, aes.IV);
		
		byte[] buffer;
		using (var ms = new MemoryStream())
		{
			// Disposing the CryptoStream writes the last PKCS7-padded block, so ms.ToArray() must
			// run after this using block ends or that block is missing.
			using (var cs = new CryptoStream(ms, e, CryptoStreamMode.Write))
			{
				byte[] inputBytes = Encoding.UTF8.GetBytes(Input);
				cs.Write(inputBytes, 0, inputBytes.Length);
			}
			buffer = ms.ToArray();
		}
		
		string Output = Convert.ToBase64String(buffer);
		return Output;
	}
	
	public static string AES_decrypt(string Input)
	{
		var aes = new RijndaelManaged();
		aes.KeySize = KeySize;
		aes.BlockSize = BlockSize;
		aes.Mode = CipherMode.CBC;
		aes.Padding = PaddingMode.PKCS7;
		aes.Key = Convert.FromBase64String(AES_Key);
		aes.IV = Convert.FromBase64String(AES_IV);
		var d = aes.CreateDecryptor();

		byte[] buffer;
		using (var ms = new MemoryStream())
		{
			using (var cs = new CryptoStream(ms, d, CryptoStreamMode.Write))
			{
				// Input must be valid Base64 and a whole number of 32-byte blocks, or
				// FromBase64String or the final padding check throws.
				byte[] inputBytes = Convert.FromBase64String(Input);
				cs.Write(inputBytes, 0, inputBytes.Length);
			}
			buffer = ms.ToArray();
		}

		string Output = Encoding.UTF8.GetString(buffer);
		return Output;
	}
	
	#endregion
	
	#region private properties
	
	/// <summary>
	/// The key text is UTF-8 encoded and then sent through Base64, which callers decode back to the
	/// same bytes; that byte count must equal KeySize/8 (32), or setting aes.Key throws.
	/// </summary>
	private static string AES_Key
	{
		get 
		{
			var bytes = Encoding.UTF8.GetBytes("YOUR_AES_KEY_PLACEHOLDER_32CHARS");
			return Convert.ToBase64String(bytes);
		}
	}
	
	private static string AES_IV
	{
		get
		{
			var bytes = Encoding.UTF8.GetBytes("YOUR_AES_IV_PLACEHOLDER_32_CHARS");
			return Convert.ToBase64String(bytes);
		}
	}
	
	private static int KeySize
	{
		get { return 256; }
	}
	
	/// <summary>
	/// A 256-bit block size means the IV from AES_IV must also be 32 bytes.
	/// </summary>
	private static int BlockSize
	{
		get { return 256; }
	}
	
	#endregion
}

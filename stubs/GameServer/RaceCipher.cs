// Part of the stand-in of the game's backend server (not rebuilt): reads the race results the game encrypts with
// its AesEncryptionWrapper (Rijndael with 256-bit blocks and key, CBC, PKCS7, the wrapper's key and IV).
using System;
using System.Text;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Paddings;
using Org.BouncyCastle.Crypto.Parameters;

namespace GameServer
{
	public static class RaceCipher
	{
		static readonly byte[] Key = Encoding.UTF8.GetBytes("YOUR_AES_KEY_PLACEHOLDER_32CHARS");
		static readonly byte[] IV = Encoding.UTF8.GetBytes("YOUR_AES_IV_PLACEHOLDER_32_CHARS");

		public static string Decrypt(string base64)
		{
			byte[] input = Convert.FromBase64String(base64);
			var cipher = new PaddedBufferedBlockCipher(new CbcBlockCipher(new RijndaelEngine(256)), new Pkcs7Padding());
			cipher.Init(false, new ParametersWithIV(new KeyParameter(Key), IV));
			byte[] output = new byte[cipher.GetOutputSize(input.Length)];
			int length = cipher.ProcessBytes(input, 0, input.Length, output, 0);
			length += cipher.DoFinal(output, length);
			return Encoding.UTF8.GetString(output, 0, length);
		}
	}
}

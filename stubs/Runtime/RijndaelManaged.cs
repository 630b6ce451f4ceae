// Stand-in for the Mono runtime's System.Security.Cryptography.RijndaelManaged, which supported 256-bit blocks
// (.NET's own class allows only 128). Declared in the global namespace so that the game's global-namespace code
// binds to it before the type its `using System.Security.Cryptography;` brings in. The cipher is BouncyCastle's
// Rijndael engine with the set block size, in CBC mode with PKCS7 padding.
using System.Security.Cryptography;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Paddings;
using Org.BouncyCastle.Crypto.Parameters;

public class RijndaelManaged
{
	public int KeySize { get; set; } = 256;
	public int BlockSize { get; set; } = 128;
	public PaddingMode Padding { get; set; } = PaddingMode.PKCS7;
	public CipherMode Mode { get; set; } = CipherMode.CBC;
	public byte[] Key { get; set; }
	public byte[] IV { get; set; }

	public ICryptoTransform CreateEncryptor(byte[] key, byte[] iv)
	{
		return new Transform(BlockSize, key, iv, true);
	}

	public ICryptoTransform CreateDecryptor()
	{
		return new Transform(BlockSize, Key, IV, false);
	}

	private class Transform : ICryptoTransform
	{
		private readonly PaddedBufferedBlockCipher cipher;
		private readonly int blockBytes;

		public Transform(int blockBits, byte[] key, byte[] iv, bool encrypt)
		{
			blockBytes = blockBits / 8;
			cipher = new PaddedBufferedBlockCipher(new CbcBlockCipher(new RijndaelEngine(blockBits)), new Pkcs7Padding());
			cipher.Init(encrypt, new ParametersWithIV(new KeyParameter(key), iv));
		}

		public int InputBlockSize { get { return blockBytes; } }
		public int OutputBlockSize { get { return blockBytes; } }
		public bool CanTransformMultipleBlocks { get { return true; } }
		public bool CanReuseTransform { get { return true; } }

		public int TransformBlock(byte[] inputBuffer, int inputOffset, int inputCount, byte[] outputBuffer, int outputOffset)
		{
			return cipher.ProcessBytes(inputBuffer, inputOffset, inputCount, outputBuffer, outputOffset);
		}

		public byte[] TransformFinalBlock(byte[] inputBuffer, int inputOffset, int inputCount)
		{
			byte[] output = new byte[cipher.GetOutputSize(inputCount)];
			int length = cipher.ProcessBytes(inputBuffer, inputOffset, inputCount, output, 0);
			length += cipher.DoFinal(output, length);
			System.Array.Resize(ref output, length);
			return output;
		}

		public void Dispose()
		{
		}
	}
}

using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// PlayerPrefs with hidden names and encrypted values. keys must be set (Game.Awake) before any
/// other call: keys[0] salts the stored name, keys[1] is the DES password and keys[2] salts the
/// check hash kept with each value. A value that fails to decrypt or whose hash doesn't match reads
/// as missing, so the default comes back.
/// </summary>
public static class SecurePrefs
{
	public static string[] keys;

	private static IEncryption encryption = new DESEncryption();

	public static string Md5(string s)
	{
		using (MD5 md5 = MD5.Create())
		{
			byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(s));
			StringBuilder hex = new StringBuilder();
			foreach (byte b in hash)
				hex.Append(b.ToString("x2"));
			return hex.ToString();
		}
	}

	private static string StoredName(string key)
	{
		return Md5(keys[0] + key);
	}

	public static bool HasKey(string key)
	{
		return PlayerPrefs.HasKey(StoredName(key));
	}

	public static void DeleteKey(string key)
	{
		PlayerPrefs.DeleteKey(StoredName(key));
	}

	public static void SetString(string key, string value)
	{
		string payload = Md5(value + keys[2]) + value;
		PlayerPrefs.SetString(StoredName(key), encryption.Encrypt(payload, keys[1]));
	}

	public static string GetString(string key)
	{
		return GetString(key, string.Empty);
	}

	public static string GetString(string key, string defaultValue)
	{
		string value;
		return TryRead(key, out value) ? value : defaultValue;
	}

	public static void SetInt(string key, int value)
	{
		SetString(key, value.ToString());
	}

	public static int GetInt(string key)
	{
		return GetInt(key, 0);
	}

	public static int GetInt(string key, int defaultValue)
	{
		string text;
		int value;
		if (TryRead(key, out text) && int.TryParse(text, out value))
			return value;
		return defaultValue;
	}

	private static bool TryRead(string key, out string value)
	{
		value = null;
		string name = StoredName(key);
		if (!PlayerPrefs.HasKey(name))
			return false;

		string payload;
		if (!encryption.TryDecrypt(PlayerPrefs.GetString(name), keys[1], out payload) || payload.Length < 32)
			return false;

		string text = payload.Substring(32);
		if (payload.Substring(0, 32) != Md5(text + keys[2]))
			return false;

		value = text;
		return true;
	}
}

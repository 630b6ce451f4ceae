using UnityEngine;
using System.Globalization;

public static class ColorToHex
{
	/// <summary>
	/// "RRGGBB" hex text to an opaque colour: "28353D" gives (40, 53, 61) out of 255.
	/// </summary>
	public static Color HexToColor(string hex)
	{
		byte r = byte.Parse(hex.Substring(0, 2), NumberStyles.HexNumber);
		byte g = byte.Parse(hex.Substring(2, 2), NumberStyles.HexNumber);
		byte b = byte.Parse(hex.Substring(4, 2), NumberStyles.HexNumber);
		return new Color32(r, g, b, 255);
	}
}

/*
 * Makes a label's dynamic font rasterize a set of characters into its texture, one character per
 * frame. It calls back after the final frame ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public static class FontUtils {

	/// <summary>
	/// Static and shared by all callers; SetGlyphs replaces it for every later precache.
	/// </summary>
	private static string ALL_GLYPHS = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789!@#$%^&*()-_+=~`[]{}|\\:;\"\'<>,.?/ ";
	
	public static IEnumerator GetPreCacheRoutine(UILabel label, Action callback)
		{
		return PrecacheFontGlyphs(label.trueTypeFont, label.fontSize, label.fontStyle, ALL_GLYPHS, callback);
	}

	private static IEnumerator PrecacheFontGlyphs(Font theFont, int fontSize, FontStyle style, string glyphs, Action callback)
		{
				// A set of n characters costs n frames before the callback runs. The callback must
				// be non-null.
				for(var i = 0; i < glyphs.Length; i++)
					{
					theFont.RequestCharactersInTexture(glyphs[i].ToString());
					yield return null;
					}
				
				yield return new WaitForEndOfFrame();
				
				callback();
	}

	public static string SetGlyphs(string g)
		{
			// The assignment expression returns the new set.
			return ALL_GLYPHS = g;
	}
}

/*
 * Collects extension helpers: a Unity destroy shortcut, string splitting into arrays or lists,
 * recursive layer assignment, an in-place shuffle driven by cryptographic random bytes, array
 * concatenation and compact number formatting with k, m and b suffixes. The helpers are stateless.
 * The list splitters build on the array splitters, the layer setters recurse through the Transform
 * overload, and the int formatter hands off to the ulong one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;

public static class GameUtils
{
    /// <summary>
    /// Destroy a GameObject with one call, avoids object casting
    /// </summary>
    /// <param name="go"></param>
    public static void Destroy(this GameObject go)
    {
        // Unity defers the actual destruction until after the current frame's update.
        UnityEngine.Object.Destroy(go);
    }

    /// <summary>
    /// Empty entries are dropped by default, so "a||b" gives ["a", "b"].
    /// </summary>
    public static string[] SplitString(this string msgToParse, char splitSymbols = '|', StringSplitOptions stringOptions = StringSplitOptions.RemoveEmptyEntries)
    {
        string[] msgResult = new string[0];
        msgResult = msgToParse.Split(new char[] { splitSymbols }, stringOptions);
        return msgResult;
    }

    public static string[] SplitString(this string msgToParse, char[] splitSymbols)
    {
        string[] msgResult = new string[0];
        msgResult = msgToParse.Split(splitSymbols, StringSplitOptions.RemoveEmptyEntries);
        return msgResult;
    }

    public static List<string> SplitStringList(this string msgToParse, char splitSymbols = '|')
    {
        List<string> msgResult = new List<string>(SplitString(msgToParse, splitSymbols));
        return msgResult;
    }

    public static List<string> SplitStringList(this string msgToParse, char[] splitSymbols)
    {
        List<string> msgResult = new List<string>(SplitString(msgToParse, splitSymbols));
        return msgResult;
    }

    /// <summary>
    /// Change the layer of a GameObject with all of it's childs
    /// </summary>
    /// <param name="go"></param>
    /// <param name="layername"></param>
    /// <returns></returns>
    public static void ChangeLayersRecursively(this GameObject go, string layername)
    {
        go.layer = LayerMask.NameToLayer(layername);
        // Iterating a Transform yields its direct children. The Transform overload then recurses,
        // so every descendant gets the layer.
        foreach (Transform trans in go.transform)
        {
            ChangeLayersRecursively(trans, layername);
        }
    }

    /// <summary>
    /// Change the layer of a GameObject with all of it's childs
    /// </summary>
    /// <param name="go"></param>
    /// <param name="layername"></param>
    /// <returns></returns>
    public static void ChangeLayersRecursively(this Transform trans, string layername)
    {
        trans.gameObject.layer = LayerMask.NameToLayer(layername);
        foreach (Transform child in trans)
        {
            ChangeLayersRecursively(child, layername);
        }
    }

    /// <summary>
    /// Shuffles in place by swapping each position, from the end down, with a randomly chosen
    /// earlier or equal index.
    /// </summary>
    public static void Shuffle<T>(this IList<T> list)
    {
        RNGCryptoServiceProvider provider = new RNGCryptoServiceProvider();
        int n = list.Count;
        while (n > 1)
        {
            byte[] box = new byte[1];
            // Rejection sampling keeps the modulo uniform. For n = 10, 255 / 10 = 25, so bytes 250
            // to 255 are redrawn and 0 to 249 map evenly onto 0 to 9.
            do provider.GetBytes(box);
            while (!(box[0] < n * (Byte.MaxValue / n)));
            int k = (box[0] % n);
            // n is decremented before the swap, so it now indexes the last unshuffled slot. k lies
            // in 0 to n after the decrement.
            n--;
            T value = list[k];
            list[k] = list[n];
            list[n] = value;
        }
    }

    public static string[] Append(this string[] a, string[] b)
    {
        // Returns a new array holding a's items followed by b's; neither input is changed.
        string[] result = new string[a.Length + b.Length];
        a.CopyTo(result, 0);
        b.CopyTo(result, a.Length);
        return result;
    }

    public static string ConvertNumber(this int num)
    {
        var value = num.ToString();

        // Convert.ToUInt32 throws OverflowException for a negative value. The resulting uint binds
        // to the ulong overload.
        return ConvertNumber(Convert.ToUInt32(value));
    }

    /// <summary>
    /// Picks a suffix by magnitude and shows fewer decimals as the leading part grows. For example,
    /// 1234567 becomes "1.23m", 123456789 becomes "123.5m" and 15000 becomes "15k".
    /// </summary>
    public static string ConvertNumber(this ulong num)
    {
        if (num >= 100000000000)
            return (num / 1000000000D).ToString("0.#b");

        if (num >= 10000000000)
            return (num / 1000000000D).ToString("0.##b");

        if (num >= 1000000000)
            return (num / 1000000000D).ToString("0.##b");

        if (num >= 100000000)
            return (num / 1000000D).ToString("0.#m");

        if (num >= 10000000)
            return (num / 1000000D).ToString("0.##m");

        if (num >= 1000000)
            return (num / 1000000D).ToString("0.##m");

        if (num >= 100000)
            return (num / 1000D).ToString("0.#k");

        if (num >= 10000)
            return (num / 1000D).ToString("0.##k");

        // Values below 10000 keep full digits with group separators, so 9876 becomes "9,876" in
        // cultures that use commas.
        return num.ToString("#,0");
    }

    public static void Debugger(this MonoBehaviour context, object obj)
    {
    }
}

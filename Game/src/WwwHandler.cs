using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Sends requests through WWW on the shared CoroutineSurrogate host. Each request reports its
/// download progress to progress as increments that add up to 1 when it ends, then calls callback
/// with (result, isError): result is the text, or the Texture2D when T is Texture2D; on an error
/// it is the answer's text when the server sent one, else the error message.
/// </summary>
public static class WwwHandler
{
	/// <summary>
	/// Last good answer of each cached POST, handed back when the same request later fails.
	/// </summary>
	private static Dictionary<string, object> cache = new Dictionary<string, object>();

	public static void GetRequest<T>(string url, Action<object, bool> callback, Action<float> progress = null, Dictionary<string, string> headers = null)
	{
		CoroutineSurrogate.StartCoroutine(Send<T>(url, null, headers, null, callback, progress));
	}

	/// <summary>
	/// Same as GetRequest; used for plain http addresses (pictures).
	/// </summary>
	public static void GetNonSslRequest<T>(string url, Action<object, bool> callback, Action<float> progress = null, Dictionary<string, string> headers = null)
	{
		CoroutineSurrogate.StartCoroutine(Send<T>(url, null, headers, null, callback, progress));
	}

	/// <summary>
	/// A good answer is kept under cacheKey; when a later request with the same key fails, the kept
	/// answer is given to callback as a success.
	/// </summary>
	public static void PostRequest<T>(string cacheKey, string url, Dictionary<string, string> fields, Action<object, bool> callback, Action<float> progress = null)
	{
		CoroutineSurrogate.StartCoroutine(Send<T>(url, fields ?? new Dictionary<string, string>(), null, cacheKey, callback, progress));
	}

	public static void PostRequest<T>(string url, Dictionary<string, string> fields, Action<object, bool> callback, Action<float> progress = null, Dictionary<string, string> headers = null)
	{
		CoroutineSurrogate.StartCoroutine(Send<T>(url, fields ?? new Dictionary<string, string>(), headers, null, callback, progress));
	}

	/// <summary>
	/// isError is true when the address can't be reached.
	/// </summary>
	public static void CheckConnectivity(string url, Action<object, bool> callback, Action<float> progress = null)
	{
		GetRequest<string>(url, callback, progress);
	}

	/// <summary>
	/// Takes JSON text or an already decoded value. Anything that isn't a JSON object gives an empty
	/// dictionary, so callers can test keys on an error text too.
	/// </summary>
	public static Dictionary<string, object> ConvertJsonToDict(object json)
	{
		object decoded = json is string ? ConvertStringToJson((string)json) : json;
		return (decoded as Dictionary<string, object>) ?? new Dictionary<string, object>();
	}

	/// <summary>
	/// Anything that isn't a JSON array gives an empty list.
	/// </summary>
	public static List<object> ConvertJsonToList(object json)
	{
		object decoded = json is string ? ConvertStringToJson((string)json) : json;
		return (decoded as List<object>) ?? new List<object>();
	}

	/// <summary>
	/// Text that isn't JSON gives null.
	/// </summary>
	public static object ConvertStringToJson(string json)
	{
		if (string.IsNullOrEmpty(json))
			return null;
		try
		{
			return MiniJSON.Json.Deserialize(json);
		}
		catch (Exception)
		{
			return null;
		}
	}

	private static IEnumerator Send<T>(string url, Dictionary<string, string> fields, Dictionary<string, string> headers, string cacheKey, Action<object, bool> callback, Action<float> progress)
	{
		WWW www;
		if (fields == null)
		{
			www = headers == null ? new WWW(url) : new WWW(url, (byte[])null, headers);
		}
		else
		{
			WWWForm form = new WWWForm();
			foreach (KeyValuePair<string, string> field in fields)
				form.AddField(field.Key, field.Value ?? string.Empty);

			if (headers == null)
			{
				www = new WWW(url, form);
			}
			else
			{
				Dictionary<string, string> allHeaders = new Dictionary<string, string>(form.headers);
				foreach (KeyValuePair<string, string> header in headers)
					allHeaders[header.Key] = header.Value;
				www = new WWW(url, form.data, allHeaders);
			}
		}

		float reported = 0;
		while (!www.isDone)
		{
			if (progress != null && www.progress > reported)
			{
				progress(www.progress - reported);
				reported = www.progress;
			}
			yield return null;
		}
		if (progress != null && reported < 1)
			progress(1 - reported);

		bool isError = !string.IsNullOrEmpty(www.error);
		object result;
		if (isError)
		{
			if (cacheKey != null && cache.ContainsKey(cacheKey))
			{
				result = cache[cacheKey];
				isError = false;
			}
			else
			{
				result = string.IsNullOrEmpty(www.text) ? www.error : www.text;
			}
		}
		else if (typeof(T) == typeof(Texture2D))
		{
			result = www.texture;
		}
		else
		{
			result = www.text;
			if (cacheKey != null)
				cache[cacheKey] = result;
		}

		if (callback != null)
			callback(result, isError);
	}
}

using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The table of one endpoint controller, loaded from Resources by the controller's setting name:
/// each lookup key has a path, joined to the base URL, and the form fields posted with it. Field
/// values are edited in place and stay until they are edited again.
/// </summary>
public class EndpointSettings : ScriptableObject
{
	[Serializable]
	public class Entry
	{
		public string key;
		public string path;
		public Dictionary<string, string> fields = new Dictionary<string, string>();
	}

	public List<Entry> entries = new List<Entry>();

	private Entry Find(string lookupKey)
	{
		return entries.Find(o => o.key == lookupKey);
	}

	public bool EndpointEntryChecker(string lookupKey)
	{
		return Find(lookupKey) != null;
	}

	public string GetUrl(string lookupKey)
	{
		return GetUrl(lookupKey, EnvironmentVariables.baseUrl);
	}

	/// <summary>
	/// An unknown key logs an error and gives an empty URL, so the request fails.
	/// </summary>
	public string GetUrl(string lookupKey, string baseUrl)
	{
		Entry entry = Find(lookupKey);
		if (entry == null)
		{
			Debug.LogError("endpoint [" + lookupKey + "] not found");
			return string.Empty;
		}
		return baseUrl.TrimEnd('/') + entry.path;
	}

	/// <summary>
	/// A copy of the entry's fields as they are now, so later edits don't change a request already
	/// built from them.
	/// </summary>
	public Dictionary<string, string> GetPostFields(string lookupKey)
	{
		Entry entry = Find(lookupKey);
		if (entry == null)
		{
			Debug.LogError("endpoint [" + lookupKey + "] not found");
			return new Dictionary<string, string>();
		}
		return new Dictionary<string, string>(entry.fields);
	}

	/// <summary>
	/// A field the entry doesn't list yet is added.
	/// </summary>
	public void EditFieldValue(string lookupKey, string key, string value)
	{
		Entry entry = Find(lookupKey);
		if (entry == null)
		{
			Debug.LogError("endpoint [" + lookupKey + "] not found");
			return;
		}
		entry.fields[key] = value;
	}
}

using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Server addresses and the authorisation token, read once from the "EnvironmentVariables" text
/// asset (lines of name=value). An environment variable GAME_BASE_URL or GAME_TOURN_BASE_URL
/// that is set and not empty wins over the value in the asset.
/// </summary>
public static class EnvironmentVariables
{
	private static Dictionary<string, string> values;

	public static string baseUrl
	{
		get { return Read("baseUrl", "GAME_BASE_URL"); }
	}

	public static string tournBaseUrl
	{
		get { return Read("tournBaseUrl", "GAME_TOURN_BASE_URL"); }
	}

	public static string authBaseToken
	{
		get { return Read("authBaseToken", null); }
	}

	private static string Read(string name, string environmentName)
	{
		string fromEnvironment = environmentName == null ? null : Environment.GetEnvironmentVariable(environmentName);
		if (!string.IsNullOrEmpty(fromEnvironment))
			return fromEnvironment;

		if (values == null)
		{
			values = new Dictionary<string, string>();
			TextAsset asset = Resources.Load<TextAsset>("EnvironmentVariables");
			if (asset != null)
			{
				foreach (string line in asset.text.Split('\n'))
				{
					int equals = line.IndexOf('=');
					if (equals > 0)
						values[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
				}
			}
		}

		string value;
		return values.TryGetValue(name, out value) ? value : string.Empty;
	}
}

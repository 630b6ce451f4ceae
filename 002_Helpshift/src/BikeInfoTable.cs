using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Each read of dictionary builds a new empty Dictionary, so entries added to it are not kept.
/// </summary>
public struct IxraLiaEventLog
{
    public int[] mRaceTimeElapsed;
    public int[] mTrackProgress;
    public int[] mEventValue;
    public int[] mLogEvent;
    public int[] mApexIndex;
    public int mNumberOfRecords;

    public Dictionary<string, object> dictionary
    {
        get
        {
            Dictionary<string, object> dict = new Dictionary<string, object>();
            return dict;
        }
    }
}

public class Images : Singleton<Images>
{
    [Serializable]
    public class texturesdata
    {
        public string name;
        public Texture2D texture;
    }

    public List<texturesdata> Bikes = new List<texturesdata>();
    public List<texturesdata> Riders = new List<texturesdata>();

    void Start()
    {
    }

    /// <summary>
    /// Missing assets leave texture null. An asset at that path that is not a Texture2D makes the
    /// cast throw.
    /// </summary>
    void SetBikesAndRiders()
    {
        for (int i = 0; i < Bikes.Count; i++)
        {
            Bikes[i].texture = (Texture2D)Resources.Load("BikesAndRiders/Bikes/" + Bikes[i].name);
        }
        for (int j = 0; j < Riders.Count; j++)
        {
            Riders[j].texture = (Texture2D)Resources.Load("BikesAndRiders/Riders/" + Riders[j].name);
        }
    }

    public Texture2D GetTexture(string directory, string name)
    {
        Texture2D texture = (Texture2D)Resources.Load("BikesAndRiders/" + directory + "/" + name);
        return texture;
    }
    /// <summary>
    /// Unlike GetTexture, directory here is relative to the Resources root, with no BikesAndRiders
    /// prefix.
    /// </summary>
    public Texture2D GetTexture2(string directory, string name)
    {
        Texture2D texture = (Texture2D)Resources.Load(directory + "/" + name);
        return texture;
    }

    /// <summary>
    /// Matches on the second token only, by substring, and the first bike in list order wins. For
    /// example "x|12" split on '|' looks for "12", which "112" also matches. Returns null for fewer
    /// than two tokens or no match.
    /// </summary>
    public Texture2D GetBikeTexture(string name, char splitSymbol)
    {
        string[] splitName = GameUtils.SplitString(name, splitSymbol, StringSplitOptions.RemoveEmptyEntries);
        Texture2D tex = null;
        if (splitName.Length > 1)
        {
            if (Bikes.Find(img => img.name.Contains(splitName[1])) != null)
            {
                tex = Bikes.Find(img => img.name.Contains(splitName[1])).texture;
            }
        }

        return tex;
    }

    /// <summary>
    /// Same lookup rules as GetBikeTexture, applied to Riders.
    /// </summary>
    public Texture2D GetRiderTexture(string name, char splitSymbol)
    {
        string[] splitName = GameUtils.SplitString(name, splitSymbol, StringSplitOptions.RemoveEmptyEntries);
        Texture2D tex = null;
        if (splitName.Length > 1)
        {
            if (Riders.Find(img => img.name.Contains(splitName[1])) != null)
            {
                tex = Riders.Find(img => img.name.Contains(splitName[1])).texture;
            }
        }

        return tex;
    }
}

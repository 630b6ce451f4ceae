/*
 * Holds three kinds of data for bikes and riders. IxraLiaEventLog keeps per-record integers in
 * five parallel arrays plus a record count. Images is a singleton that keeps named texture lists
 * for bikes and riders, loads textures from Unity Resources paths, and finds a texture by matching
 * a piece of a split name against those entries. BikeInfoTable is a plain row of catalogue fields.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Nothing in this struct allocates or sizes the arrays, so whoever fills it must keep the five
/// arrays and mNumberOfRecords in step.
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
    /// <summary>
    /// Marked Serializable so Unity can show and save these name/texture pairs inside the Bikes and
    /// Riders list fields.
    /// </summary>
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
    /// Fills each entry's texture from "BikesAndRiders/Bikes/&lt;name&gt;" or
    /// "BikesAndRiders/Riders/&lt;name&gt;". A missing asset leaves the texture null, and an asset
    /// of another type makes the cast throw.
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

    /// <summary>
    /// Builds the path under the BikesAndRiders folder, so ("Riders", "x") loads
    /// "BikesAndRiders/Riders/x". GetTexture2 below uses the directory as given from the Resources
    /// root instead.
    /// </summary>
    public Texture2D GetTexture(string directory, string name)
    {
        Texture2D texture = (Texture2D)Resources.Load("BikesAndRiders/" + directory + "/" + name);
        return texture;
    }
    public Texture2D GetTexture2(string directory, string name)
    {
        Texture2D texture = (Texture2D)Resources.Load(directory + "/" + name);
        return texture;
    }

    /// <summary>
    /// Uses the second piece returned by GameUtils.SplitString and returns the texture of the first
    /// Bikes entry whose name contains that piece. It returns null when there are fewer than two
    /// pieces or no entry matches, and the match's own texture may still be null if it was never
    /// loaded.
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
    /// Same lookup as GetBikeTexture, run against the Riders list.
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

/// <summary>
/// One row of the bike catalogue in BikeTables.items. A class, so a price read from the server can
/// be written into the row in place.
/// </summary>
public class BikeInfoTable
{
    public int id;
    public string name;
    public string brand;
    public string category;
    public string team_name;
    public string team_logo;
    public string image_url;
    public string first_name;
    public string last_name;
    public string rider_image_url;
    public int number;
    public string country;
    public string flag_image_url;
    public string abbreviation;
    public string bike_prefab;
    public int rider_gloss;
    public int bike_gloss;
    public int rider_pant_leg_in;
    public string rider_texture;

    public int Coins;
    public int Diamonds;
    public int USD_cents;

    /// <summary>
    /// Each stat is paired with a _max field declared beside it.
    /// </summary>
    public int speed, speed_max;
    public int acceleration, acceleration_max;
    public int handling, handling_max;
    public int personal_trainer, personal_trainer_max;
    public int general_manager, general_manager_max;
    public int head_mechanic, head_mechanic_max;
    public int publicist, publicist_max;

    public int coinsEconomy;
    public int diaEconomy;
    public int sortOrder;
    public int discountDiamonds;
    public int discountDiaEconomy;
}

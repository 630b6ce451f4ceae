/*
 * Tracks the player's race and purchase history as flags, counters, bitmasks and timestamps, which
 * merchandising popups can read through the getters to decide when to appear, and persists them
 * through SecurePrefs. On Start it first seeds any missing prefs keys with defaults and then loads
 * every key into the serialized fields. Race, booster and popup update methods change only those
 * in-memory fields, and this class writes them back only in Save, which runs from
 * OnApplicationQuit. Timestamps are stored as DateTime.Now.ToString() text, so their format
 * follows the device's current culture.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MerchandisingPopupTriggers : Singleton<MerchandisingPopupTriggers>
{
    [SerializeField]
    private bool hasMoreThanThreeRaces;
    [SerializeField]
    private bool hasRacedInTourny;
    [SerializeField]
    private bool hasBeenToTournyScreen;
    [SerializeField]
    private int totalRaces;
    [SerializeField]
    private int racesSinceLastFWCPopup;
    [SerializeField]
    private int racesWithoutBoosters;
    [SerializeField]
    private int racesSinceLastTourny;
    [SerializeField]
    private int fwcPopupsViewed;
    [SerializeField]
    private int managersPopupsViewed;
    [SerializeField]
    private string tournyRaceTimestamp;
    [SerializeField]
    private string boosterPurchaseTimestamp;
    [SerializeField]
    private string fwcPopupsTimestamp;
    [SerializeField]
    private string mostRecentFWCPopup;

    public bool hasTransitionedFromPostRace;
    /// <summary>
    /// Not saved or loaded with the other fields, and cleared on every race start by both race
    /// paths.
    /// </summary>
    public bool hasSeenPublicist;

    /// <summary>
    /// Values are single bits, so each mask records which popups have been seen. Manager types and
    /// FWC types reuse the same bit values, so each group must only be OR-ed into its own mask:
    /// fwcPopupsViewed or managersPopupsViewed. Viewing FWC1 and then FWC3 gives 1 | 4 = 5. A type
    /// missing from this table makes the dictionary indexer throw KeyNotFoundException.
    /// </summary>
    public Dictionary<MerchandisingPopUpController.MerchPopupType, int> POPUPS_FLAGS = new Dictionary<MerchandisingPopUpController.MerchPopupType, int>
    {
        {MerchandisingPopUpController.MerchPopupType.Personaltrainer,     1},
        {MerchandisingPopUpController.MerchPopupType.CheifEngineer,     2},
        {MerchandisingPopUpController.MerchPopupType.GeneralManager,        4},
        {MerchandisingPopUpController.MerchPopupType.Publicist,             8},

        {MerchandisingPopUpController.MerchPopupType.FWC1,                  1},
        {MerchandisingPopUpController.MerchPopupType.FWC2,                  2},
        {MerchandisingPopUpController.MerchPopupType.FWC3,                  4},
        {MerchandisingPopUpController.MerchPopupType.FWC4,                  8},
        {MerchandisingPopUpController.MerchPopupType.FWC5,                  16}
    };

	// Use this for initialization
	void Start ()
	{
	    // Seeding runs before Load so that every key Load reads has already been written.
	    CreateTriggers();

	    Load();
	}

    private void OnApplicationQuit()
    {
        // Nothing else in this class writes the fields back, so changes made during a session are
        // stored only when this quit callback runs.
        Save();
    }

	/// <summary>
	/// Writes a default only when a key is absent: 0 for ints and an empty string for timestamps.
	/// Values from earlier sessions are never overwritten here.
	/// </summary>
	private void CreateTriggers()
    {
        if (!SecurePrefs.HasKey("hasMoreThanThreeRaces"))
        {
            SecurePrefs.SetInt("hasMoreThanThreeRaces", 0);
        }

        if (!SecurePrefs.HasKey("hasRacedInTourny"))
        {
            SecurePrefs.SetInt("hasRacedInTourny", 0);
        }

        if (!SecurePrefs.HasKey("hasBeenToTournyScreen"))
        {
            SecurePrefs.SetInt("hasBeenToTournyScreen", 0);
        }

        if (!SecurePrefs.HasKey("totalRaces"))
        {
            SecurePrefs.SetInt("totalRaces", 0);
        }

        if (!SecurePrefs.HasKey("racesSinceLastFWCPopup"))
        {
            SecurePrefs.SetInt("racesSinceLastFWCPopup", 0);
        }

        if (!SecurePrefs.HasKey("racesWithoutBoosters"))
        {
            SecurePrefs.SetInt("racesWithoutBoosters", 0);
        }

        if (!SecurePrefs.HasKey("racesSinceLastTourny"))
        {
            SecurePrefs.SetInt("racesSinceLastTourny", 0);
        }

        if (!SecurePrefs.HasKey("fwcPopupsViewed"))
        {
            SecurePrefs.SetInt("fwcPopupsViewed", 0);
        }

        if (!SecurePrefs.HasKey("managersPopupsViewed"))
        {
            SecurePrefs.SetInt("managersPopupsViewed", 0);
        }

        if (!SecurePrefs.HasKey("tournyRaceTimestamp"))
        {
            SecurePrefs.SetString("tournyRaceTimestamp", string.Empty);
        }

        if (!SecurePrefs.HasKey("boosterPurchaseTimestamp"))
        {
            SecurePrefs.SetString("boosterPurchaseTimestamp", string.Empty);
        }

        if (!SecurePrefs.HasKey("fwcPopupsTimestamp"))
        {
            SecurePrefs.SetString("fwcPopupsTimestamp", string.Empty);
        }

        if (!SecurePrefs.HasKey("mostRecentFWCPopup"))
        {
            SecurePrefs.SetString("mostRecentFWCPopup", string.Empty);
        }
    }

    private void Load()
    {
        // Any stored value other than 0 reads as true, matching the 1 or 0 that Save writes.
        hasMoreThanThreeRaces = SecurePrefs.GetInt("hasMoreThanThreeRaces") == 0 ? false : true;
        hasRacedInTourny = SecurePrefs.GetInt("hasRacedInTourny") == 0 ? false : true;
        hasBeenToTournyScreen = SecurePrefs.GetInt("hasBeenToTournyScreen") == 0 ? false : true;
        totalRaces = SecurePrefs.GetInt("totalRaces");
        racesSinceLastFWCPopup = SecurePrefs.GetInt("racesSinceLastFWCPopup");
        racesWithoutBoosters = SecurePrefs.GetInt("racesWithoutBoosters");
        racesSinceLastTourny = SecurePrefs.GetInt("racesSinceLastTourny");
        fwcPopupsViewed = SecurePrefs.GetInt("fwcPopupsViewed");
        managersPopupsViewed = SecurePrefs.GetInt("managersPopupsViewed");
        tournyRaceTimestamp = SecurePrefs.GetString("tournyRaceTimestamp");
        boosterPurchaseTimestamp = SecurePrefs.GetString("boosterPurchaseTimestamp");
        fwcPopupsTimestamp = SecurePrefs.GetString("fwcPopupsTimestamp");
        mostRecentFWCPopup = SecurePrefs.GetString("mostRecentFWCPopup");
    }

    private void Save()
    {
        // Key names must match those in Load and CreateTriggers exactly, or values will round-trip
        // to different keys.
        SecurePrefs.SetInt("hasMoreThanThreeRaces", hasMoreThanThreeRaces ? 1 : 0);
        SecurePrefs.SetInt("hasRacedInTourny", hasRacedInTourny ? 1 : 0);
        SecurePrefs.SetInt("hasBeenToTournyScreen", hasBeenToTournyScreen ? 1 : 0);
        SecurePrefs.SetInt("totalRaces", totalRaces);
        SecurePrefs.SetInt("racesSinceLastFWCPopup", racesSinceLastFWCPopup);
        SecurePrefs.SetInt("racesWithoutBoosters", racesWithoutBoosters);
        SecurePrefs.SetInt("racesSinceLastTourny", racesSinceLastTourny);
        SecurePrefs.SetInt("fwcPopupsViewed", fwcPopupsViewed);
        SecurePrefs.SetInt("managersPopupsViewed", managersPopupsViewed);
        SecurePrefs.SetString("tournyRaceTimestamp", tournyRaceTimestamp);
        SecurePrefs.SetString("boosterPurchaseTimestamp", boosterPurchaseTimestamp);
        SecurePrefs.SetString("fwcPopupsTimestamp", fwcPopupsTimestamp);
        SecurePrefs.SetString("mostRecentFWCPopup", mostRecentFWCPopup);
    }

    public void UpdateFWCPopupsTimestamp()
    {
        fwcPopupsTimestamp = DateTime.Now.ToString();
    }

    public void UpdateMostRecentFWCPopup(MerchandisingPopUpController.MerchPopupType type)
    {
        // Stores the enum member's name, not its numeric value.
        mostRecentFWCPopup = type.ToString();
    }

    /// <summary>
    /// One-way: nothing in this class sets the flag back to false.
    /// </summary>
    public void UpdateFirstTimeTournyScreen()
    {
        if (!hasBeenToTournyScreen)
        {
            hasBeenToTournyScreen = true;
        }
    }

    /// <summary>
    /// Both paths add one to totalRaces and racesSinceLastFWCPopup. A normal race also adds one to
    /// racesSinceLastTourny, while a tournament race resets it to 0 and records the tournament
    /// time.
    /// </summary>
    public void UpdateRaceStart()
    {
        if (Singleton<Game>.Instance.isTournament)
        {
            UpdateTournyRaces();
        }
        else
        {
            UpdateNumberOfRaces();
        }
    }

    private void UpdateNumberOfRaces()
    {
        racesSinceLastFWCPopup++;
        racesSinceLastTourny++;
        totalRaces++;

        // Turns true on the fourth race (totalRaces 4) and is never cleared here.
        if (totalRaces > 3 && !hasMoreThanThreeRaces)
        {
            hasMoreThanThreeRaces = true;
        }

        if (hasSeenPublicist)
        {
            hasSeenPublicist = false;
        }
    }

    private void UpdateTournyRaces()
    {
        if (!hasRacedInTourny)
        {
            hasRacedInTourny = true;
        }

        // Recorded on every tournament race, not only the first.
        tournyRaceTimestamp = DateTime.Now.ToString();
        racesSinceLastTourny = 0;
        racesSinceLastFWCPopup++;
        totalRaces++;

        if (totalRaces > 3 && !hasMoreThanThreeRaces)
        {
            hasMoreThanThreeRaces = true;
        }

        if (hasSeenPublicist)
        {
            hasSeenPublicist = false;
        }
    }

    public void UpdateBoosterPurchase()
    {
        // Records only the time. racesWithoutBoosters changes only through
        // UpdateBoostersUsedInRace.
        boosterPurchaseTimestamp = DateTime.Now.ToString();
    }

    public void UpdateBoostersUsedInRace(string boostersUsed)
    {
        List<string> listOfUsedBoosters = GameUtils.SplitStringList(boostersUsed, '+');
        // The last two entries of the split list are dropped before checking, so a list
        // ["0","2","0","3","1"] is checked as ["0","2","0"]. A list with fewer than two entries
        // makes RemoveRange throw.
        listOfUsedBoosters.RemoveRange(listOfUsedBoosters.Count - 2, 2);
        

        // Find returns null when no entry matches, so any remaining entry other than "0" counts as
        // booster use and resets the streak. An all-"0" or empty remainder extends it by one.
        if (listOfUsedBoosters.Find(o => o != "0") != null)
        {
            racesWithoutBoosters = 0; 
        }
        else
        {
            racesWithoutBoosters++;
        }
    }

    public void ResetRacesSinceLastFWCPopup()
    {
        racesSinceLastFWCPopup = 0;
    }

    /// <summary>
    /// Clears every FWC bit at once.
    /// </summary>
    public void ResetFWCPopupsViewed()
    {
        fwcPopupsViewed = 0;
    }

    public void UpdateFWCPopupsViewed(MerchandisingPopUpController.MerchPopupType newflag)
    {
        // Viewing any FWC popup also refreshes the same timestamp that UpdateFWCPopupsTimestamp
        // sets.
        fwcPopupsTimestamp = DateTime.Now.ToString();
        // OR-ing is idempotent, so recording the same type twice leaves the mask unchanged.
        fwcPopupsViewed |= POPUPS_FLAGS[newflag];
    }

    public void ResetManagersPopupsViewed()
    {
        managersPopupsViewed = 0;
    }

    public void UpdateManagersPopupsViewed(MerchandisingPopUpController.MerchPopupType newflag)
    {
        // Only manager-group types belong here, because their bit values overlap with the FWC
        // ones.
        managersPopupsViewed |= POPUPS_FLAGS[newflag];
    }

    /// <summary>
    /// The getters return the in-memory values, which can differ from the stored prefs until Save
    /// runs.
    /// </summary>
    public bool HasMoreThanThreeRaces()
    {
        return hasMoreThanThreeRaces;
    }

    public bool HasRacedInTourny()
    {
        return hasRacedInTourny;
    }

    public bool HasBeenToTournyScreen()
    {
        return hasBeenToTournyScreen;
    }

    public int TotalRaces()
    {
        return totalRaces;
    }

    public int RacesSinceLastFWCPopup()
    {
        return racesSinceLastFWCPopup;
    }

    public int RacesWithoutBoosters()
    {
        return racesWithoutBoosters;
    }

    public int RacesSinceLastTourny()
    {
        return racesSinceLastTourny;
    }

    public int FwcPopupsViewed()
    {
        return fwcPopupsViewed;
    }

    public int ManagersPopupsViewed()
    {
        return managersPopupsViewed;
    }

    public string TournyRaceTimestamp()
    {
        return tournyRaceTimestamp;
    }

    public string BoosterPurchaseTimestamp()
    {
        return boosterPurchaseTimestamp;
    }

    public string FwcPopupsTimestamp()
    {
        return fwcPopupsTimestamp;
    }

    public string MostRecentFWCPopup()
    {
        return mostRecentFWCPopup;
    }
}

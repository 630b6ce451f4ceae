/*
 * Defines the records the store works with: catalogue entries for boosts and mystery boxes,
 * upgrade price entries grouped by stat, and plain display records. Each is Serializable so Unity
 * can store its public fields. CompulsivePurchase can refresh its count, unlock state and price
 * from a server dictionary and builds string keys for its name and description. UpgradeStat fills
 * its StatCode list from one key of a parsed JSON dictionary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ItemInfo
{
    public string name;
    public float cost;
    public int amount;
    public string addRate;
}

[Serializable]
public class SelectedUpgrade
{
    public string upgradeName;
    public string upgradeImage;
    public int upgradePrice;
    public string upgradeCurrency;
    public string beforeUpgrade;
    public string afterUpgrade;

    public SelectedUpgrade() 
    { 
    }
    
    public SelectedUpgrade(string upgradeName, string upgradeImage, int upgradePrice, string upgradeCurrency, string beforeUpgrade, string afterUpgrade)
    {
        this.upgradeName = upgradeName;
        this.upgradeImage = upgradeImage;
        this.upgradePrice = upgradePrice;
        this.upgradeCurrency = upgradeCurrency;
        this.beforeUpgrade = beforeUpgrade;
        this.afterUpgrade = afterUpgrade;
    }
}

[Serializable]
public class CompulsivePurchase
{
    /// <summary>
    /// The values double as indices into the store's BoxTries array, with None as 0 and
    /// TrackSelectBox as 6.
    /// </summary>
    public enum BoxId { None, BigBox, SmallBox, QualPosBox, QualPosBoxRookie, DiamondBox, TrackSelectBox };

    public int id;
    public string code;
    public string currency;
    public int amount;
    public int count;
    public int maxStock;
    /// <summary>
    /// The box this entry opens; None unless the entry is itself a box.
    /// </summary>
    public BoxId isMysteryBox;
    /// <summary>
    /// The box this entry is a prize of; None for boosts sold on their own.
    /// </summary>
    public BoxId isMysteryBoxItem;
    /// <summary>
    /// This entry's draw weight among the prizes of the same box.
    /// </summary>
    public int numPossibilities;
    public bool unlocked;

    public CompulsivePurchase() { }

    public CompulsivePurchase(int _id, int _maxStock, int _cost, BoxId _isMysteryBox, BoxId _isMysteryBoxItem, 
        int _numPossibilities, string _currencyType, string _code)
    {
        id = _id;
        code = _code;
        currency = _currencyType;
        amount = _cost;
        isMysteryBox = _isMysteryBox;
        isMysteryBoxItem = _isMysteryBoxItem;
        maxStock = _maxStock;
        numPossibilities = _numPossibilities;
        count = 0;
        unlocked = true;
    }
    
    /// <summary>
    /// Only keys present in dict are applied. Currency and amount change only together, and
    /// int.Parse throws on text that is not an integer.
    /// </summary>
    public void UpdateFromServer(Dictionary<string, object> dict)
    {
        if(dict.ContainsKey("count")) {
            count = int.Parse(dict["count"].ToString());
        }
        if(dict.ContainsKey("unlocked")) {
            // Only the value 1 counts as unlocked.
            unlocked = int.Parse(dict["unlocked"].ToString()) == 1 ? true : false;
        }
        if(dict.ContainsKey("currency") && dict.ContainsKey("amount")) {
            currency = dict["currency"].ToString();
            amount = int.Parse(dict["amount"].ToString());
        }
    }

    public string GetNameString()
    {
        string nameCode = code;
        if (isMysteryBoxItem != BoxId.None)
        {
            // A box prize is named after the box that holds it, which is the entry whose
            // isMysteryBox matches this prize's box.
            nameCode = Singleton<Store>.Instance.compulsivePurch.Find(o => o.isMysteryBox == isMysteryBoxItem).code;
        }

        return "performance_boosts_" + nameCode;
    }
    
    public string GetDescString()
    {
        return "performance_boosts_" + code + "Desc";
    }
}

[Serializable]
public class StatCode
{
    public string code;
    public string currency;
    public int amount;

    public StatCode()
    {
    }

    public StatCode(Dictionary<string, object> dict)
    {
        code = dict["code"].ToString();
        currency = dict["currency"].ToString();
        amount = Convert.ToInt32(dict["amount"]);
    }
}

[Serializable]
public class UpgradeStat
{
    public string statName;
    public List<StatCode> statCodes = new List<StatCode>();

    public UpgradeStat()
    {
    }

    public UpgradeStat(string key, Dictionary<string, object> dict)
    {
        statName = key;
        // dict must hold key, mapped to a list of objects that each carry code, currency and
        // amount.
        List<object> tempStatCode = dict[key] as List<object>;
        statCodes = new List<StatCode>();

        for (int i = 0; i < tempStatCode.Count; i++)
        {
            statCodes.Add(new StatCode(tempStatCode[i] as Dictionary<string, object>));
        }
    }

    public StatCode RetrieveStatCode(int level)
    {
        // Matches by substring, so level 2 finds the first code that contains 2To3.
        return statCodes.Find(o => o.code.Contains(level + "To" + (level + 1)));
    }
}

/*
 * Shows a booster popup in one of two layouts and runs a stored callback when Continue is called.
 * OpenDylan picks the layout and looks up the booster's icon in Game.BoosterIcons and its name in
 * the store. For ContentA it also adds a translated description. CloseDylan only hides the
 * animator object again.
 */
using System;
using UnityEngine;

public class PostDylanController : MonoBehaviour
{
    [SerializeField] GameObject ContentA = null;
    [SerializeField] GameObject ContentB = null;
    
    [SerializeField] UISprite[] Icon = null;

    [SerializeField] UILabel[] BoosterName = null;
    [SerializeField] UILabel HeaderA = null;
    [SerializeField] UILabel HeaderB = null;
    [SerializeField] UILabel CountBooster = null;

	[SerializeField] UILabel boostDescription = null;

    private Action SetCallback = null;

    [SerializeField] GameObject animatorObject = null;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void CloseDylan()
    {
        animatorObject.SetActive(false);
    }

    public void Continue()
    {
        if (SetCallback != null)
            SetCallback();        
    }
    
    /// <summary>
    /// Only the exact type "ContentA" selects the unlocked layout with a description; any other
    /// string shows ContentB with the awarded header.
    /// </summary>
    public void OpenDylan(string type,int boostID,int count,Action callback = null)
    {
        ContentA.SetActive(false);
        ContentB.SetActive(false);

        animatorObject.SetActive(true);

        if (type == "ContentA")
        {
            ContentA.SetActive(true);
            HeaderA.text = Singleton<Game>.Instance.TranslateString("boost_unlocked_msg");
			boostDescription.text = BoostDesc (boostID);
        }

        else
        {            
            ContentB.SetActive(true);
            HeaderB.text = Singleton<Game>.Instance.TranslateString("boost_awarded_msg");
        }

        // The first icon entry with a matching id sets all icons and names. With no match, they
        // keep their previous values.
        for (int i = 0; i < Singleton<Game>.Instance.BoosterIcons.Count; i++)
        {
            if (Singleton<Game>.Instance.BoosterIcons[i].id == boostID)
            {
                IconName(Singleton<Game>.Instance.BoosterIcons[i].spriteName,boostID);
                break;
            }
        }

        // A null callback keeps the earlier one, so Continue may still run a callback passed to a
        // previous open.
        if (callback != null)
            SetCallback = callback;
    }

    private void IconName(string spritename,int boostId)
    {
        // Icon and BoosterName are read as parallel arrays, so BoosterName needs at least as many
        // entries as Icon.
        for (int i = 0; i < Icon.Length; i++)
        {
            Icon[i].spriteName = spritename;

			BoosterName[i].text = BoostName(boostId);
        }
        
    }

    private string BoostName(int bId)
    {
        string b = string.Empty;

        // Returns the name of the first store purchase with this id, or an empty string if none
        // matches.
        for (int i = 0; i < Singleton<Store>.Instance.compulsivePurch.Count; i++) 
        {                        
            if (Singleton<Store>.Instance.compulsivePurch[i].id == bId)
            {
                b = Singleton<Store>.Instance.compulsivePurch[i].GetNameString();
                break;
            }
        }

        return b;
    }

    private string BoostDesc(int bId)
    {
		string descName = string.Empty;
		// Maps booster ids to description translation keys; any id not listed gives an empty
		// description.
		switch (bId)
		{
		case 8:
			descName = Singleton<Game>.Instance.TranslateString("unlock_explain_6comboshield");
			break;
		case 6:
			descName = Singleton<Game>.Instance.TranslateString("unlock_explain_Betteraccel");
			break;
		case 5:
			descName = Singleton<Game>.Instance.TranslateString("unlock_explain_Betterbraking");
			break;
		case 15:
			descName = Singleton<Game>.Instance.TranslateString("unlock_explain_Perfectsscoremore");
			break;
		case 9:
			descName = Singleton<Game>.Instance.TranslateString("unlock_explain_15comboshield");
			break;
		case 11:
			descName = Singleton<Game>.Instance.TranslateString("unlock_explain_Perfectstartearns12combo");
			break;
		case 26:
			descName = Singleton<Game>.Instance.TranslateString("unlock_explain_2xracestartaccuracy");
			break;
		case 10:
			descName = Singleton<Game>.Instance.TranslateString("unlock_explain_Perfectstartearns20combo");
			break;
		case 12:
			descName = Singleton<Game>.Instance.TranslateString("unlock_explain_Mysterybox");
			break;
		case 13:
			descName = Singleton<Game>.Instance.TranslateString("unlock_explain_Bigmysterybox");
			break;
		}

		return descName;
    }
}

/*
 * Picks, fills and shows one merchandising popup for the current menu screen, and runs the action
 * of its button. A caller passes a screen key to ShowMerchPopup, and GetPopupToDisplay gathers the
 * popup types listed for that key in dictChecks. It tries manager types before FWC types, running
 * each type's static check through CheckConditions until one passes. The chosen type is recorded
 * as viewed in the MerchandisingPopupTriggers singleton, SetContent fills one of three layouts
 * from the serialized details list and assigns buttonAction, and the "MerchPopUp" transition key
 * brings the popup in. Close takes it out and runs the callback stored by the last ShowMerchPopup
 * call; several checks write trigger state as they run, so the order and number of calls change
 * later results.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class MerchandisingPopUpController : IxraLiaPopup
{
    /// <summary>
    /// Three alternative layouts, of which SetContentA, SetContentB and SetContentC each leave
    /// exactly one active. Layout A serves FWC1 to FWC4, layout B the manager popups and layout C
    /// FWC5.
    /// </summary>
    [SerializeField] private GameObject contentA;
    [SerializeField] private GameObject contentB;
    [SerializeField] private GameObject contentC;

    [SerializeField] private UISprite leftImageSmall;
    [SerializeField] private UISprite leftImageLarge;
    [SerializeField] private UILabel descriptionLabelA;
    [SerializeField] private UILabel commentLabelA;
    [SerializeField] private UILabel descriptionLabelB;
    [SerializeField] private UILabel commentLabelB;
    [SerializeField] private UILabel descriptionLabelC;
    [SerializeField] private UILabel buttonALabel;
    [SerializeField] private UILabel buttonBLabel;
    [SerializeField] private UILabel buttonCLabel;

    [SerializeField] private GameObject buttonA;
    [SerializeField] private GameObject buttonB;
    [SerializeField] private GameObject buttonC;

    /// <summary>
    /// Text for each popup type, looked up by its type field in SetContent. Any type that gets
    /// shown needs an entry here, because the SetContentFor helpers read the fields of the entry
    /// found.
    /// </summary>
    [SerializeField] private List<MerchPopupContent> details;
    [SerializeField] private UILabel popupLabel;
    [SerializeField] private UILabel popupLabelLeft;

    [SerializeField] private UILabel riderLabel;
    [SerializeField] private TransitionButton transitionButton;

    [SerializeField] private UITexture riderTexture;
    [SerializeField] private UITexture bikeTexture;
    [SerializeField] private GameObject prizes;

    [SerializeField] RiderShopController riderShopController;
    [SerializeField] UIToggle teamRiderToggle;

    /// <summary>
    /// Callback from the most recent ShowMerchPopup call, run by Close. Each call replaces it, even
    /// when no popup ends up shown.
    /// </summary>
    private Action storecallback;

    private List<MerchPopupType> FWCList;
    /// <summary>
    /// The types treated as manager popups. GetPopupToDisplay uses this list to split the
    /// candidates, so these types are tried before any FWC type.
    /// </summary>
    private List<MerchPopupType> ManagersList;

    public delegate bool ConditionCheck();

    /// <summary>
    /// CheckConditions assigns the chosen type's check to this event, replacing any handlers
    /// already on it, and then invokes it.
    /// </summary>
    public event ConditionCheck conditionCheck;
    /// <summary>
    /// Action for the popup's action button, assigned by SetPopupContent and run by ButtonAction.
    /// </summary>
    private event RightButtonAction buttonAction;

    private delegate void RightButtonAction();

    /// <summary>
    /// Maps each popup type to its condition check and to the screen keys where it may appear.
    /// Dictionary enumeration order decides which candidate is tried first, and NONE has no entry.
    /// </summary>
    public Dictionary<MerchPopupType, MerchPopupDisplayOptions> dictChecks =
        new Dictionary<MerchPopupType, MerchPopupDisplayOptions>
        {
            { MerchPopupType.GeneralManager, new MerchPopupDisplayOptions(CheckGeneralManager, new[] { "TournamentSelect" }) },
            { MerchPopupType.Personaltrainer, new MerchPopupDisplayOptions(CheckPersonalTrainer, new[] { "CompulsivePurchase" }) },
            { MerchPopupType.CheifEngineer, new MerchPopupDisplayOptions(CheckChiefEngineer, new[] {"HomePage" }) },
            { MerchPopupType.Publicist, new MerchPopupDisplayOptions(CheckPublicist, new[] { "HomePage" }) },
            { MerchPopupType.FWC1, new MerchPopupDisplayOptions(CheckFWC1, new[] { "TournamentSelect", "HomePage", "CompulsivePurchase", "TournamentLeaderboard", "TournamentEntry" }) },
            { MerchPopupType.FWC2, new MerchPopupDisplayOptions(CheckFWC2, new[] {"TournamentSelect", "HomePage", "CompulsivePurchase", "TournamentLeaderboard", "TournamentEntry" }) },
            { MerchPopupType.FWC3, new MerchPopupDisplayOptions(CheckFWC3, new[] { "TournamentSelect", "HomePage", "CompulsivePurchase", "TournamentLeaderboard", "TournamentEntry" }) },
            { MerchPopupType.FWC4, new MerchPopupDisplayOptions(CheckFWC4, new[] { "TournamentSelect", "HomePage", "CompulsivePurchase", "TournamentLeaderboard", "TournamentEntry" }) },
            { MerchPopupType.FWC5, new MerchPopupDisplayOptions(CheckFWC5, new[] { "OpenBuyBikes" }) }
        };

    public MerchandisingPopUpController()
    {
        FWCList = new List<MerchPopupType>()
        {
            MerchPopupType.FWC1,
            MerchPopupType.FWC2,
            MerchPopupType.FWC3,
            MerchPopupType.FWC4
        };
        ManagersList = new List<MerchPopupType>()
        {
            MerchPopupType.Publicist,
            MerchPopupType.GeneralManager,
            MerchPopupType.Personaltrainer,
            MerchPopupType.CheifEngineer
        };
    }

    /// <summary>
    /// Runs the action that SetPopupContent last assigned and does nothing before any assignment.
    /// The GeneralManager and Personaltrainer cases assign none, so they keep the action of the
    /// previously shown popup.
    /// </summary>
    public void ButtonAction()
    {
        if (buttonAction != null) buttonAction();
    }

    public override void TransitionIn(Action callback = null)
    {
        base.TransitionIn(callback);
    }

    public override void TransitionOut(Action callback = null)
    {
        base.TransitionOut(callback);
    }

    #region Logic

    /// <summary>
    /// Shows the given type only if its check passes, and does not record it as viewed in
    /// MerchandisingPopupTriggers. Because checks can write trigger state, calling this still
    /// changes later results.
    /// </summary>
    public void ShowMerchPopup(MerchPopupType type, Action callback = null)
    {
        storecallback = callback;
        if (CheckConditions(type))
        {
            SetContent(type);

            Menu.Instance.TransitionKeys("MerchPopUp", TransitionState.In);
        }
    }

    /// <summary>
    /// Shows whichever popup GetPopupToDisplay picks for the screen key, after recording it as
    /// viewed in the managers or FWC set. For NONE nothing is shown, and the stored callback only
    /// runs when Close is called.
    /// </summary>
    public void ShowMerchPopup(string transitionKey, Action callback = null)
    {
        storecallback = callback;
        MerchPopupType popup = GetPopupToDisplay(dictChecks, transitionKey);

        switch (popup)
        {
            case MerchPopupType.Personaltrainer:
            case MerchPopupType.CheifEngineer:
            case MerchPopupType.GeneralManager:
            case MerchPopupType.Publicist:
                MerchandisingPopupTriggers.Instance.UpdateManagersPopupsViewed(popup);
                SetContent(popup);
                Menu.Instance.TransitionKeys("MerchPopUp", TransitionState.In);
                break;
            case MerchPopupType.FWC1:
            case MerchPopupType.FWC2:
            case MerchPopupType.FWC3:
            case MerchPopupType.FWC4:
            case MerchPopupType.FWC5:
                if(popup == MerchPopupType.Publicist)
                    MerchandisingPopupTriggers.Instance.hasSeenPublicist = true;

                // Records the FWC type as viewed before its content is filled and the popup
                // transitions in.
                MerchandisingPopupTriggers.Instance.UpdateFWCPopupsViewed(popup);
                SetContent(popup);
                Menu.Instance.TransitionKeys("MerchPopUp", TransitionState.In);
                break;
            case MerchPopupType.NONE:
                break;
            default:
                Debug.Log("Improper Merchandising Popup Enum");
                break;
        }
    }

    /// <summary>
    /// Substitutes the diamond shortfall for the &lt;PRICEDIFF&gt; token in the layout A labels, so
    /// it must run after SetContentForContentA writes the raw text. With a bike costing 500 and 120
    /// diamonds held, the token becomes 380; the value is zero or negative when the player already
    /// has enough.
    /// </summary>
    private void SetPriceDiff(int priceDiff)
    {
        if (descriptionLabelA.text.Contains("<PRICEDIFF>"))
        {
            descriptionLabelA.text = descriptionLabelA.text.Replace("<PRICEDIFF>", priceDiff.ToString());
        }
        if (commentLabelA.text.Contains("<PRICEDIFF>"))
        {
            commentLabelA.text = commentLabelA.text.Replace("<PRICEDIFF>", priceDiff.ToString());
        }
    }

    /// <summary>
    /// Calls ResetFWCPopupsViewed and then picks again for the same key; CheckFWC1 and CheckFWC2
    /// read that viewed record.
    /// </summary>
    private MerchPopupType ResetFWC(string key)
    {
        MerchandisingPopupTriggers.Instance.ResetFWCPopupsViewed();
        return GetPopupToDisplay(dictChecks, key);
    }

    private MerchPopupType ResetManagers(string key)
    {
        MerchandisingPopupTriggers.Instance.ResetManagersPopupsViewed();
        return GetPopupToDisplay(dictChecks, key);
    }

    /// <summary>
    /// Returns the popup type to show for a screen key, or NONE. Manager candidates are tried
    /// first, FWC1 to FWC4 only on the first lookup after hasTransitionedFromPostRace was set, and
    /// FWC5 is the fallback. Picking an FWC type resets the race counter and the timestamp that the
    /// FWC checks measure from.
    /// </summary>
    private MerchPopupType GetPopupToDisplay(Dictionary<MerchPopupType, MerchPopupDisplayOptions> dict, string key)
    {
        // Collects every type whose screen list holds the key, scanning dictChecks; the break
        // stops after one match, so each type is added once. For HomePage this yields
        // CheifEngineer, Publicist and FWC1 to FWC4.
        List<MerchPopupType> subDict = new List<MerchPopupType>();
        foreach (var kvp in dictChecks)
        {
            foreach (string s in kvp.Value.screensWhereDisplayed)
            {
                if (s.Equals(key))
                {
                    subDict.Add(kvp.Key);
                    break;
                }
            }
        }

        var managersPopupViewed = MerchandisingPopupTriggers.Instance.ManagersPopupsViewed();
        var fwcpopupViewed = MerchandisingPopupTriggers.Instance.FwcPopupsViewed();

        // Copies the manager candidates into their own list, and the loop below removes them so
        // subDict holds only FWC types.
        List<MerchPopupType> managerSubset = subDict.FindAll(o => ManagersList.Contains(o));

        foreach (MerchPopupType managerType in ManagersList)
        {
            if (subDict.Contains(managerType))
            {
                subDict.Remove(managerType);
            }
        }

        MerchPopupType popup = MerchPopupType.NONE;

        // we want to show the manager's pop-ups first before any FWC pop-ups
        if (managerSubset.Count > 0)
        {
            // Takes the first manager whose check passes, in subDict order.
            popup = CheckList(managerSubset);
        }

        if (popup == MerchPopupType.NONE && subDict.Count > 0)
        {
            // FWC1 to FWC4 are only checked when the player came from the post race screen;
            // otherwise only FWC5 below can be chosen.
            if (MerchandisingPopupTriggers.Instance.hasTransitionedFromPostRace)
            {
                popup = CheckList(subDict);
            }

            if (popup == MerchPopupType.NONE)
            {
                // FWC5 is listed only for OpenBuyBikes, so for any other key this yields NONE. Its
                // check runs only when FWC5 is a candidate, which matters because the check
                // records itself as the most recent FWC popup.
                popup = subDict.Contains(MerchPopupType.FWC5) && CheckConditions(MerchPopupType.FWC5) ? MerchPopupType.FWC5 : MerchPopupType.NONE;
            }

            if (popup != MerchPopupType.NONE)
            {
                // Restarts the race count and the timestamp that CheckFWC2, CheckFWC3 and
                // CheckFWC4 compare against four races and three days.
                MerchandisingPopupTriggers.Instance.ResetRacesSinceLastFWCPopup();
                MerchandisingPopupTriggers.Instance.UpdateFWCPopupsTimestamp();
            }
        }

        if (MerchandisingPopupTriggers.Instance.hasTransitionedFromPostRace)
        {
            // Cleared after every lookup whether or not a popup was chosen, so FWC1 to FWC4 get
            // one chance per post race transition.
            MerchandisingPopupTriggers.Instance.hasTransitionedFromPostRace = false;
        }

        return popup;
    }

    /// <summary>
    /// Returns the first type in list order whose check passes, or NONE. Checks after a passing one
    /// are not run, so their side effects on trigger state do not happen.
    /// </summary>
    private MerchPopupType CheckList(List<MerchPopupType> list)
    {
        foreach (var popup in list)
        {
            if (list.Contains(popup))
            {
                if (CheckConditions(popup))
                {
                    return popup;
                }
            }
        }
        return MerchPopupType.NONE;
    }

    private bool CheckConditions(MerchPopupType type)
    {
        // The type must be a key of dictChecks; NONE is not, and the indexer throws
        // KeyNotFoundException for it.
        conditionCheck = dictChecks[type].conditionCheck;
        return conditionCheck();
    }

    /// <summary>
    /// NONE is the result that means no popup is shown; it has no dictChecks entry.
    /// </summary>
    public enum MerchPopupType
    {
        Personaltrainer,
        CheifEngineer,
        GeneralManager,
        Publicist,
        FWC1,
        FWC2,
        FWC3,
        FWC4,
        FWC5,
        NONE
    }

    [Serializable]
    public class MerchPopupDisplayOptions
    {
        public ConditionCheck conditionCheck;

        public string[] screensWhereDisplayed;

        public MerchPopupDisplayOptions(ConditionCheck _conditionCheck, string[] _screensWhereDisplayed)
        {
            conditionCheck = _conditionCheck;
            screensWhereDisplayed = _screensWhereDisplayed;
        }
    }
    #endregion

    #region Display

    private void SetContent(MerchPopupType type)
    {
        // Find returns null when details has no entry for the type. SetButtonContent then leaves
        // the buttons unchanged, but the layout helpers still read the entry.
        MerchPopupContent content = details.Find((o) => o.type == type);

        SetButtonContent(content);
        SetPopupContent(content, type);
    }

    /// <summary>
    /// An empty rightbtn selects the layout with the single button C; otherwise buttons A and B
    /// show and C is hidden. An empty leftbtn keeps button A's previous label.
    /// </summary>
    private void SetButtonContent(MerchPopupContent content)
    {
        if (content != null)
        {
            if (content.leftbtn != string.Empty)
            {
                buttonALabel.text = content.leftbtn;
            }
            if (content.rightbtn != string.Empty)
            {
                buttonA.SetActive(true);
                buttonB.SetActive(true);
                buttonC.SetActive(false);
                buttonBLabel.text = content.rightbtn;
            }
            else
            {
                buttonA.SetActive(false);
                buttonB.SetActive(false);
                buttonC.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Fills the layout for the type and assigns buttonAction. Manager types use layout B with a
    /// large or small left image and the matching title label, FWC1 to FWC4 use layout A with a
    /// bike and rider, and FWC5 uses layout C.
    /// </summary>
    private void SetPopupContent(MerchPopupContent content, MerchPopupType type)
    {
        switch (type)
        {
            case MerchPopupType.GeneralManager:
                SetContentForContentB(content);
                leftImageLarge.gameObject.SetActive(true);
                leftImageSmall.gameObject.SetActive(false);
                leftImageLarge.spriteName = "team-manager";
                popupLabelLeft.text = ("Team Manager");
                popupLabel.enabled = false;
                popupLabelLeft.enabled = true;
                break;
            case MerchPopupType.Personaltrainer:
                SetContentForContentB(content);
                leftImageLarge.gameObject.SetActive(true);
                leftImageSmall.gameObject.SetActive(false);
                leftImageLarge.spriteName = "personal-trainer";
                popupLabelLeft.text = ("Personal Trainer");
                popupLabel.enabled = false;
                popupLabelLeft.enabled = true;
                break;
            case MerchPopupType.CheifEngineer:
                SetContentForContentB(content);
                buttonAction = OpenTournSelectFromHome;
                leftImageLarge.gameObject.SetActive(false);
                leftImageSmall.gameObject.SetActive(true);
                leftImageSmall.spriteName = "cechinello-team-mngr";
                popupLabel.text = ("Chief Engineer");
                popupLabel.enabled = true;
                popupLabelLeft.enabled = false;
                break;
            case MerchPopupType.Publicist:
                SetContentForContentB(content);
                buttonAction = OpenTournSelectFromHome;
                leftImageLarge.gameObject.SetActive(true);
                leftImageSmall.gameObject.SetActive(false);
                leftImageLarge.spriteName = "publicist";
                popupLabelLeft.text = ("Publicist");
                popupLabel.enabled = false;
                popupLabelLeft.enabled = true;
                break;
            case MerchPopupType.FWC1:
                SetContentForContentA(content);
                // LoadBikeAndRider shows the bike and rider and returns the shortfall that is
                // written into the text.
                SetPriceDiff(LoadBikeAndRider());
                buttonAction = OpenDiamondShop;
                break;
            case MerchPopupType.FWC2:
                SetContentForContentA(content);
                SetPriceDiff(LoadBikeAndRider());
                buttonAction = OpenDiamondShop;
                // Runs after LoadBikeAndRider, which shows the rider texture and hides prizes, so
                // this order lets FWC2 show prizes in the rider's place.
                prizes.SetActive(true);
                riderTexture.gameObject.SetActive(false);
                riderLabel.text = "FWC Prizes";
                break;
            case MerchPopupType.FWC3:
                SetContentForContentA(content);
                SetPriceDiff(LoadBikeAndRider());
                buttonAction = OpenDiamondShop;
                break;
            case MerchPopupType.FWC4:
                SetContentForContentA(content);
                SetPriceDiff(LoadBikeAndRider());
                buttonAction = OpenDiamondShop;
                break;
            case MerchPopupType.FWC5:
                SetContentForContentC(content);
                buttonAction = OpenProRidersFromBikesShop;
                break;
            default:
                Debug.LogError("Merchandising Pop-up Missing Content");
                break;
        }
    }

    /// <summary>
    /// Takes the popup out, plays the neutral sound and then runs the stored callback.
    /// </summary>
    public void Close()
    {
        Menu.Instance.TransitionKeys("MerchPopUp", TransitionState.Out);
        transitionButton.PlaySoundNeutral();
        if (storecallback != null) storecallback();
    }

    public void OpenProRidersFromBikesShop()
    {
        // Turns teamRiderToggle on before the rider shop regenerates its bike list and enables its
        // arrows.
        teamRiderToggle.Set(true);
        riderShopController.GenerateBikesList(3);
        riderShopController.EnableArrows();
    }

    /// <summary>
    /// Moves from the home page to tournament selection in this order: it opens the selection,
    /// marks the session as a tournament, and swaps the home transitions for the tournament select
    /// back transition.
    /// </summary>
    public void OpenTournSelectFromHome()
    {
        transitionButton.OpenTournamentSelect();
        Menu.Instance.TransitionKeys("HomePage", TransitionState.Out);
        transitionButton.SetIsTournament();
        Menu.Instance.TransitionKeys("HomeToWelcomeBack", TransitionState.Out);
        Menu.Instance.TransitionKeys("TourSelectToHomeBack", TransitionState.In);
    }


    public void OpenDiamondShop()
    {
        transitionButton.OpenDiamondShop();
    }

    /// <summary>
    /// Sets the rider and bike textures and the rider name for layout A, and returns the bike's
    /// diamond price minus the player's diamonds. It prefers the cheapest liked Pro Team bike and
    /// falls back to a fixed rider list when none is liked.
    /// </summary>
    private int LoadBikeAndRider()
    {
        prizes.SetActive(false);
        riderTexture.gameObject.SetActive(true);

        List<BikeInfoTable> bikesList = new List<BikeInfoTable>();

        List<BikeInfoTable> tempList = BikeTables.itemList;
        foreach (BikeInfoTable bit in BikeTables.itemList)
        {
            // A bike counts as liked when SecurePrefs stores 1 under its image_url plus the _like
            // suffix; the default of 0 covers bikes never rated.
            if (SecurePrefs.GetInt(bit.image_url + "_like", 0) == 1 && bit.category == "Pro Team")
            {
                bikesList.Add(bit);
            }
        }

        BikeInfoTable bike;

        if (bikesList.Count > 0)
        {
            bike = bikesList[0];
            // Keeps the bike with the fewest Diamonds; on a tie, the earliest one in BikeTables
            // order stays.
            foreach (BikeInfoTable tempBikeInfo in bikesList)
            {
                if (tempBikeInfo.Diamonds < bike.Diamonds)
                {
                    bike = tempBikeInfo;
                }
            }
        }
        else
        {
            List<string> randomRiders = new List<string>() { "Bradl", "Bautista", "Miller", "Rabat", "Laverty", "Hernandez", "Baz", "Barberá" };
            // Random.Range with int arguments excludes the upper bound, so index is 6 or 7 and
            // only the last two names can be picked.
            var index = UnityEngine.Random.Range(6, randomRiders.Count);

            // Relies on BikeTables holding a bike with that last name, because the lines below
            // read its fields.
            bike = BikeTables.itemList.Find(o => o.last_name == randomRiders[index]);
        }

        int price = bike.Diamonds - Player.Instance.PlayerDiamond;

        bikeTexture.mainTexture = Images.Instance.GetTexture("Bikes", bike.image_url);
        riderTexture.mainTexture = Images.Instance.GetTexture("Riders", bike.rider_image_url);
        riderLabel.text = bike.first_name + " " + bike.last_name;

        return price;
    }

    private void SetContentA()
    {
        contentA.SetActive(true);
        contentB.SetActive(false);
        contentC.SetActive(false);
    }
    private void SetContentB()
    {
        contentA.SetActive(false);
        contentB.SetActive(true);
        contentC.SetActive(false);
    }
    private void SetContentC()
    {
        contentA.SetActive(false);
        contentB.SetActive(false);
        contentC.SetActive(true);
    }

    private void SetContentForContentB(MerchPopupContent content)
    {
        SetContentB();
        descriptionLabelB.text = content.description;
        commentLabelB.text = content.comment;
    }

    private void SetContentForContentA(MerchPopupContent content)
    {
        SetContentA();
        descriptionLabelA.text = content.description;
        commentLabelA.text = content.comment;
    }
    private void SetContentForContentC(MerchPopupContent content)
    {
        SetContentC();
        descriptionLabelC.text = content.description;
    }
    #endregion

    #region Checking

    /// <summary>
    /// Passes at most once while hasSeenPublicist stays set. It needs tournaments,
    /// HasMoreThanThreeRaces true and no tournament race yet, and it sets the flag itself when it
    /// passes.
    /// </summary>
    private static bool CheckPublicist()
    {
        // if we don't have any tournaments available
        if (Tournament.Instance.tournaments.Count == 0)
        {
            return false;
        }

        var hasPassedThreeRacesWatched = MerchandisingPopupTriggers.Instance.HasMoreThanThreeRaces() && !MerchandisingPopupTriggers.Instance.HasRacedInTourny() && !MerchandisingPopupTriggers.Instance.hasSeenPublicist;

        if(hasPassedThreeRacesWatched)
        {
            MerchandisingPopupTriggers.Instance.hasSeenPublicist = true;
        }

        return hasPassedThreeRacesWatched;
    }

    /// <summary>
    /// Passes while HasBeenToTournyScreen reports false.
    /// </summary>
    private static bool CheckGeneralManager()
    {
        var hasBoughtDiamonds = !MerchandisingPopupTriggers.Instance.HasBeenToTournyScreen();
        return hasBoughtDiamonds;
    }

    /// <summary>
    /// Needs five races without boosters, or, once a booster purchase timestamp exists, three days
    /// since that purchase. For example, a purchase four days ago passes even with zero races.
    /// </summary>
    private static bool CheckPersonalTrainer()
    {
        // if the timestamp is null then we have never successfully purchased a booster
        if (string.IsNullOrEmpty(MerchandisingPopupTriggers.Instance.BoosterPurchaseTimestamp()))
        {
            return MerchandisingPopupTriggers.Instance.RacesWithoutBoosters() >= 5;
        }

        // DateTime.Parse reads the stored text with the current culture and throws FormatException
        // if it cannot parse it.
        var lastBoosterPurchasedTimeSpan = DateTime.Now - DateTime.Parse(MerchandisingPopupTriggers.Instance.BoosterPurchaseTimestamp());
        return MerchandisingPopupTriggers.Instance.RacesWithoutBoosters() >= 5 || lastBoosterPurchasedTimeSpan.TotalDays >= 3;
    }

    /// <summary>
    /// Applies the CheckPersonalTrainer rule to tournament races, and only when tournaments exist:
    /// five races since the last tournament race, or three days since its timestamp.
    /// </summary>
    private static bool CheckChiefEngineer()
    {
        // if we don't have any tournaments available
        if (Tournament.Instance.tournaments.Count == 0)
        {
            return false;
        }

        if (string.IsNullOrEmpty(MerchandisingPopupTriggers.Instance.TournyRaceTimestamp()))
        {
            return MerchandisingPopupTriggers.Instance.RacesSinceLastTourny() >= 5;
        }

        var racesSinceTourny = MerchandisingPopupTriggers.Instance.RacesSinceLastTourny();
        var timeSinceTournyRace = DateTime.Now - DateTime.Parse(MerchandisingPopupTriggers.Instance.TournyRaceTimestamp());

        return racesSinceTourny >= 5 || timeSinceTournyRace.TotalDays >= 3;
    }

    private static bool CheckFWC1()
    {
        // Bit 0 of the FWC viewed mask stands for FWC1. The check passes while that bit is clear
        // and no owned bike is in the Pro Team category.
        var check = (MerchandisingPopupTriggers.Instance.FwcPopupsViewed() & (1 << 0)) == 0 && Bikes.Instance.ownedBikes.Find(o => o.Category == "Pro Team") == null;
        return check;
    }

    private static bool CheckFWC2()
    {
        // Uses bit 1 for FWC2 and also needs four races since the last FWC popup. With a mask of 1
        // and four races, CheckFWC1 fails and this check passes.
        var check = (MerchandisingPopupTriggers.Instance.FwcPopupsViewed() & (1 << 1)) == 0 &&
            Bikes.Instance.ownedBikes.Find(o => o.Category == "Pro Team") == null &&
            MerchandisingPopupTriggers.Instance.RacesSinceLastFWCPopup() >= 4;

        return check;
    }

    /// <summary>
    /// Never passes on two calls in a row. It records FWC3 as most recent before the outcome is
    /// known, so even a failing call blocks the next one until another FWC check records itself.
    /// </summary>
    private static bool CheckFWC3()
    {
        if (MerchandisingPopupTriggers.Instance.MostRecentFWCPopup() == MerchPopupType.FWC3.ToString())
        {
            return false;
        }
        MerchandisingPopupTriggers.Instance.UpdateMostRecentFWCPopup(MerchPopupType.FWC3);

        // With no stored timestamp, one is written now, so the first evaluation measures close to
        // zero days and can only pass on the race count.
        if (string.IsNullOrEmpty(MerchandisingPopupTriggers.Instance.FwcPopupsTimestamp()))
        {
            MerchandisingPopupTriggers.Instance.UpdateFWCPopupsTimestamp();
        }

        var timeOfLastFWCPopup = DateTime.Now - DateTime.Parse(MerchandisingPopupTriggers.Instance.FwcPopupsTimestamp());

        return ((Bikes.Instance.ownedBikes.Find(o => o.Category == "Pro Team") == null && MerchandisingPopupTriggers.Instance.RacesSinceLastFWCPopup() >= 4) ||
            (Bikes.Instance.ownedBikes.Find(o => o.Category == "Pro Team") == null && timeOfLastFWCPopup.TotalDays >= 3));
    }

    /// <summary>
    /// Applies the CheckFWC3 rule to FWC4, recording FWC4 as most recent before the outcome is
    /// known.
    /// </summary>
    private static bool CheckFWC4()
    {
        if (MerchandisingPopupTriggers.Instance.MostRecentFWCPopup() == MerchPopupType.FWC4.ToString())
        {
            return false;
        }
        MerchandisingPopupTriggers.Instance.UpdateMostRecentFWCPopup(MerchPopupType.FWC4);

        if (string.IsNullOrEmpty(MerchandisingPopupTriggers.Instance.FwcPopupsTimestamp()))
        {
            MerchandisingPopupTriggers.Instance.UpdateFWCPopupsTimestamp();
        }

        var timeOfLastFWCPopup = DateTime.Now - DateTime.Parse(MerchandisingPopupTriggers.Instance.FwcPopupsTimestamp());

        return ((Bikes.Instance.ownedBikes.Find(o => o.Category == "Pro Team") == null && MerchandisingPopupTriggers.Instance.RacesSinceLastFWCPopup() >= 4) ||
            (Bikes.Instance.ownedBikes.Find(o => o.Category == "Pro Team") == null && timeOfLastFWCPopup.TotalDays >= 3));
    }

    /// <summary>
    /// Passes whenever no Pro Team bike is owned and FWC5 was not the last FWC check recorded. The
    /// time clause also requires no Pro Team bike, so the elapsed time never changes the result.
    /// </summary>
    private static bool CheckFWC5()
    {
        if (MerchandisingPopupTriggers.Instance.MostRecentFWCPopup() == MerchPopupType.FWC5.ToString())
        {
            return false;
        }
        MerchandisingPopupTriggers.Instance.UpdateMostRecentFWCPopup(MerchPopupType.FWC5);

        if (string.IsNullOrEmpty(MerchandisingPopupTriggers.Instance.FwcPopupsTimestamp()))
        {
            MerchandisingPopupTriggers.Instance.UpdateFWCPopupsTimestamp();
        }

        var timeOfLastFWCPopup = DateTime.Now - DateTime.Parse(MerchandisingPopupTriggers.Instance.FwcPopupsTimestamp());

        return ((Bikes.Instance.ownedBikes.Find(o => o.Category == "Pro Team") == null) ||
            (Bikes.Instance.ownedBikes.Find(o => o.Category == "Pro Team") == null && timeOfLastFWCPopup.TotalDays >= 3));
    }
    #endregion


    /// <summary>
    /// One entry of details holding the text for the popup of the given type, with leftbtn and
    /// rightbtn as its button labels.
    /// </summary>
    [Serializable]
    public class MerchPopupContent
    {
        public MerchPopupType type;
        public string description;
        public string comment;
        public string leftbtn;
        public string rightbtn;
    }
}

/*
 * Runs the garage screen: owned bikes sit in a scrolling carousel, and whichever bike ends up
 * centered becomes the player's equipped bike. Centering comes either from scroll events that
 * GenerateBikesList hooks to GridCenterCheck, or from the arrow handlers. After each change
 * UpdateDisplayedStats redraws seven stat bars, lock icons, buy buttons and next-level costs from
 * the Store. A purchase runs in two steps: OpenBuyStat or DirectBuy first fills selectedStatId,
 * selectedStatCurrency and selectedStatValue, and UpdateStat then sends exactly those fields to
 * the server and writes the returned level back onto centeredBikeTemp. EquipCenteredBike either
 * opens the compulsive purchase screens or, in tournaments that allow "none", starts the race
 * directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

/// <summary>
/// Class used to initialize the garage misc stats
/// </summary>
public class GarageStats : OwnedBikesDisplay, IMenuTransition
{
    #region Garage Variables
    /// <summary>
    /// Receives the centered bike through InitializeBikeDetails every time the centered bike
    /// changes, whether by drag, centering or arrow press.
    /// </summary>
    [SerializeField] protected BikeDetails bikeDetails;
    /// <summary>
    /// Four lock icons. Indices 0 to 3 stand for GeneralManager, HeadMechanic, PersonalTrainer and
    /// Publicist. UpdateDisplayedStats shows an icon when that level is 0.
    /// </summary>
    [SerializeField] private GameObject[] locks;
    /// <summary>
    /// Seven cost icons. Indices 0 to 6 follow the fixed order speed, acceleration, handling,
    /// general manager, head mechanic, personal trainer, publicist, which every stat array and
    /// switch in this class also uses.
    /// </summary>
    [SerializeField] private UISprite[] currencyIcon;
    [SerializeField] private UILabel[] currency;
    /// <summary>
    /// Buy buttons in the same 0 to 6 order. Each one is enabled or disabled from the negated
    /// result of its bar's SetLevel call.
    /// </summary>
    [SerializeField] private UIButton[] buyButtons;
    /// <summary>
    /// The "top speed" bar is fed from the bike's Braking and MaxBraking values, and the store key
    /// that goes with it is "speed".
    /// </summary>
    [SerializeField] protected StatBarTweener topspeed;
    [SerializeField] protected StatBarTweener acceleration;
    [SerializeField] protected StatBarTweener handling;
    [SerializeField] protected StatBarTweener teamManager;
    [SerializeField] protected StatBarTweener chiefEngineer;
    [SerializeField] protected StatBarTweener personalTrainer;
    [SerializeField] protected StatBarTweener publicityManager;
    [SerializeField] protected GameObject infoPopup;
    [SerializeField] protected GameObject PointerCollectSponsor;
    [SerializeField] protected UILabel FTUELabel;
    [SerializeField] protected UILabel FTUELabel1;
    [SerializeField] protected UILabel FTUELabel2;

    /// <summary>
    /// Per-level highlight segments, indexed by level minus one. DisablePulseIcon walks indices 0
    /// to 9 of every array here, so each array needs at least ten entries.
    /// </summary>
    [SerializeField] protected GameObject[] topspeedPulse;
    [SerializeField] protected GameObject[] accelerationPulse;
    [SerializeField] protected GameObject[] handlingPulse;
    [SerializeField] protected GameObject[] teamMangerPulse;
    [SerializeField] protected GameObject[] chiefEngineerPulse;
    [SerializeField] protected GameObject[] personalTrainerPulse;
    [SerializeField] protected GameObject[] publicityManagerPulse;
    [SerializeField] protected GameObject CollectSponsorButton;
    public  GameObject LeftArrow;
    public  GameObject RightArrow;
    /// <summary>
    /// Set by RightScroll and LeftScroll so further arrow presses are ignored. GridCenterCheck
    /// clears it as soon as it sees a centered object, even when that object is the same bike as
    /// before.
    /// </summary>
    [SerializeField] private bool isLocked = false;

    //= Individual Stat Variables
    [SerializeField] private UIButton compulsiveScreenBtn;
    /// <summary>
    /// Made visible only in tournaments whose isCompulsivesAllowed contains "none".
    /// </summary>
    [SerializeField] private UIButton raceBtn;
    /// <summary>
    /// Store key of the stat chosen most recently ("speed", "acceleration", "handling",
    /// "general_manager", "head_mechanic", "personal_trainer" or "publicist"). It keeps its value
    /// between selections, so UpdateStat must run only after OpenBuyStat or DirectBuy has filled
    /// it.
    /// </summary>
    [SerializeField] private string selectedStatId = string.Empty;
    /// <summary>
    /// Currency name and cost copied from the Store's StatCode for the selected stat. UpdateStat
    /// passes both to canBuy and to PurchaseUpgrade.
    /// </summary>
    [SerializeField] private string selectedStatCurrency = string.Empty;
    [SerializeField] private int selectedStatValue = 0;
    /// <summary>
    /// Unlock panel for staff stats that are still at level 0. It receives index 3 for general
    /// manager, 0 for head mechanic, 1 for personal trainer and 2 for publicist.
    /// </summary>
    [SerializeField] private GarageUnlockStat garageUnlock;
    /// <summary>
    /// Switched on while ProceedRace is in flight. It is switched off again only on the error
    /// callback.
    /// </summary>
    [SerializeField] protected GameObject ColliderObj;

    #endregion

    /// <summary>
    /// Hooked to scrollview.onMomentumMove and centeredChild.onFinished. It reads the centered
    /// carousel object's name as an integer, uses it as an index into bikeItems, and equips that
    /// bike.
    /// </summary>
    protected override void GridCenterCheck()
    {
        if (centeredChild.centeredObject == null)
            return;
        else
        {
            // Every exception in this block is caught and discarded. A name that is not a number,
            // or an index outside bikeItems, therefore leaves the screen as it was, with no log
            // entry.
            try
            {
                int tempId = -1;
                // Clearing the scroll lock here lets the arrows work again as soon as a centering
                // callback arrives. That includes the callback that follows the arrows' own
                // CenterOn call.
                isLocked = false;
                tempId = int.Parse(centeredChild.centeredObject.name);
                // Returning when the same bike is still centered stops repeated momentum callbacks
                // from re-equipping the bike and replaying the tweens. Because GenerateBikesList
                // sets centeredId to -1, the first parsed id always counts as new.
                if (centeredId != tempId)
                    centeredId = tempId;
                else
                    return;

                // The default is the color tween on and the alpha tween off. "Pro Team", "Team" or
                // a non-empty sponsorship swaps to the alpha tween. Example: a "Team" bike with
                // Sponsorship "0" ends on alpha because of its category, even though its
                // sponsorship is cleared below.
                CollectSponsorButton.GetComponent<TweenColor>().enabled = true;
                CollectSponsorButton.GetComponent<TweenAlpha>().enabled = false;
                centeredBikeTemp = bikeItems[centeredId].bikeTemp;
                if (centeredBikeTemp.Category == "Pro Team")
                    CollectSponsorButton.GetComponent<TweenColor>().enabled = false;
                if (centeredBikeTemp.Category == "Pro Team")
                    CollectSponsorButton.GetComponent<TweenAlpha>().enabled = true;

                if (centeredBikeTemp.Category == "Team")
                    CollectSponsorButton.GetComponent<TweenColor>().enabled = false;
                if (centeredBikeTemp.Category == "Team")
                    CollectSponsorButton.GetComponent<TweenAlpha>().enabled = true;

                // A sponsorship of "0" is rewritten to an empty string on the bike template
                // itself, so the emptiness checks below treat it as no sponsorship.
                if (centeredBikeTemp.Sponsorship == "0")
                    centeredBikeTemp.Sponsorship = "";

                if (!string.IsNullOrEmpty(centeredBikeTemp.Sponsorship))
                    CollectSponsorButton.GetComponent<TweenColor>().enabled = false;
                if (!string.IsNullOrEmpty(centeredBikeTemp.Sponsorship))
                    CollectSponsorButton.GetComponent<TweenAlpha>().enabled = true;

                DisablePulseIcon();
                // Example with three bikes: at id 0 only the right arrow shows, at id 1 both show,
                // and at id 2 only the left arrow shows.
                LeftArrow.SetActive(centeredId != 0);
                RightArrow.SetActive(centeredId != (bikeItems.Count - 1));

                // When the player owns a single bike, both arrows are hidden whatever the index
                // checks above decided.
                if (Singleton<Bikes>.Instance.ownedBikesTotal == 1)
                {
                    RightArrow.SetActive(false);
                    LeftArrow.SetActive(false);
                }

                // The old bike's flag is cleared before the new bike's flag is set. If the
                // centered bike is already the equipped object, this order still leaves its flag
                // true, while the reverse order would leave it false.
                Singleton<Bikes>.Instance.equippedBike.IsEquippedByPlayer = false;
                centeredBikeTemp.IsEquippedByPlayer = true;
                Singleton<Bikes>.Instance.equippedBike = centeredBikeTemp;
                Singleton<Bikes>.Instance.EquippedBikeId = centeredBikeTemp.UserBikeId;
                bikeDetails.InitializeBikeDetails(centeredBikeTemp);
                UpdateDisplayedStats();
            }
            catch (System.Exception)
            {
            }
        }
    }
    /// <summary>
    /// Arrow handler. It moves centeredId up by one, centers the carousel on that bike, equips it
    /// and refreshes the stats. isLocked ignores further presses until GridCenterCheck reports
    /// back.
    /// </summary>
    public void RightScroll()
    {
        if (isLocked)
            return;
        isLocked = true;
        // Shows both arrows and clears the pulses. The lines below then hide whichever arrow no
        // longer applies.
        EnableArrow();
        // temp starts as the current bike's transform and is replaced only while the new index is
        // still inside bikeItems.
        Transform temp = bikeItems[centeredId].transform;
        centeredId++;

        if (centeredId < bikeItems.Count)
            temp = bikeItems[centeredId].transform;

        RightArrow.SetActive(centeredId != (bikeItems.Count - 1));
        LeftArrow.SetActive(centeredId != 0);

        // Centering triggers centeredChild.onFinished, which calls GridCenterCheck. centeredId
        // already equals the new index at that point, so GridCenterCheck only clears isLocked and
        // returns before equipping a second time.
        centeredChild.CenterOn(temp);
        centeredBikeTemp = bikeItems[centeredId].bikeTemp;
        bikeDetails.InitializeBikeDetails(bikeItems[centeredId].bikeTemp);
        // Same equip sequence as in GridCenterCheck: clear the old flag, set the new one, then
        // store the bike and its UserBikeId on the Bikes singleton.
        Singleton<Bikes>.Instance.equippedBike.IsEquippedByPlayer = false;
        centeredBikeTemp.IsEquippedByPlayer = true;
        Singleton<Bikes>.Instance.equippedBike = centeredBikeTemp;
        Singleton<Bikes>.Instance.EquippedBikeId = centeredBikeTemp.UserBikeId;
        UpdateDisplayedStats();
    }

    /// <summary>
    /// Mirror of RightScroll: it moves centeredId down by one under the same isLocked guard and
    /// runs the same equip and refresh sequence.
    /// </summary>
    public void LeftScroll()
    {
        if (isLocked)
            return;
        isLocked = true;
        EnableArrow();
        Transform temp = bikeItems[centeredId].transform;
        centeredId--;

        // temp falls back to the current bike's transform when the new index drops below zero.
        if (centeredId > -1)
            temp = bikeItems[centeredId].transform;

        RightArrow.SetActive(centeredId != (bikeItems.Count - 1));
        LeftArrow.SetActive(centeredId != 0);

        centeredChild.CenterOn(temp);
        centeredBikeTemp = bikeItems[centeredId].bikeTemp;
        bikeDetails.InitializeBikeDetails(bikeItems[centeredId].bikeTemp);
        Singleton<Bikes>.Instance.equippedBike.IsEquippedByPlayer = false;
        centeredBikeTemp.IsEquippedByPlayer = true;
        Singleton<Bikes>.Instance.equippedBike = centeredBikeTemp;
        Singleton<Bikes>.Instance.EquippedBikeId = centeredBikeTemp.UserBikeId;
        UpdateDisplayedStats();
    }

    /// <summary>
    /// Shows both arrows and stops all pulses. The scroll handlers call it before recomputing which
    /// arrow to hide.
    /// </summary>
    public void EnableArrow()
    {
        RightArrow.SetActive(true);
        LeftArrow.SetActive(true);
        DisablePulseIcon();
    }

    /// <summary>
    /// Automatically updates misc stats based on the current selected bike's
    /// <see cref="BikeDetails"/> Template 
    /// </summary>
    private void UpdateDisplayedStats()
    {
        // All seven stats are refreshed inside one try block. An exception is logged and stops the
        // refresh partway, so labels and bars after the failing step keep showing the previous
        // bike's values.
        try
        {
            //= Disable Lock Icons
            for (int i = 0; i < locks.Length; i++)
                locks[i].gameObject.SetActive(false);

            //= Lock GeneralManager if it is 0
            if (centeredBikeTemp.GeneralManager == 0)
                locks[0].SetActive(true);
            //= Lock HeadMechanic if it is 0
            if (centeredBikeTemp.HeadMechanic == 0)
                locks[1].SetActive(true);
            //= Lock PersonalTrainer if it is 0
            if (centeredBikeTemp.PersonalTrainer == 0)
                locks[2].SetActive(true);
            //= Lock Publicist if it is 0
            if (centeredBikeTemp.Publicist == 0)
                locks[3].SetActive(true);

            // Each stat follows the same pattern. At its maximum the icon is cleared and a max
            // label is shown. Otherwise the Store supplies the cost of the next step for the
            // current level. A null StatCode leaves that label exactly as it was.
            StatCode tempStat;
            // The "speed" key is paired with the Braking level. Only this stat translates its max
            // label; the other six write a literal "MAX".
            tempStat = Singleton<Store>.Instance.RetrieveStatCode("speed", centeredBikeTemp.Braking) as StatCode;
            if (centeredBikeTemp.Braking == centeredBikeTemp.MaxBraking)
            {
                currencyIcon[0].spriteName = string.Empty;
                currency[0].text = Singleton<Game>.Instance.TranslateString("garage_max_currency_label");
            }
            else if (tempStat != null)
            {
                // The icon sprite is "icon_" plus the lowercased currency name. The amount uses
                // the "n0" format, which adds group separators and no decimals; for example 12500
                // becomes "12,500" under a culture that groups with commas.
                currencyIcon[0].spriteName = "icon_" + (tempStat.currency).ToLower();
                currency[0].text = (tempStat.amount).ToString("n0") + string.Empty;
            }

            tempStat = Singleton<Store>.Instance.RetrieveStatCode("acceleration", centeredBikeTemp.Acceleration) as StatCode;
            if (centeredBikeTemp.Acceleration == centeredBikeTemp.MaxAcceleration)
            {
                currencyIcon[1].spriteName = string.Empty;
                currency[1].text = "MAX";
            }
            else if (tempStat != null)
            {
                currencyIcon[1].spriteName = "icon_" + (tempStat.currency).ToLower();
                currency[1].text = (tempStat.amount).ToString("n0") + string.Empty;
            }

            tempStat = Singleton<Store>.Instance.RetrieveStatCode("handling", centeredBikeTemp.Handling) as StatCode;
            if (centeredBikeTemp.Handling == centeredBikeTemp.MaxHandling)
            {
                currencyIcon[2].spriteName = string.Empty;
                currency[2].text = "MAX";
            }
            else if (tempStat != null)
            {
                currencyIcon[2].spriteName = "icon_" + (tempStat.currency).ToLower();
                currency[2].text = (tempStat.amount).ToString("n0") + string.Empty;
            }
                
            tempStat = Singleton<Store>.Instance.RetrieveStatCode("general_manager", centeredBikeTemp.GeneralManager) as StatCode;
            if (centeredBikeTemp.GeneralManager == centeredBikeTemp.MaxGeneralManager)
            {
                currencyIcon[3].spriteName = string.Empty;
                currency[3].text = "MAX";
            }
            else if (tempStat != null)
            {
                // For staff stats an amount of 0 means the next step is sold as an in-app
                // purchase. The icon is cleared and the label shows "$" plus an IAP item's price:
                // item 17 for general manager, 14 for head mechanic, 15 for personal trainer and
                // 16 for publicist.
                currencyIcon[3].spriteName = (tempStat.amount != 0) ? "icon_" + (tempStat.currency).ToLower() : string.Empty;
                currency[3].text = (tempStat.amount != 0) ? (tempStat.amount).ToString("n0") + string.Empty : "$" + IAP.Manager.Items[17].Price;
            }

            tempStat = Singleton<Store>.Instance.RetrieveStatCode("head_mechanic", centeredBikeTemp.HeadMechanic) as StatCode;
            if (centeredBikeTemp.HeadMechanic == centeredBikeTemp.MaxHeadMechanic)
            {
                currencyIcon[4].spriteName = string.Empty;
                currency[4].text = "MAX";
            }
            else if (tempStat != null)
            {
                currencyIcon[4].spriteName = (tempStat.amount != 0) ? "icon_" + (tempStat.currency).ToLower() : string.Empty;
                currency[4].text = (tempStat.amount != 0) ? (tempStat.amount).ToString("n0") + string.Empty : "$" + IAP.Manager.Items[14].Price;
            }

            tempStat = Singleton<Store>.Instance.RetrieveStatCode("personal_trainer", centeredBikeTemp.PersonalTrainer) as StatCode;
            if (centeredBikeTemp.PersonalTrainer == centeredBikeTemp.MaxPersonalTrainer)
            {
                currencyIcon[5].spriteName = string.Empty;
                currency[5].text = "MAX";
            }
            else if (tempStat != null)
            {
                currencyIcon[5].spriteName = (tempStat.amount != 0) ? "icon_" + (tempStat.currency).ToLower() : string.Empty;
                currency[5].text = (tempStat.amount != 0) ? (tempStat.amount).ToString("n0") + string.Empty : "$" + IAP.Manager.Items[15].Price;
            }

            tempStat = Singleton<Store>.Instance.RetrieveStatCode("publicist", centeredBikeTemp.Publicist) as StatCode;
            if (centeredBikeTemp.Publicist == centeredBikeTemp.MaxPublicist)
            {
                currencyIcon[6].spriteName = string.Empty;
                currency[6].text = "MAX";
            }
            else if (tempStat != null)
            {
                currencyIcon[6].spriteName = (tempStat.amount != 0) ? "icon_" + (tempStat.currency).ToLower() : string.Empty;
                currency[6].text = (tempStat.amount != 0) ? (tempStat.amount).ToString("n0") + string.Empty : "$" + IAP.Manager.Items[16].Price;
            }

            // Each bar is first sized to the bike's maximum for that stat and only then set to the
            // current level. SetLevel therefore always draws into a bar whose length matches this
            // bike.
            topspeed.InitializeBlocks(centeredBikeTemp.MaxBraking);
            acceleration.InitializeBlocks(centeredBikeTemp.MaxAcceleration);
            handling.InitializeBlocks(centeredBikeTemp.MaxHandling);
            teamManager.InitializeBlocks(centeredBikeTemp.MaxGeneralManager);
            chiefEngineer.InitializeBlocks(centeredBikeTemp.MaxHeadMechanic);
            personalTrainer.InitializeBlocks(centeredBikeTemp.MaxPersonalTrainer);
            publicityManager.InitializeBlocks(centeredBikeTemp.MaxPublicist);

            // A true result from SetLevel disables the matching buy button. Button indices follow
            // the same 0 to 6 order as the cost labels.
            buyButtons[0].isEnabled = !topspeed.SetLevel(centeredBikeTemp.Braking, 0.1f);
            buyButtons[1].isEnabled = !acceleration.SetLevel(centeredBikeTemp.Acceleration, 0.1f);
            buyButtons[2].isEnabled = !handling.SetLevel(centeredBikeTemp.Handling, 0.1f);
            buyButtons[3].isEnabled = !teamManager.SetLevel(centeredBikeTemp.GeneralManager, 0.1f);
            buyButtons[4].isEnabled = !chiefEngineer.SetLevel(centeredBikeTemp.HeadMechanic, 0.1f);
            buyButtons[5].isEnabled = !personalTrainer.SetLevel(centeredBikeTemp.PersonalTrainer, 0.1f);
            buyButtons[6].isEnabled = !publicityManager.SetLevel(centeredBikeTemp.Publicist, 0.1f);
        }
        catch (System.Exception e)
        {
            Debug.LogError(e);
        }
    }

    /// <summary>
    /// Sends a purchase for whatever OpenBuyStat or DirectBuy last stored in the selectedStat
    /// fields. If canBuy rejects the currency and amount, it returns without showing a popup or
    /// giving any feedback.
    /// </summary>
    public void UpdateStat()
    {
        if (!Singleton<Game>.Instance.canBuy(selectedStatCurrency, selectedStatValue))
            return;

        // The processing popup stays up until the server callback below hides it.
        Singleton<Menu>.Instance.ShowProcessingPopup(true);

        // The callback receives the server's stat key and its new level. The final argument passed
        // is null.
        Singleton<Endpoints>.Instance.PurchaseUpgrade(selectedStatId, selectedStatCurrency, selectedStatValue, (stat_key, stat_value) => 
        {
            // The server key is mapped back to a property on the bike that is centered when the
            // callback runs, with "speed" writing Braking. A null or unknown key changes no stat,
            // but the popup is still closed and the view refreshed.
            if (stat_key != null)
                switch (stat_key)
                {
                    case ("speed"):
                        centeredBikeTemp.Braking = stat_value;
                        break;
                    case ("acceleration"):
                        centeredBikeTemp.Acceleration = stat_value;
                        break;
                    case ("handling"):
                        centeredBikeTemp.Handling = stat_value;
                        break;
                    case ("general_manager"):
                        centeredBikeTemp.GeneralManager = stat_value;
                        break;
                    case ("head_mechanic"):
                        centeredBikeTemp.HeadMechanic = stat_value;
                        break;
                    case ("personal_trainer"):
                        centeredBikeTemp.PersonalTrainer = stat_value;
                        break;
                    case ("publicist"):
                        centeredBikeTemp.Publicist = stat_value;
                        break;
                }

            Singleton<Menu>.Instance.ShowProcessingPopup(false);
            // After a reply, the buy panel closes, the purchase sound plays and all stats are
            // redrawn from the updated bike.
            Singleton<Menu>.Instance.TransitionKeys("GarageBuyStat", TransitionState.Out);
            Singleton<Audio>.Instance.PlayTrack("SFX/Purchase");
            UpdateDisplayedStats();
        }, null);
    }

    public override void TransitionIn(Action callback = null)
    {
        // The buy-bikes button is shown outside tournaments and hidden inside them.
        Singleton<Menu>.Instance.TransitionKeys("BuyBikesBtn", (Singleton<Game>.Instance.isTournament == false? TransitionState.In: TransitionState.Out));

        if (Singleton<Game>.Instance.isTournament)
        {
            // Inside a tournament the race button appears only when the selected tournament's
            // isCompulsivesAllowed contains "none". Outside tournaments it is always hidden, so
            // the compulsive button shows instead.
            raceBtn.gameObject.SetActive(Singleton<Tournament>.Instance.selectedTournament.isCompulsivesAllowed.Contains("none"));
        }
        else
        {
            raceBtn.gameObject.SetActive(false);
        }

        compulsiveScreenBtn.gameObject.SetActive(!raceBtn.gameObject.activeSelf);

        // The order is base transition, then the bike list is rebuilt from index 0, then the
        // first-time popup is chosen. The tournament check runs last and only in tournament mode.
        base.TransitionIn(callback);
        GenerateBikesList(0);
        ShowFTUEGaragePopUp();

        if(Singleton<Game>.Instance.isTournament)
            InitializeTournCheck();
    }

    /// <summary>
    /// Hides the pointer and popup first, then shows at most one first-time message. FTUELabel
    /// copies its text from the two template labels.
    /// </summary>
    public void ShowFTUEGaragePopUp()
    {
        PointerCollectSponsor.SetActive(false);
        infoPopup.SetActive(false);
        bool isPopupShown = false;
        // A stored value of 1 shows the second message once. Writing 2 makes sure later visits
        // skip it.
        if (SecurePrefs.HasKey("PopupChecker2") && (SecurePrefs.GetInt("PopupChecker2") == 1))
        {
            isPopupShown = true;
            infoPopup.SetActive(true);
            FTUELabel.text = FTUELabel2.text;
            SecurePrefs.SetInt("PopupChecker2", 2);
        }

        // The first-ad message and its pointer appear only when the message above was not shown,
        // no "FirsAdWatch" key exists, and the game's showFirstWatchAd flag is set.
        if (!isPopupShown && !SecurePrefs.HasKey("FirsAdWatch") && Singleton<Game>.Instance.showFirstWatchAd )
        {
            infoPopup.SetActive(true);
            FTUELabel.text = FTUELabel1.text;
            PointerCollectSponsor.SetActive(true);
        }

        // The flag is cleared whichever branch ran. The first-ad message is therefore offered only
        // on the first garage entry after the flag is raised.
        if (Singleton<Game>.Instance.showFirstWatchAd)
            Singleton<Game>.Instance.showFirstWatchAd = false;
    }

    /// <summary>
    /// Generate list of user bikes
    /// </summary>
    /// <param name="id"></param>
    public override void GenerateBikesList(int id)
    {
        // Setting centeredId to -1 makes the first GridCenterCheck treat any parsed id as a new
        // bike. Without it, a bike at the old index would never be equipped or shown.
        Singleton<Menu>.Instance.ShowProcessingPopup(true);
        centeredId = -1;
        selectedBikeId = id;
        grid.repositionNow = true;
        grid.Reposition();
        ClearStoreItems();
        // Both carousel events and centeredChild.onFinished route to GridCenterCheck, so dragging,
        // momentum and animated centering all equip the centered bike. Starting a drag also
        // requests the next page.
        scrollview.onMomentumMove += GridCenterCheck;
        scrollview.onDragStarted += GenerateNextPage;

        centeredChild.onFinished += GridCenterCheck;

        // All seven bars are zeroed while the new page of bikes loads, so the previous bike's
        // levels do not stay on screen.
        topspeed.SetLevel(0, 0.1f);
        acceleration.SetLevel(0, 0.1f);
        handling.SetLevel(0, 0.1f);
        teamManager.SetLevel(0, 0.1f);
        chiefEngineer.SetLevel(0, 0.1f);
        personalTrainer.SetLevel(0, 0.1f);
        publicityManager.SetLevel(0, 0.1f);
        
        // bikesTotal is reset to -1 before the first page is requested.
        bikesTotal = -1;
        GenerateNextPage();
    }

    /// <summary>
    /// Buys the next level of a stat straight away, without the buy panel. stattype 1 to 7 follows
    /// the fixed stat order; any other value does nothing. A staff stat at level 0 opens the unlock
    /// flow instead of buying.
    /// </summary>
    public void DirectBuy(int stattype)
    {
        StatCode temp = new StatCode();
        bool stepIsIncomplete = false;

        switch (stattype)
        {
            case 1: //Top Speed
                selectedStatId = "speed";

                //= Get Upgrade Cost
                selectedStatCurrency = temp.currency;
                // The currency read from the freshly created StatCode is replaced once the Store
                // lookup for the current level returns. UpdateStat then reads the looked-up
                // currency and amount.
                temp = Singleton<Store>.Instance.RetrieveStatCode(selectedStatId, centeredBikeTemp.Braking) as StatCode;
                selectedStatCurrency = temp.currency;
                selectedStatValue = temp.amount;

                UpdateStat();
                break;
            case 2: //Acceleration
                selectedStatId = "acceleration";

                //= Get Upgrade Cost
                selectedStatCurrency = temp.currency;
                temp = Singleton<Store>.Instance.RetrieveStatCode(selectedStatId, centeredBikeTemp.Acceleration) as StatCode;
                selectedStatCurrency = temp.currency;
                selectedStatValue = temp.amount;

                UpdateStat();
                break;
            case 3: //Handling
                selectedStatId = "handling";

                //= Get Upgrade Cost
                selectedStatCurrency = temp.currency;
                temp = Singleton<Store>.Instance.RetrieveStatCode(selectedStatId, centeredBikeTemp.Handling) as StatCode;
                selectedStatCurrency = temp.currency;
                selectedStatValue = temp.amount;

                UpdateStat();
                break;
            case 4: //Team Manager
                selectedStatId = "general_manager";

                //= Get Upgrade Cost
                selectedStatCurrency = temp.currency;
                temp = Singleton<Store>.Instance.RetrieveStatCode(selectedStatId, centeredBikeTemp.GeneralManager) as StatCode;
                selectedStatCurrency = temp.currency;
                selectedStatValue = temp.amount;

                // With general manager at level 0 the unlock panel is initialized with index 3 and
                // started through UnlockStat. A negative level matches neither branch and nothing
                // is bought.
                if (centeredBikeTemp.GeneralManager == 0)
                {
                    stepIsIncomplete = true;
                    garageUnlock.InitializeGarageUnlock(3);
                    garageUnlock.UnlockStat();
                }
                else if(centeredBikeTemp.GeneralManager > 0)
                    UpdateStat();
                break;
            case 5: //Chief Engineer
                selectedStatId = "head_mechanic";

                //= Get Upgrade Cost
                selectedStatCurrency = temp.currency;
                temp = Singleton<Store>.Instance.RetrieveStatCode(selectedStatId, centeredBikeTemp.HeadMechanic) as StatCode;
                selectedStatCurrency = temp.currency;
                selectedStatValue = temp.amount;

                // Head mechanic uses unlock index 0. Each branch also writes a marker string to
                // the error log.
                if (centeredBikeTemp.HeadMechanic == 0)
                {
                    Debug.LogError("----");
                    stepIsIncomplete = true;
                    garageUnlock.InitializeGarageUnlock(0);
                    garageUnlock.UnlockStat();
                }
                else if (centeredBikeTemp.HeadMechanic > 0)
                {
                   Debug.LogError("++++");
                    UpdateStat();
                }
                break;
            case 6: //Personal Trainer
                selectedStatId = "personal_trainer";

                //= Get Upgrade Cost
                selectedStatCurrency = temp.currency;
                temp = Singleton<Store>.Instance.RetrieveStatCode(selectedStatId, centeredBikeTemp.PersonalTrainer) as StatCode;
                selectedStatCurrency = temp.currency;
                selectedStatValue = temp.amount;

                // Personal trainer uses unlock index 1. Positive levels go straight to UpdateStat.
                if (centeredBikeTemp.PersonalTrainer == 0)
                {
                    stepIsIncomplete = true;
                    garageUnlock.InitializeGarageUnlock(1);
                    garageUnlock.UnlockStat();
                }
                else if (centeredBikeTemp.PersonalTrainer > 0)
                    UpdateStat();
                break;
            case 7: //Publicity Manager
                selectedStatId= "publicist";

                //= Get Upgrade Cost
                selectedStatCurrency = temp.currency;
                temp = Singleton<Store>.Instance.RetrieveStatCode(selectedStatId, centeredBikeTemp.Publicist) as StatCode;
                selectedStatCurrency = temp.currency;
                selectedStatValue = temp.amount;

                // Publicist uses unlock index 2. Positive levels go straight to UpdateStat.
                if (centeredBikeTemp.Publicist == 0)
                {
                    stepIsIncomplete = true;
                    garageUnlock.InitializeGarageUnlock(2);
                    garageUnlock.UnlockStat();
                }else if (centeredBikeTemp.Publicist > 0)
                        UpdateStat();
                break;
        }
    }

    /// <summary>
    /// Prepares the buy panel. It fills the selectedStat fields and Store.selectedUpgrade with a
    /// display name, icon, cost, currency icon, and current and next level text, then opens
    /// GarageBuyStat. A staff stat still at level 0 opens GarageUnlockStat instead.
    /// </summary>
    public void OpenBuyStat(int stattype)
    {
        bool stepIsIncomplete = false;
        StatCode temp = new StatCode();
        switch (stattype)
        {
            case 1: //Braking
                //= If current stat level is max
                if (centeredBikeTemp.Braking == centeredBikeTemp.MaxBraking)
                {
                    selectedStatId = "speed";

                    //= Get Upgrade Cost
                    temp = Singleton<Store>.Instance.RetrieveStatCode(selectedStatId, centeredBikeTemp.Braking - 1) as StatCode;
                    selectedStatCurrency = temp.currency;
                    selectedStatValue = temp.amount;
                    // SelectedUpgrade carries the display name, stat icon, cost, currency icon,
                    // and the current and next level as strings. The Store singleton holds it for
                    // the GarageBuyStat panel.
                    Singleton<Store>.Instance.selectedUpgrade = new SelectedUpgrade("Braking", "icon-topspeed", selectedStatValue, "icon_" + selectedStatCurrency.ToLower(),
                        centeredBikeTemp.Braking.ToString(), (centeredBikeTemp.Braking + 1).ToString());
                }
                else
                {
                    selectedStatId = "speed";

                    //= Get Upgrade Cost
                    temp = Singleton<Store>.Instance.RetrieveStatCode(selectedStatId, centeredBikeTemp.Braking) as StatCode;
                    selectedStatCurrency = temp.currency;
                    selectedStatValue = temp.amount;
                    Singleton<Store>.Instance.selectedUpgrade = new SelectedUpgrade("Braking", "icon-topspeed", selectedStatValue, "icon_" + selectedStatCurrency.ToLower(),
                        centeredBikeTemp.Braking.ToString(), (centeredBikeTemp.Braking + 1).ToString());
                }
                break;
            case 2: //Acceleration
                //= If current stat level is max

                if (centeredBikeTemp.Acceleration == centeredBikeTemp.MaxAcceleration)
                {
                    selectedStatId = "acceleration";

                    //= Get Upgrade Cost
                    temp = Singleton<Store>.Instance.RetrieveStatCode(selectedStatId, centeredBikeTemp.Acceleration - 1) as StatCode;
                    selectedStatCurrency = temp.currency;
                    selectedStatValue = temp.amount;
                    Singleton<Store>.Instance.selectedUpgrade = new SelectedUpgrade("Acceleration", "icon-acceleration", selectedStatValue, "icon_" + selectedStatCurrency.ToLower() + string.Empty,
                        centeredBikeTemp.Acceleration.ToString(), (centeredBikeTemp.Acceleration + 1).ToString());
                }
                else
                {
                    selectedStatId = "acceleration";

                    //= Get Upgrade Cost
                    temp = Singleton<Store>.Instance.RetrieveStatCode(selectedStatId, centeredBikeTemp.Acceleration) as StatCode;
                    selectedStatCurrency = temp.currency;
                    selectedStatValue = temp.amount;
                    Singleton<Store>.Instance.selectedUpgrade = new SelectedUpgrade("Acceleration", "icon-acceleration", selectedStatValue, "icon_" + selectedStatCurrency.ToLower() + string.Empty,
                        centeredBikeTemp.Acceleration.ToString(), (centeredBikeTemp.Acceleration + 1).ToString());
                }
                break;
            case 3: //Handling
                //= If current stat level is max
                if (centeredBikeTemp.Handling == centeredBikeTemp.MaxHandling)
                {
                    selectedStatId = "handling";

                    //= Get Upgrade Cost
                    temp = Singleton<Store>.Instance.RetrieveStatCode(selectedStatId, centeredBikeTemp.Handling - 1) as StatCode;
                    selectedStatCurrency = temp.currency;
                    selectedStatValue = temp.amount;
                    Singleton<Store>.Instance.selectedUpgrade = new SelectedUpgrade("Handling", "icon-handling", selectedStatValue, "icon_" + selectedStatCurrency.ToLower() + string.Empty,
                        centeredBikeTemp.Handling.ToString(), (centeredBikeTemp.Handling + 1).ToString());
                }
                else
                {
                    selectedStatId = "handling";

                    //= Get Upgrade Cost
                    temp = Singleton<Store>.Instance.RetrieveStatCode(selectedStatId, centeredBikeTemp.Handling) as StatCode;
                    selectedStatCurrency = temp.currency;
                    selectedStatValue = temp.amount;
                    Singleton<Store>.Instance.selectedUpgrade = new SelectedUpgrade("Handling", "icon-handling", selectedStatValue, "icon_" + selectedStatCurrency.ToLower() + string.Empty,
                        centeredBikeTemp.Handling.ToString(), (centeredBikeTemp.Handling + 1).ToString());
                }
                break;
            case 4: //Team Manager
                // For staff stats at level 0 the unlock panel is initialized here and
                // stepIsIncomplete redirects the final transition. The cost lookup below still
                // runs for level 0.
                if (centeredBikeTemp.GeneralManager == 0)
                {
                    stepIsIncomplete = true;
                    garageUnlock.InitializeGarageUnlock(3);
                }

                //= If current stat level is max
                if (centeredBikeTemp.GeneralManager == centeredBikeTemp.MaxGeneralManager)
                {
                    selectedStatId = "general_manager";

                    //= Get Upgrade Cost
                    temp = Singleton<Store>.Instance.RetrieveStatCode(selectedStatId, centeredBikeTemp.GeneralManager - 1) as StatCode;
                    selectedStatCurrency = temp.currency;
                    selectedStatValue = temp.amount;
                    Singleton<Store>.Instance.selectedUpgrade = new SelectedUpgrade("Team Manager", "icon-genmanager", selectedStatValue, "icon_" + selectedStatCurrency.ToLower() + string.Empty,
                        centeredBikeTemp.GeneralManager.ToString(), (centeredBikeTemp.GeneralManager + 1).ToString());
                }
                else
                {
                    selectedStatId = "general_manager";

                    //= Get Upgrade Cost
                    temp = Singleton<Store>.Instance.RetrieveStatCode(selectedStatId, centeredBikeTemp.GeneralManager) as StatCode;
                    selectedStatCurrency = temp.currency;
                    selectedStatValue = temp.amount;
                    Singleton<Store>.Instance.selectedUpgrade = new SelectedUpgrade("Team Manager", "icon-genmanager", selectedStatValue, "icon_" + selectedStatCurrency.ToLower() + string.Empty,
                        centeredBikeTemp.GeneralManager.ToString(), (centeredBikeTemp.GeneralManager + 1).ToString());
                }
                break;
            case 5: //Chief Engineer
                if (centeredBikeTemp.HeadMechanic == 0)
                {
                    stepIsIncomplete = true;
                    garageUnlock.InitializeGarageUnlock(0);
                }

                //= If current stat level is max
                if (centeredBikeTemp.HeadMechanic == centeredBikeTemp.MaxHeadMechanic)
                {
                    selectedStatId = "head_mechanic";

                    //= Get Upgrade Cost
                    temp = Singleton<Store>.Instance.RetrieveStatCode(selectedStatId, centeredBikeTemp.HeadMechanic - 1) as StatCode;
                    selectedStatCurrency = temp.currency;
                    selectedStatValue = temp.amount;
                    Singleton<Store>.Instance.selectedUpgrade = new SelectedUpgrade("Chief Engineer", "icon-headmechanic", selectedStatValue, "icon_" + selectedStatCurrency.ToLower() + string.Empty,
                        centeredBikeTemp.HeadMechanic.ToString(), (centeredBikeTemp.HeadMechanic + 1).ToString());
                }
                else
                {
                    selectedStatId = "head_mechanic";

                    //= Get Upgrade Cost
                    temp = Singleton<Store>.Instance.RetrieveStatCode(selectedStatId, centeredBikeTemp.HeadMechanic) as StatCode;
                    selectedStatCurrency = temp.currency;
                    selectedStatValue = temp.amount;
                    Singleton<Store>.Instance.selectedUpgrade = new SelectedUpgrade("Chief Engineer", "icon-headmechanic", selectedStatValue, "icon_" + selectedStatCurrency.ToLower() + string.Empty,
                        centeredBikeTemp.HeadMechanic.ToString(), (centeredBikeTemp.HeadMechanic + 1).ToString());
                }
                break;
            case 6: //Personal Trainer
                if (centeredBikeTemp.PersonalTrainer == 0)
                {
                    stepIsIncomplete = true;
                    garageUnlock.InitializeGarageUnlock(1);
                }

                //= If current stat level is max
                if (centeredBikeTemp.PersonalTrainer == centeredBikeTemp.MaxPersonalTrainer)
                {
                    selectedStatId = "personal_trainer";

                    //= Get Upgrade Cost
                    temp = Singleton<Store>.Instance.RetrieveStatCode(selectedStatId, centeredBikeTemp.PersonalTrainer - 1) as StatCode;
                    selectedStatCurrency = temp.currency;
                    selectedStatValue = temp.amount;
                    Singleton<Store>.Instance.selectedUpgrade = new SelectedUpgrade("Personal Trainer", "icon-personaltrainer", selectedStatValue, "icon_" + selectedStatCurrency.ToLower() + string.Empty,
                        centeredBikeTemp.PersonalTrainer.ToString(), (centeredBikeTemp.PersonalTrainer + 1).ToString());
                }
                else
                {
                    selectedStatId = "personal_trainer";

                    //= Get Upgrade Cost
                    temp = Singleton<Store>.Instance.RetrieveStatCode(selectedStatId, centeredBikeTemp.PersonalTrainer) as StatCode;
                    selectedStatCurrency = temp.currency;
                    selectedStatValue = temp.amount;
                    Singleton<Store>.Instance.selectedUpgrade = new SelectedUpgrade("Personal Trainer", "icon-personaltrainer", selectedStatValue, "icon_" + selectedStatCurrency.ToLower() + string.Empty,
                        centeredBikeTemp.PersonalTrainer.ToString(), (centeredBikeTemp.PersonalTrainer + 1).ToString());
                }
                break;
            case 7: //Publicity Manager
                if (centeredBikeTemp.Publicist == 0)
                {
                    stepIsIncomplete = true;
                    garageUnlock.InitializeGarageUnlock(2);
                }

                //= If current stat level is max
                if (centeredBikeTemp.Publicist == centeredBikeTemp.MaxPublicist)
                {
                    selectedStatId = "publicist";

                    //= Get Upgrade Cost
                    temp = Singleton<Store>.Instance.RetrieveStatCode(selectedStatId, centeredBikeTemp.Publicist - 1) as StatCode;
                    selectedStatCurrency = temp.currency;
                    selectedStatValue = temp.amount;
                    Singleton<Store>.Instance.selectedUpgrade = new SelectedUpgrade("Publicist", "icon-publicist", selectedStatValue, "icon_" + selectedStatCurrency.ToLower(),
                        centeredBikeTemp.Publicist.ToString(), (centeredBikeTemp.Publicist + 1).ToString());
                }
                else
                {
                    selectedStatId = "publicist";

                    //= Get Upgrade Cost
                    temp = Singleton<Store>.Instance.RetrieveStatCode(selectedStatId, centeredBikeTemp.Publicist) as StatCode;
                    selectedStatCurrency = temp.currency;
                    selectedStatValue = temp.amount;
                    Singleton<Store>.Instance.selectedUpgrade = new SelectedUpgrade("Publicist", "icon-publicist", selectedStatValue, "icon_" + selectedStatCurrency.ToLower(),
                        centeredBikeTemp.Publicist.ToString(), (centeredBikeTemp.Publicist + 1).ToString());
                }
                break;
        }

        // The panel shown depends only on stepIsIncomplete. Braking, acceleration and handling
        // never set it, so they always open GarageBuyStat.
        if (!stepIsIncomplete)
            Singleton<Menu>.Instance.TransitionKeys("GarageBuyStat", TransitionState.In);
        else
            Singleton<Menu>.Instance.TransitionKeys("GarageUnlockStat", TransitionState.In);
    }

    /// <summary>
    /// Highlights the newest level of the selected stat (index level minus one) and stops the one
    /// below it. Example: GeneralManager 3 turns pulse[2] on and pulse[1] off. The staff cases skip
    /// the lower segment when the level is 1.
    /// </summary>
    private void PulseIcon()
    {
        switch (selectedStatId)
        {
            case "speed":
                topspeedPulse[centeredBikeTemp.Braking - 1].GetComponent<TweenColor>().enabled = true;
                topspeedPulse[centeredBikeTemp.Braking - 2].GetComponent<TweenColor>().enabled = false;
                break;
            case "acceleration":
                accelerationPulse[centeredBikeTemp.Acceleration - 1].GetComponent<TweenColor>().enabled = true;
                accelerationPulse[centeredBikeTemp.Acceleration - 2].GetComponent<TweenColor>().enabled = false;
                break;
            case "handling":
                handlingPulse[centeredBikeTemp.Handling - 1].GetComponent<TweenColor>().enabled = true;
                handlingPulse[centeredBikeTemp.Handling - 2].GetComponent<TweenColor>().enabled = false;
                break;
            case "general_manager":
                teamMangerPulse[centeredBikeTemp.GeneralManager - 1].GetComponent<TweenColor>().enabled = true;
                if (centeredBikeTemp.GeneralManager > 1)
                    teamMangerPulse[centeredBikeTemp.GeneralManager - 2].GetComponent<TweenColor>().enabled = false;
                break;
            case "head_mechanic":
                chiefEngineerPulse[centeredBikeTemp.HeadMechanic - 1].GetComponent<TweenColor>().enabled = true;
                if (centeredBikeTemp.HeadMechanic > 1)
                    chiefEngineerPulse[centeredBikeTemp.HeadMechanic - 2].GetComponent<TweenColor>().enabled = false;
                break;
            case "personal_trainer":
                personalTrainerPulse[centeredBikeTemp.PersonalTrainer - 1].GetComponent<TweenColor>().enabled = true;
                if (centeredBikeTemp.PersonalTrainer > 1)
                    personalTrainerPulse[centeredBikeTemp.PersonalTrainer - 2].GetComponent<TweenColor>().enabled = false;
                break;
            case "publicist":
                publicityManagerPulse[centeredBikeTemp.Publicist - 1].GetComponent<TweenColor>().enabled = true;
                if (centeredBikeTemp.Publicist > 1)
                    publicityManagerPulse[centeredBikeTemp.Publicist - 2].GetComponent<TweenColor>().enabled = false;
                break;
        }
    }

    /// <summary>
    /// Hides the lock icon of any staff stat above level 0; it never shows one. It then turns off
    /// the color tween on the first ten segments of all seven pulse arrays.
    /// </summary>
    private void DisablePulseIcon()
    {
        //= For Locks
        if (centeredBikeTemp.GeneralManager > 0)
            locks[0].SetActive(false);
        if (centeredBikeTemp.HeadMechanic > 0)
            locks[1].SetActive(false);
        if (centeredBikeTemp.PersonalTrainer > 0)
            locks[2].SetActive(false);
        if (centeredBikeTemp.Publicist > 0)
            locks[3].SetActive(false);

        //= For Pulses
        for (int i = 0; i < 10; i++)
        {
            topspeedPulse[i].GetComponent<TweenColor>().enabled = false;
            accelerationPulse[i].GetComponent<TweenColor>().enabled = false;
            handlingPulse[i].GetComponent<TweenColor>().enabled = false;
            teamMangerPulse[i].GetComponent<TweenColor>().enabled = false;
            chiefEngineerPulse[i].GetComponent<TweenColor>().enabled = false;
            personalTrainerPulse[i].GetComponent<TweenColor>().enabled = false;
            publicityManagerPulse[i].GetComponent<TweenColor>().enabled = false;
        }
    }

    /// <summary>
    /// Plays the neutral sound, then picks a path. Outside tournaments, and in tournaments whose
    /// allowed list lacks "none", it runs the four menu transitions that swap the garage for the
    /// compulsive purchase screen.
    /// </summary>
    public override void EquipCenteredBike()
    {
        Singleton<Audio>.Instance.PlayTrack("SFX/Neutral");

        Action ShowCompulsivePromptAndEquip = () =>
        {
            Singleton<Menu>.Instance.TransitionKeys("CompulsivePurchase", TransitionState.In);
            Singleton<Menu>.Instance.TransitionKeys("OpenGarage", TransitionState.Out);
            Singleton<Menu>.Instance.TransitionKeys("CompulsiveToGarageBack", TransitionState.In);
            Singleton<Menu>.Instance.TransitionKeys("GarageToHomeBack", TransitionState.Out);
        };

        if (!Singleton<Game>.Instance.isTournament)
        {
            ShowCompulsivePromptAndEquip();
        }
        else if (Singleton<Tournament>.Instance.selectedTournament.isCompulsivesAllowed.Contains("none"))
        {
            // The race path sends the centered bike's UserBikeId to ProceedRace. On success it
            // moves on to ShowReloadScreen. On error it hides the popup and switches ColliderObj
            // off, which is left on after a success.
            Singleton<Menu>.Instance.ShowProcessingPopup(true);
            ColliderObj.SetActive(true);
            Singleton<Game>.Instance.ProceedRace(centeredBikeTemp.UserBikeId, () => //On Success
            {
                ShowReloadScreen();
            },
            () => //OnError
            {
                Singleton<Menu>.Instance.ShowProcessingPopup(false);
                ColliderObj.SetActive(false);
            });
        }
        else
        {                
            ShowCompulsivePromptAndEquip();
        }
    }
    /// <summary>
    /// Chooses what follows a started race from the "PlayerFTUE" preference. A missing key is first
    /// stored as 0, and 0 leads to the tutorial video. Any other value opens ReloadScreen directly.
    /// This method never changes the stored value.
    /// </summary>
    private void ShowReloadScreen()
    {
        Singleton<Menu>.Instance.ShowProcessingPopup(false);

        bool isFTUE = true;
        if (!PlayerPrefs.HasKey("PlayerFTUE"))
            PlayerPrefs.SetInt("PlayerFTUE", 0);
        isFTUE = PlayerPrefs.GetInt("PlayerFTUE") != 0 ? false : true;
        if (!isFTUE)
        {
            Singleton<Menu>.Instance.ShowProcessingPopup(false);
            Singleton<Menu>.Instance.TransitionKeys("ReloadScreen", TransitionState.In);
        }
        else
        {
            PlayTutorialVideo();
        }
    }
    /// <summary>
    /// Asks the ads manager to play the tutorial video and starts WatchingStatus with its boolean
    /// result.
    /// </summary>
    void PlayTutorialVideo()
    {
        if (UnityAdsManager.Manager.PlayTutorialVideo())
        {
            //= Let's Watch that video!
            StartCoroutine(WatchingStatus(true));
        }
        else
        {
            //= Video unavailable. Let's just proceed for now.
            StartCoroutine(WatchingStatus(false));
        }
    }
    /// <summary>
    /// Waits 0.1 seconds, then hides the processing popup and opens ReloadScreen. It does this the
    /// same way whether the video played or not.
    /// </summary>
    IEnumerator WatchingStatus(bool isCompleted)
    {
        yield return new WaitForSeconds(0.1f);

        //= Prepare to proceed
        Singleton<Menu>.Instance.ShowProcessingPopup(false);
        Singleton<Menu>.Instance.TransitionKeys("ReloadScreen", TransitionState.In);
    }

}

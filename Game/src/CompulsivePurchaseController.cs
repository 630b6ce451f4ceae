/*
 * Shows the owned-bike carousel together with a grid of purchasable boosters for the bike in the
 * centre. Scrolling or dragging changes the centred bike, which becomes the equipped bike in the
 * Bikes singleton, fires equippedBikeChanged, refreshes the bike details and rebuilds the booster
 * grid. centeredId is shared by the scroll buttons and the centre check and must match the numeric
 * name of the centred grid child. Pressing race asks the Game singleton to proceed, then opens the
 * reload screen, or the tutorial video first when the PlayerFTUE preference is 0.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CompulsivePurchaseController : OwnedBikesDisplay, IMenuTransition
{
    [SerializeField]
    protected BikeDetails bikeDetails;
    [SerializeField]
    protected GameObject compulsiveGrid;
    [SerializeField]
    protected GameObject purchaseItemPrefab;
    [SerializeField]
    protected GameObject FTUEPopUp;
    [SerializeField]
    protected UITexture currentBike;
    [SerializeField]
    protected UILabel bonusGoalLabel;
    [SerializeField]
    protected UILabel rewardAmountLabel;
    [SerializeField]
    protected UISprite rewardCurrencyImage;
    [SerializeField]
    protected UIButton RaceButton;
    [SerializeField]
    protected GameObject ColliderObj;
    /// <summary>
    /// Booster item instances created by the last grid rebuild; they are destroyed before each
    /// rebuild.
    /// </summary>
    [SerializeField]
    private List<GameObject> compulsiveObjects = new List<GameObject>();
    /// <summary>
    /// Set by the scroll buttons and cleared at the start of GridCenterCheck, so a second arrow
    /// press is ignored until a centre check runs.
    /// </summary>
    [SerializeField]
    private bool isLocked;
    [SerializeField]
    private bool isScrolled;

    public delegate void EquippedBikeChanged(BikeTemplate equippedBike);

    public event EquippedBikeChanged equippedBikeChanged;

    [Serializable]
    public class boosterIcon
    {
        public string spriteName;
        public int id;
        public int sortOrder;
    }

    public GameObject LeftArrow;

    public GameObject RightArrow;

    public HudController hudcontroller;

    public MerchandisingPopUpController merchPopupController;

    #region BikeWheel

    /// <summary>
    /// Runs on momentum moves and when centring finishes; it returns early while nothing is centred
    /// or the centred child is already the current one.
    /// </summary>
    protected override void GridCenterCheck()
    {
        if(centeredChild.centeredObject == null)
        {
            return;
        }

        try
        {
            // The lock is released before the same-id test, so even a check that changes nothing
            // lets the arrows work again.
            isLocked = false;

            int _parseId = 0;
            // Grid children are named with their index in bikeItems, e.g. a child named "2"
            // selects bikeItems[2].
            _parseId = int.Parse(centeredChild.centeredObject.name);
            if (centeredId != _parseId)
                centeredId = _parseId;
            else
                return;

            centeredBikeTemp = bikeItems[centeredId].bikeTemp;

            // Arrows are hidden at the ends of the list: with 4 bikes, index 0 hides the left
            // arrow and index 3 hides the right one.
            LeftArrow.SetActive(centeredId == 0 ? false : true);

            RightArrow.SetActive(centeredId == bikeItems.Count - 1 ? false : true);

            // With a single owned bike there is nowhere to scroll, so both arrows are hidden
            // whatever the index.
            if(Singleton<Bikes>.Instance.ownedBikesTotal == 1)
            {
                RightArrow.SetActive(false);
                LeftArrow.SetActive(false);
            }

            // The old bike's equipped flag is cleared before the new one is set, so only the
            // centred bike is flagged as equipped.
            Singleton<Bikes>.Instance.equippedBike.IsEquippedByPlayer = false;
            centeredBikeTemp.IsEquippedByPlayer = true;
            Singleton<Bikes>.Instance.equippedBike = centeredBikeTemp;
            Singleton<Bikes>.Instance.EquippedBikeId = centeredBikeTemp.UserBikeId;

            bikeDetails.InitializeBikeDetails(centeredBikeTemp);

            if (equippedBikeChanged != null)
            {
                equippedBikeChanged.Invoke(centeredBikeTemp);
            }

            PopulateCompulsivePurchaseItems();
        }
        catch (Exception e)
        {
        }
    }

    public void EnableArrow()
    {
        RightArrow.SetActive(true);
        LeftArrow.SetActive(true);
    }

    /// <summary>
    /// Steps one bike to the right and equips it straight away, without waiting for the centring
    /// tween; the lock stays set until GridCenterCheck clears it.
    /// </summary>
    public void RightScroll()
    {
        if (!isLocked)
        {
            isLocked = true;
            EnableArrow();

            Transform newTransform = bikeItems[centeredId].transform;

            centeredId++;
            centeredBikeTemp = bikeItems[centeredId].bikeTemp;


            if (centeredId < bikeItems.Count)
                newTransform = bikeItems[centeredId].transform;

            RightArrow.SetActive(centeredId == bikeItems.Count - 1 ? false : true);

            LeftArrow.SetActive(centeredId == 0 ? false : true);

            // Starts the centring tween; centeredChild reports back through onFinished, which
            // GridCenterCheck is subscribed to.
            centeredChild.CenterOn(newTransform);

            isScrolled = true;
            Singleton<Bikes>.Instance.equippedBike.IsEquippedByPlayer = false;
            centeredBikeTemp.IsEquippedByPlayer = true;
            Singleton<Bikes>.Instance.equippedBike = centeredBikeTemp;
            Singleton<Bikes>.Instance.EquippedBikeId = centeredBikeTemp.UserBikeId;

            if (equippedBikeChanged != null)
            {
                equippedBikeChanged.Invoke(centeredBikeTemp);
            }

            // Called right after centeredId changes; if the centred child's name already matches,
            // it only clears the scroll lock.
            GridCenterCheck();
            bikeDetails.InitializeBikeDetails(bikeItems[centeredId].bikeTemp);

            PopulateCompulsivePurchaseItems();
        }
    }

    /// <summary>
    /// Mirror of RightScroll, stepping one bike to the left with the same equip and refresh
    /// sequence.
    /// </summary>
    public void LeftScroll()
    {
        if (!isLocked)
        {
            isLocked = true;
            EnableArrow();

            Transform newTransform = bikeItems[centeredId].transform;

            centeredId--;
            centeredBikeTemp = bikeItems[centeredId].bikeTemp;

            if (centeredId > -1)
                newTransform = bikeItems[centeredId].transform;

            RightArrow.SetActive(centeredId == bikeItems.Count - 1 ? false : true);

            LeftArrow.SetActive(centeredId == 0 ? false : true);

            centeredChild.CenterOn(newTransform);

            isScrolled = true;
            Singleton<Bikes>.Instance.equippedBike.IsEquippedByPlayer = false;
            centeredBikeTemp.IsEquippedByPlayer = true;
            Singleton<Bikes>.Instance.equippedBike = centeredBikeTemp;
            Singleton<Bikes>.Instance.EquippedBikeId = centeredBikeTemp.UserBikeId;

            if (equippedBikeChanged != null)
            {
                equippedBikeChanged.Invoke(centeredBikeTemp);
            }

            GridCenterCheck();
            bikeDetails.InitializeBikeDetails(bikeItems[centeredId].bikeTemp);

            PopulateCompulsivePurchaseItems();
        }
    }

    /// <summary>
    /// In a tournament the bike-shop button is transitioned out first; the bonus goal, booster grid
    /// and bike list are then built in that order.
    /// </summary>
    public override void TransitionIn(Action callback = null)
    {
        if (Singleton<Game>.Instance.isTournament)
        { 
            Singleton<Menu>.Instance.TransitionKeys("BuyBikesBtn", TransitionState.Out,null);
        }

        base.TransitionIn(callback);

        InitilizeCompulsivePurchaseScreen();
        PopulateCompulsivePurchaseItems();

        GenerateBikesList(0);

        if(Singleton<Game>.Instance.isTournament)
            InitializeTournCheck();

    }

    #region FTUE
    public void FtuePopup()
    {
        // Shows the first-time popup once: it shows only while the stored value is 2 and moves it
        // to 3.
        if (SecurePrefs.HasKey("PopupChecker2") && SecurePrefs.GetInt("PopupChecker2") == 2)
        {
            FTUEPopUp.SetActive(true);
            SecurePrefs.SetInt("PopupChecker2", 3);
        }
    }
    #endregion
    #region GenerateList
    /// <summary>
    /// Rebuilds the bike carousel starting from page one and hooks the scroll view and centring
    /// events to the centre check.
    /// </summary>
    public override void GenerateBikesList(int id)
    {
        Singleton<Menu>.Instance.ShowProcessingPopup(true);


        FtuePopup();


        // Reset to -1 so the first centre check after the rebuild sees a different id and runs the
        // full equip and refresh.
        centeredId = -1;

        selectedBikeId = id;

        grid.repositionNow = true;
        grid.Reposition();

        ClearStoreItems();
        scrollview.onMomentumMove += GridCenterCheck;
        scrollview.onDragStarted += GenerateNextPage;
        centeredChild.onFinished += GridCenterCheck;

        // Reset to -1 before the first page is generated.
        bikesTotal = -1;
        GenerateNextPage();

    }
    #endregion GenerateList


    #endregion

    private void InitilizeCompulsivePurchaseScreen()
    {
        // Fills the bonus goal text and reward amount from the player's generated goal and picks
        // the currency icon from the reward currency text.
        BonusGoalList _goal = Singleton<Player>.Instance.generatedGoal;

        bonusGoalLabel.text = _goal.name;
        rewardAmountLabel.text = _goal.rewardAmount.ToString();

        // Matched by substring in this order, so a currency containing both "Coin" and "Diamond"
        // gets the coin icon; no match leaves the sprite unchanged.
        if(_goal.rewardCurrency.Contains("Coin"))
        {
            rewardCurrencyImage.spriteName = "icon_coins"; 
        }
        else if(_goal.rewardCurrency.Contains("Diamond"))
        {
            rewardCurrencyImage.spriteName = "icon_diamonds"; 
        }
        else if(_goal.rewardCurrency.Contains("RaceTickets"))
        {
            rewardCurrencyImage.spriteName = "icon-ticket"; 
        }
        

    }

    /// <summary>
    /// Rebuilds the booster grid for the current bike and tournament from the store's compulsive
    /// purchase list.
    /// </summary>
    private void PopulateCompulsivePurchaseItems()
    {
        // Works on a copy of the store list, so the searches below run on a snapshot taken when
        // the rebuild starts.
        List<CompulsivePurchase> purchases = new List<CompulsivePurchase>(Singleton<Store>.Instance.compulsivePurch);

        #region PopulateBoosterItems
        ClearCompulsiveObjects();

        compulsiveObjects = new List<GameObject>();
        // Walks sortOrder values 1 to Count, so items are created in sortOrder order rather than
        // list order.
        for (int i = 0; i < Singleton<Game>.Instance.BoosterIcons.Count; i++)
        {
            Game.boosterIcon boosticons = Singleton<Game>.Instance.BoosterIcons.Find(o => o.sortOrder == i + 1);
            CompulsivePurchase _item = purchases.Find(o => o.id == boosticons.id);

            // A booster icon with no matching purchase entry gets no grid item.
            if (_item == null)
                continue;


            bool allowed = true;

            // In a tournament the allowed list decides: "all" allows every item, "none" blocks
            // every item, otherwise the entries are item ids as text, e.g. ["3","7"] lets only
            // items 3 and 7 through.
            if (Singleton<Game>.Instance.isTournament)
            {
                allowed = Singleton<Tournament>.Instance.selectedTournament.isCompulsivesAllowed.Contains("all");

                if (!allowed)
                {
                    if (Singleton<Tournament>.Instance.selectedTournament.isCompulsivesAllowed.Contains("none"))
                    {
                        allowed = false;
                    }
                    else
                    {
                        foreach (string value in Singleton<Tournament>.Instance.selectedTournament.isCompulsivesAllowed)
                        {
                            if (_item.id.ToString() == value)
                            {
                                allowed = true;
                                break;
                            }
                        }
                    }
                }
            }


            if (allowed)
            {
                
                // Locked purchases are never shown.
                if (_item.unlocked)
                {

                    // Items are also skipped by code: "QPos" on an Open-category bike,
                    // "TrackSelectMysteryBox" when the tournament's winningCondition is 1,
                    // "QPosRookie" on Team or Pro Team bikes, and the mystery box whenever its
                    // disabled preference is 1.
                    if (Singleton<Player>.Instance.UserInfo.equippedBike.Category == "Open" && _item.code == "QPos")
                    {
                        continue;
                    }

                    if (Singleton<Game>.Instance.isTournament)
                    {
                        if (Singleton<Tournament>.Instance.selectedTournament.winningCondition == 1 && _item.code == "TrackSelectMysteryBox")
                        {
                            continue;
                        }
                    }

                    if ((Singleton<Player>.Instance.UserInfo.equippedBike.Category == "Team" ||
                        Singleton<Player>.Instance.UserInfo.equippedBike.Category == "Pro Team") && _item.code == "QPosRookie")
                    {
                        continue;
                    }
                    
                    if(_item.code == "TrackSelectMysteryBox")
                    {
                        if (SecurePrefs.HasKey("TrackSelectMysteryBoxDisabled") && SecurePrefs.GetInt("TrackSelectMysteryBoxDisabled") == 1)
                            continue;

                    }

                    GameObject newstoreItem = Instantiate(purchaseItemPrefab, Vector3.zero, Quaternion.identity) as GameObject;
                    newstoreItem.SetActive(true);
                    // Parented under the grid and added to compulsiveObjects so the next rebuild
                    // can destroy it.
                    newstoreItem.transform.parent = compulsiveGrid.transform;
                    compulsiveObjects.Add(newstoreItem);
                    
                    newstoreItem.transform.localScale = Vector3.one;
                    
                    CompulsivePurchaseItems _purchaseItem = newstoreItem.GetComponent<CompulsivePurchaseItems>();

                    string fileName = "pic_placeholder";
                    string token = "1";

                    // Names are zero-padded to two digits, e.g. sortOrder 3 becomes "03" and 12
                    // stays "12", so the names sort as text in numeric order for values below 100.
                    newstoreItem.transform.name = boosticons.sortOrder < 10 ? ("0" + boosticons.sortOrder.ToString()) : boosticons.sortOrder.ToString();
                    _purchaseItem.InitializePurchaseItem(_item,boosticons.spriteName, this);
                    
                
                }
                
            }


        }

        // The grid is enabled and repositioned only after every item exists, so the layout
        // includes all of them.
        Singleton<Store>.Instance.CheckCompulsiveItemRelations();
        compulsiveGrid.GetComponent<UIGrid>().enabled = true;
        compulsiveGrid.GetComponent<UIGrid>().Reposition();
        #endregion
    }

    /// <summary>
    /// Does the same grid reposition as the end of the rebuild, after a 0.8 second wait.
    /// </summary>
    private IEnumerator delayReposition()
    {
        yield return new WaitForSeconds(0.8f);
        compulsiveGrid.GetComponent<UIGrid>().enabled = true;
        compulsiveGrid.GetComponent<UIGrid>().Reposition();
    }

    private void ClearCompulsiveObjects()
    {
        for (int i = 0; i < compulsiveObjects.Count; i++)
        {
            // Destroy takes effect at the end of the frame, but the list is emptied at once so it
            // never holds destroyed entries.
            Destroy(compulsiveObjects[i].gameObject);
        }

        compulsiveObjects.Clear();
    }

    /// <summary>
    /// Asks the Game singleton to start a race with the centred bike's user id; the processing
    /// popup stays up until one of the two callbacks runs.
    /// </summary>
    public override void EquipCenteredBike()
    {
        try
        {
            Singleton<Menu>.Instance.ShowProcessingPopup(true);

            Action _onProceedSuccess = () =>
            {
                // Only this callback continues to the race flow.
                ProceedToRace();
            };

            Action _onProceedCallback = () =>
            {
                // This callback only hides the processing popup, leaving the player on this
                // screen.
                Singleton<Menu>.Instance.ShowProcessingPopup(false);
            };

            Singleton<Game>.Instance.ProceedRace(centeredBikeTemp.UserBikeId, _onProceedSuccess, _onProceedCallback);
        }
        catch (Exception e)
        {
            // Exceptions are logged, and the processing popup shown above may then stay visible.
            Debug.LogError("Center Bike Equip Exception: " + e);
        }
    }



    public void ProceedToRace()
    {
        ColliderObj.SetActive(true);
        // The race button is disabled only while animatorObject is active.
        if (animatorObject.activeSelf)
            RaceButton.enabled = false;

        Singleton<Audio>.Instance.PlayTrack("SFX/Neutral1");
        ShowReloadScreen();
    }



    void ShowReloadScreen()
    {
        // A missing PlayerFTUE key is stored as 0, so a new install counts as the first time and
        // goes to the tutorial video.
        bool isFirstTime = true;

        if (!PlayerPrefs.HasKey("PlayerFTUE"))
        {
            PlayerPrefs.SetInt("PlayerFTUE", 0);
        }
            
        isFirstTime = (PlayerPrefs.GetInt("PlayerFTUE") == 0);

        if (!isFirstTime)
        {
            Singleton<Menu>.Instance.ShowProcessingPopup(false);
            Singleton<Menu>.Instance.TransitionKeys("ReloadScreen", TransitionState.In, null);
        }
        else
        {
            PlayTutorialVideo();
        }
    }

    void PlayTutorialVideo()
    {
        // The boolean from the ads manager only selects the argument; both branches start the same
        // coroutine.
        if (UnityAdsManager.Manager.PlayTutorialVideo())
        {
            StartCoroutine(WatchingStatus(true));
        }
        else
        {
            StartCoroutine(WatchingStatus(false));
        }
    }

    /// <summary>
    /// Waits 0.1 seconds, then hides the processing popup and opens the reload screen whether or
    /// not the video played.
    /// </summary>
    IEnumerator WatchingStatus(bool isCompleted)
    {
        yield return new WaitForSeconds(.1f);
        if (isCompleted)
        {
            
        }
        Singleton<Menu>.Instance.ShowProcessingPopup(false);
        Singleton<Menu>.Instance.TransitionKeys("ReloadScreen", TransitionState.In, null);
    }

}

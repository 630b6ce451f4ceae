/*
 * Drives a bike and rider shop carousel: it loads bike templates page by page from the endpoints
 * into a centred scroll grid with a matching row of crumb markers, shows the centred item's stats
 * and prices, and handles buying and equipping. GenerateBikesList resets state and hooks the
 * scroll callbacks, GenerateNextPage fetches or rebuilds items, and GridCenterCheck maps the
 * centred object's numeric name back to an index in bikeItems to refresh the display. bikeItems
 * and crumbItems grow in step and share indices. After a purchase the current list is refetched,
 * the centred item is shown as owned, and the menu either navigates away or shows an info popup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RiderShopController : StoreItemsController, IMenuTransition
{
	[SerializeField]
	protected GameObject bikePrefab;

	[SerializeField]
	protected GameObject riderPrefab;

	[SerializeField]
	protected GameObject crumbItemPrefab;

	[SerializeField]
	protected UIGrid crumbGrid;

	[SerializeField]
	protected UIScrollView scrollview;

	[SerializeField]
	protected UICenterOnChild centeredChild;

	[SerializeField]
	protected GameObject OpenObj;

	[SerializeField]
	protected UILabel bikeName;

	[SerializeField]
	protected UITexture brandTexture;

	[SerializeField]
	protected GameObject TeamObj;

	[SerializeField]
	protected UITexture TeamLogoTexture;

	[SerializeField]
	protected UILabel TeamNameLabel;

	[SerializeField]
	protected UILabel BikeNameLabel;

	[SerializeField]
	protected GameObject ProTeamObj;

	[SerializeField]
	protected UITexture ProTeamLogoTexture;

	[SerializeField]
	protected UITexture ProTeamNumberTexture;

	[SerializeField]
	protected UITexture ProTeamFlagTexture;

	[SerializeField]
	protected UILabel ProTeamRiderNameLabel;

	[SerializeField]
	protected StatBarTweener topspeed;

	[SerializeField]
	protected StatBarTweener acceleration;

	[SerializeField]
	protected StatBarTweener handling;

	/// <summary>
	/// One entry per carousel item, in grid order; the index of an entry equals the number in its
	/// GameObject name, which GridCenterCheck parses back.
	/// </summary>
	[SerializeField]
	protected List<BikeItems> bikeItems = new List<BikeItems>();

	/// <summary>
	/// Kept parallel to bikeItems: every generator adds one crumb for each bike item, so
	/// ClearStoreItems and UpdateDisplayedStats can index both lists with the same i.
	/// </summary>
	[SerializeField]
	protected List<CrumbItem> crumbItems = new List<CrumbItem>();

	private bool isAnimating;

	[SerializeField]
	private GameObject LeftArrow;

	[SerializeField]
	private GameObject RightArrow;

	[SerializeField]
	protected GameObject helpbikebutton;

	[SerializeField]
	protected GameObject InfoDylanObj;

	[SerializeField]
	private MerchandisingPopUpController merchPopupController;

	/// <summary>
	/// Set by the arrow buttons and cleared by GridCenterCheck, so a second arrow press is ignored
	/// until the centring spring or momentum callback has fired.
	/// </summary>
	[SerializeField]
	private bool isLocked;

	[SerializeField]
	private BikeTemplate centeredBikeTemp;

	/// <summary>
	/// The BikeItems component of the centred item, kept so that ItemBoughtUpdated can
	/// re-initialise that one item as owned after a purchase.
	/// </summary>
	[SerializeField]
	private BikeItems tempBikeItems;

	/// <summary>
	/// True while a page request is in flight; it blocks GenerateNextPage from starting another
	/// request until a Populate method clears it.
	/// </summary>
	[SerializeField]
	private bool nextPageIsLoading;

	[SerializeField]
	private const int numberOfItems = 500;

	[SerializeField]
	private UIButton ownedBtn;

	[SerializeField]
	private UIToggle defaultBtn;

	[SerializeField]
	private UIToggle altBtn;

	[SerializeField]
	private GameObject buyInfo;

	[SerializeField]
	private GameObject OwnedObj;

	[SerializeField]
	private GameObject EquipObj;

	[SerializeField]
	private GameObject rookieCoinObj;

	[SerializeField]
	private GameObject coinObj;

	[SerializeField]
	private GameObject diamondObj;

	[SerializeField]
	private UILabel rookieCoinPrice;

	[SerializeField]
	private UILabel coinPrice;

	[SerializeField]
	private UILabel diamondPrice;

	[SerializeField]
	private UILabel saleHeader;

	[SerializeField]
	private UILabel saleObj;

	[SerializeField]
	private List<BrandToggleList> brandToggles = new List<BrandToggleList>();

	/// <summary>
	/// -1 means nothing is centred yet; after ClearStoreItems bikeItems.Count - 1 is also -1, which
	/// lets the first GenerateNextPage call pass its last-item check.
	/// </summary>
	[SerializeField]
	private int centeredId = -1;

	/// <summary>
	/// List mode, judged by the lists each case uses: 0 owned bikes, 1 open bikes, 2 team bikes, 3
	/// pro bikes. Mode 0 also hides all prices in UpdateDisplayedStats.
	/// </summary>
	[SerializeField]
	private int selectedBikeId;

	/// <summary>
	/// Next page to request; it starts at 1 and is incremented after each load, so the last loaded
	/// page is pageNo - 1.
	/// </summary>
	[SerializeField]
	private int pageNo;

	[SerializeField]
	private int bikesCount;

	/// <summary>
	/// -1 means the total is still unknown, which forces a fetch; after a load it holds the
	/// server-reported total and paging stops once bikesCount reaches it.
	/// </summary>
	[SerializeField]
	private int bikesTotal;

	/// <summary>
	/// Threshold on the scroll view's local x; a new page is only requested when the view has
	/// scrolled past it (x below deviation).
	/// </summary>
	[SerializeField]
	private float deviation;

	private bool withTeamBike;

	/// <summary>
	/// Indexed by UpdateEquippedBike (0, 1, 2, 4) and ItemBoughtUpdated (3) to decide which screen
	/// to refresh after a purchase or equip.
	/// </summary>
	public GameObject[] mainScreens;

	public HomeScreenController homeScreen;

	public OwnedBikesDisplay[] ownedBikesPage;

	/// <summary>
	/// Removes only the two scroll view handlers added in GenerateBikesList, so a disabled shop no
	/// longer reacts to drags or momentum.
	/// </summary>
	protected override void OnDisable()
	{
		scrollview.onMomentumMove -= new UIScrollView.OnDragNotification(GridCenterCheck);
		scrollview.onDragStarted -= new UIScrollView.OnDragNotification(GenerateNextPage);
		base.OnDisable();
	}

	public void EnableArrows()
	{
	}

	public void CloseInfoPopUp()
	{
		InfoDylanObj.SetActive(false);
		updateUserBike();
	}

	/// <summary>
	/// Hides the back button when the player has neither an equipped bike nor any owned bike, so
	/// this screen cannot be left until a bike is obtained.
	/// </summary>
	public void CheckEquippedBike()
	{
		if (Singleton<Bikes>.Instance.EquippedBikeId == -1 && Singleton<Bikes>.Instance.ownedBikes.Count == 0)
		{
			backBtn.SetActive(false);
		}
		else
		{
			backBtn.SetActive(true);
		}
	}

	/// <summary>
	/// Called by momentum moves, by the centring spring finishing, after each batch of items is
	/// built, and from FindBrand. It first releases the arrow lock, then turns the centred object's
	/// name into an index, e.g. "007" parses to 7. If that index equals centeredId, nothing has
	/// changed and it returns without redrawing. Otherwise it stores the new centred template,
	/// publishes it as bikeShopDisplay for the buy methods, hides the arrow at either end and
	/// refreshes the stats panel.
	/// </summary>
	private void GridCenterCheck()
	{
		if (centeredChild.centeredObject == null)
		{
			return;
		}
		try
		{
			isLocked = false;
			int num = 0;
			num = int.Parse(centeredChild.centeredObject.name);
			if (centeredId != num)
			{
				centeredId = num;
			}
			else
			{
				return;
			}
			tempBikeItems = bikeItems[centeredId];
			centeredBikeTemp = bikeItems[centeredId].bikeTemp;
			Singleton<Bikes>.Instance.bikeShopDisplay = centeredBikeTemp;
			// With 5 items, index 4 hides the right arrow and index 0 hides the left one.
			RightArrow.SetActive(!(centeredId == bikeItems.Count - 1));
			LeftArrow.SetActive(!(centeredId == 0));
			UpdateDisplayedStats();
		}
		catch (Exception exception)
		{
			Debug.LogError(exception);
		}
	}

	/// <summary>
	/// Appends U+0336, a combining long stroke overlay, after each character, so "120" becomes
	/// "1̶2̶0̶" and renders as struck-through text in the sale label.
	/// </summary>
	public string StrikeThrough(string s)
	{
		string text = string.Empty;
		char[] array = s.ToCharArray();
		foreach (char c in array)
		{
			text = text + c + '̶';
		}
		return text;
	}

	/// <summary>
	/// Redraws everything that depends on centredId and centeredBikeTemp, so both must be set
	/// before it is called. Any exception, such as an index outside crumbItems, is logged and the
	/// rest of the redraw is skipped.
	/// </summary>
	private void UpdateDisplayedStats()
	{
		try
		{
			// Every crumb is reset to black and only the centred one is turned white, so exactly
			// one crumb is highlighted.
			for (int i = 0; i < crumbItems.Count; i++)
			{
				crumbItems[i].ChangeCrumbColor(Color.black);
			}
			crumbItems[centeredId].ChangeCrumbColor(Color.white);
			// All three header panels are hidden first, and then at most one is shown below,
			// chosen by the runtime type of the template.
			OpenObj.SetActive(false);
			TeamObj.SetActive(false);
			ProTeamObj.SetActive(false);
			TeamBikeTemplate teamBikeTemplate = centeredBikeTemp as TeamBikeTemplate;
			ProBikeTemplate proBikeTemplate = centeredBikeTemp as ProBikeTemplate;
			// The pro check comes before the team check, so a template that casts to both types
			// gets the pro rider panel.
			if (proBikeTemplate != null)
			{
				ProTeamLogoTexture.mainTexture = Singleton<Images>.Instance.GetTexture("TeamLogo", centeredBikeTemp.BikeLogo);
				ProTeamLogoTexture.MakePixelPerfect();
				ProTeamNumberTexture.mainTexture = Singleton<Images>.Instance.GetTexture("Numbers", BikeTables.IxraLiaSeason + "_" + proBikeTemplate.RiderNumber);
				ProTeamFlagTexture.mainTexture = Singleton<Images>.Instance.GetTexture("Flags", proBikeTemplate.Nationality);
				ProTeamRiderNameLabel.text = "[/b]" + proBikeTemplate.FirstName + "[b] " + proBikeTemplate.LastName;
				ProTeamObj.SetActive(true);
				// Flag widget width is 155 for these two nationalities and 120 for all others,
				// with the height fixed at 62.
				if (proBikeTemplate.Nationality == "Italy" || proBikeTemplate.Nationality == "Spain")
				{
					ProTeamFlagTexture.GetComponent<UIWidget>().SetDimensions(155, 62);
				}
				else
				{
					ProTeamFlagTexture.GetComponent<UIWidget>().SetDimensions(120, 62);
				}
			}
			else if (teamBikeTemplate != null)
			{
				TeamLogoTexture.mainTexture = Singleton<Images>.Instance.GetTexture("TeamLogo", centeredBikeTemp.BikeLogo);
				TeamLogoTexture.MakePixelPerfect();
				TeamNameLabel.text = teamBikeTemplate.Name;
				BikeNameLabel.text = centeredBikeTemp.Name;
				TeamObj.SetActive(true);
			}
			else
			{
				bikeName.text = centeredBikeTemp.Name;
				// The brand texture key is built from the season prefix plus the lower-cased brand
				// with spaces removed.
				brandTexture.mainTexture = Singleton<Images>.Instance.GetTexture("BrandLogo", BikeTables.IxraLiaSeason + "_logo-" + centeredBikeTemp.Brand.ToLower().Replace(" ", string.Empty));
				brandTexture.MakePixelPerfect();
				OpenObj.SetActive(true);
			}
			topspeed.InitializeBlocks(centeredBikeTemp.MaxBraking);
			acceleration.InitializeBlocks(centeredBikeTemp.MaxAcceleration);
			handling.InitializeBlocks(centeredBikeTemp.MaxHandling);
			topspeed.SetLevel(centeredBikeTemp.Braking, 0.1f);
			acceleration.SetLevel(centeredBikeTemp.Acceleration, 0.1f);
			handling.SetLevel(centeredBikeTemp.Handling, 0.1f);
			buyInfo.SetActive(false);
			OwnedObj.SetActive(false);
			EquipObj.SetActive(centeredBikeTemp.IsOwnedByPlayer);
			// Prices and the buy panel are skipped in owned mode (0); in that mode only the equip
			// button state above applies.
			if (selectedBikeId != 0)
			{
				int itemIndex = BikeTables.itemList.FindIndex((BikeInfoTable o) => o.id == centeredBikeTemp.ID);
				// The sale applies only when the game-wide bikeSale flag is 1, the bike is not
				// owned and its category is "Pro Team".
				bool flag = Singleton<Game>.Instance.bikeSale == 1 && !centeredBikeTemp.IsOwnedByPlayer && centeredBikeTemp.Category == "Pro Team";
				diamondObj.SetActive(centeredBikeTemp.DiamondCost > 0 && !centeredBikeTemp.IsOwnedByPlayer);
				saleHeader.gameObject.SetActive(flag);
				diamondPrice.gameObject.SetActive(!flag);
				saleObj.gameObject.SetActive(flag);
				if (flag)
				{
					// Overwrites the template's diamond id and cost with the discounted ones, so a
					// later BuyUsingDiamonds charges the sale price through this same template.
					centeredBikeTemp.DiamondId = BikeTables.items[itemIndex].discountDiaEconomy;
					centeredBikeTemp.DiamondCost = BikeTables.items[itemIndex].discountDiamonds;
					// Builds three lines: the original diamond price struck through, the
					// translated "now", and the discounted price.
					saleObj.text = "  " + StrikeThrough(GameUtils.ConvertNumber(BikeTables.items[itemIndex].Diamonds)) + "\n" + Singleton<Game>.Instance.TranslateString("now") + "\n" + GameUtils.ConvertNumber(BikeTables.items[itemIndex].discountDiamonds);
				}
				else
				{
					diamondPrice.text = GameUtils.ConvertNumber(centeredBikeTemp.DiamondCost);
				}
				buyInfo.SetActive(!centeredBikeTemp.IsOwnedByPlayer);
				rookieCoinObj.SetActive(false);
				coinObj.SetActive(centeredBikeTemp.CoinCost > 0 && !centeredBikeTemp.IsOwnedByPlayer);
				coinPrice.text = GameUtils.ConvertNumber(centeredBikeTemp.CoinCost);
				// Open-category bikes show their coin price in the rookie coin widget instead of
				// the normal coin widget; the price value is the same CoinCost.
				if (coinObj.activeSelf && centeredBikeTemp.Category == "Open")
				{
					rookieCoinObj.SetActive(true);
					coinObj.SetActive(false);
					rookieCoinPrice.text = GameUtils.ConvertNumber(centeredBikeTemp.CoinCost);
				}
			}
			// Selects the first brand toggle whose lower-cased brand is a substring of the bike's
			// lower-cased brand; if none matches, the toggles are left as they are.
			BrandToggleList brandToggleList = brandToggles.Find((BrandToggleList o) => centeredBikeTemp.Brand.ToLower().Contains(o.brand.ToLower()));
			if (brandToggleList != null)
			{
				brandToggleList.SetThisToggle();
			}
		}
		catch (Exception exception)
		{
			Debug.LogError(exception);
		}
	}

	/// <summary>
	/// Moves the selection one item right and starts centring on it. The lock blocks further
	/// presses until GridCenterCheck runs. Example with 4 items and centeredId 2: the index becomes
	/// 3, the right arrow is hidden, and the stats are redrawn at once instead of waiting for the
	/// spring to finish.
	/// </summary>
	public void ScrollRight()
	{
		if (isLocked)
		{
			return;
		}
		isLocked = true;
		Transform transform = bikeItems[centeredId].transform;
		centeredId++;
		if (centeredId < bikeItems.Count)
		{
			transform = bikeItems[centeredId].transform;
		}
		RightArrow.SetActive(!(centeredId == bikeItems.Count - 1));
		LeftArrow.SetActive(!(centeredId == 0));
		centeredChild.CenterOn(transform);
		tempBikeItems = bikeItems[centeredId];
		centeredBikeTemp = bikeItems[centeredId].bikeTemp;
		Singleton<Bikes>.Instance.bikeShopDisplay = centeredBikeTemp;
		UpdateDisplayedStats();
	}

	/// <summary>
	/// Mirror of ScrollRight: it steps the index down by one, recomputes both arrows, centres on
	/// the new item and redraws the stats straight away.
	/// </summary>
	public void ScrollLeft()
	{
		if (isLocked)
		{
			return;
		}
		isLocked = true;
		Transform transform = bikeItems[centeredId].transform;
		centeredId--;
		if (centeredId > -1)
		{
			transform = bikeItems[centeredId].transform;
		}
		RightArrow.SetActive(!(centeredId == bikeItems.Count - 1));
		LeftArrow.SetActive(!(centeredId == 0));
		centeredChild.CenterOn(transform);
		tempBikeItems = bikeItems[centeredId];
		centeredBikeTemp = bikeItems[centeredId].bikeTemp;
		Singleton<Bikes>.Instance.bikeShopDisplay = centeredBikeTemp;
		UpdateDisplayedStats();
	}

	private void DisableArrow()
	{
		LeftArrow.SetActive(false);
		RightArrow.SetActive(false);
	}

	/// <summary>
	/// Hides both arrows and centres the grid on the first item whose brand contains the given text
	/// (case-sensitive). GridCenterCheck then reads the newly centred object to update the index,
	/// the arrows and the stats.
	/// </summary>
	public void FindBrand(string brand)
	{
		DisableArrow();
		Transform transform = null;
		for (int i = 0; i < bikeItems.Count; i++)
		{
			if (bikeItems[i].bikeTemp.Brand.Contains(brand))
			{
				transform = bikeItems[i].transform;
				break;
			}
		}
		centeredChild.CenterOn(transform);
		tempBikeItems = bikeItems[centeredId];
		centeredBikeTemp = bikeItems[centeredId].bikeTemp;
		GridCenterCheck();
	}

	/// <summary>
	/// Order matters here: the back button and the owned button are set from the equipped state
	/// before the list is rebuilt, and the animation callback is registered last so
	/// TransitionInCallback runs when the opening animation ends.
	/// </summary>
	public override void TransitionIn(Action callback = null)
	{
		CheckEquippedBike();
		if (helpbikebutton)
		{
			helpbikebutton.SetActive(true);
		}
		ownedBtn.gameObject.SetActive(Singleton<Bikes>.Instance.EquippedBikeId != -1);
		GenerateStoreItems();
		animatorObject.SetActive(true);
		if (animationCon == null)
		{
			animationCon = animatorObject.GetComponent<AnimationController>();
		}
		animationCon.AnimateBegin(true);
		animcallback = animatorObject.GetComponent<AnimatorCallback>();
		animcallback.SetCallback(TransitionInCallback);
		Singleton<Audio>.Instance.PlayTrack("SFX/PopUp");
	}

	/// <summary>
	/// Clears the animator callback so it fires only once, then sets the two toggles using the same
	/// EquippedBikeId test that GenerateStoreItems uses to pick the list.
	/// </summary>
	protected override void TransitionInCallback()
	{
		base.TransitionInCallback();
		animcallback.SetCallback(null);
		if (Singleton<Bikes>.Instance.EquippedBikeId == -1)
		{
			defaultBtn.value = false;
			altBtn.value = true;
		}
		else
		{
			defaultBtn.value = true;
			altBtn.value = false;
		}
	}

	public override void TransitionOut(Action callback)
	{
		base.TransitionOut(callback);
		if (helpbikebutton)
		{
			helpbikebutton.SetActive(false);
		}
	}

	/// <summary>
	/// A player with no equipped bike (EquippedBikeId -1) is shown the open list (mode 1); everyone
	/// else starts on the pro list (mode 3).
	/// </summary>
	protected override void GenerateStoreItems()
	{
		if (Singleton<Bikes>.Instance.EquippedBikeId == -1)
		{
			GenerateBikesList(1);
		}
		else
		{
			GenerateBikesList(3);
		}
	}

	/// <summary>
	/// Resets paging and selection state for list mode id, destroys the current items, and then
	/// loads the first page. ClearStoreItems removes the previous handler subscriptions before they
	/// are added again, so repeated calls keep a single subscription for each handler. The labels
	/// and stat bars show a loading state until the first page arrives.
	/// </summary>
	public void GenerateBikesList(int id)
	{
		coinObj.SetActive(false);
		diamondObj.SetActive(false);
		rookieCoinObj.SetActive(false);
		saleHeader.gameObject.SetActive(false);
		diamondPrice.gameObject.SetActive(false);
		saleObj.gameObject.SetActive(false);
		centeredId = -1;
		selectedBikeId = id;
		pageNo = 1;
		bikesTotal = -1;
		grid.repositionNow = true;
		grid.Reposition();
		ClearStoreItems();
		scrollview.onMomentumMove += new UIScrollView.OnDragNotification(GridCenterCheck);
		scrollview.onDragStarted += new UIScrollView.OnDragNotification(GenerateNextPage);
		centeredChild.onFinished += new SpringPanel.OnFinished(GridCenterCheck);
		bikeName.text = Singleton<Game>.Instance.TranslateString("loading_label");
		brandTexture.mainTexture = null;
		topspeed.SetLevel(0, 0.1f);
		acceleration.SetLevel(0, 0.1f);
		handling.SetLevel(0, 0.1f);
		GenerateNextPage();
	}

	/// <summary>
	/// Runs only when the view has scrolled past deviation, the last item is centred and no load is
	/// pending. On the first call after a reset, centeredId -1 equals bikeItems.Count - 1 = -1, so
	/// it passes. While the total is unknown or not reached, it fetches the next page and recurses
	/// from the callback, which keeps loading as long as the last item stays centred. Once all
	/// items are counted, it rebuilds from the cached lists instead; the generators start at
	/// bikeItems.Count, so only items not yet built are added.
	/// </summary>
	private void GenerateNextPage()
	{
		if (!(scrollview.transform.localPosition.x < deviation) || centeredId != bikeItems.Count - 1 || nextPageIsLoading)
		{
			return;
		}
		Singleton<Menu>.Instance.ShowProcessingPopup(true);
		nextPageIsLoading = true;
		if (bikesTotal == -1 || bikesCount < bikesTotal)
		{
			switch (selectedBikeId)
			{
			// Owned bikes are already held locally, so this branch needs no request;
			// PopulateOwnedGrid clears the loading flag before the recursive call, which lets that
			// call pass its guard.
			case 0:
				PopulateOwnedGrid(Singleton<Bikes>.Instance.ownedBikes, false);
				bikesTotal = Singleton<Bikes>.Instance.ownedBikesTotal;
				bikesCount = Singleton<Bikes>.Instance.ownedBikes.Count;
				if (bikesTotal == 1)
				{
					RightArrow.SetActive(false);
				}
				pageNo++;
				GenerateNextPage();
				Singleton<Menu>.Instance.ShowProcessingPopup(false);
				break;
			case 1:
				Singleton<Endpoints>.Instance.GetOpenBikeList(pageNo, 500, delegate
				{
					PopulateGrid(Singleton<Bikes>.Instance.openBikes, true);
					bikesTotal = Singleton<Bikes>.Instance.openBikesTotal;
					bikesCount = Singleton<Bikes>.Instance.openBikes.Count;
					Singleton<Bikes>.Instance.bikeShopDisplay = centeredBikeTemp;
					pageNo++;
					GenerateNextPage();
					Singleton<Menu>.Instance.ShowProcessingPopup(false);
					SetOwnedBikeId("open");
				}, delegate
				{
					// On a failed request only the popup is hidden; nextPageIsLoading stays true,
					// so no further page is requested until GenerateBikesList resets the state.
					Singleton<Menu>.Instance.ShowProcessingPopup(false);
				});
				break;
			case 2:
				Singleton<Endpoints>.Instance.GetTeamBikeList(pageNo, 500, delegate
				{
					PopulateGrid(Singleton<Bikes>.Instance.teamBikes, true);
					bikesTotal = Singleton<Bikes>.Instance.teamBikesTotal;
					bikesCount = Singleton<Bikes>.Instance.teamBikes.Count;
					Singleton<Bikes>.Instance.bikeShopDisplay = centeredBikeTemp;
					pageNo++;
					GenerateNextPage();
					Singleton<Menu>.Instance.ShowProcessingPopup(false);
					SetOwnedBikeId("team");
				}, delegate
				{
					Singleton<Menu>.Instance.ShowProcessingPopup(false);
				});
				break;
			case 3:
				Singleton<Endpoints>.Instance.GetProBikeList(pageNo, 500, delegate
				{
					PopulateGrid(Singleton<Bikes>.Instance.proBikes, true);
					bikesTotal = Singleton<Bikes>.Instance.proBikesTotal;
					bikesCount = Singleton<Bikes>.Instance.proBikes.Count;
					Singleton<Bikes>.Instance.bikeShopDisplay = centeredBikeTemp;
					pageNo++;
					GenerateNextPage();
					Singleton<Menu>.Instance.ShowProcessingPopup(false);
					SetOwnedBikeId("pro");
				}, delegate
				{
					Singleton<Menu>.Instance.ShowProcessingPopup(false);
				});
				break;
			}
			return;
		}
		switch (selectedBikeId)
		{
		case 0:
			PopulateOwnedGrid(Singleton<Bikes>.Instance.ownedBikes, false);
			break;
		case 1:
			PopulateGrid(Singleton<Bikes>.Instance.openBikes, true);
			break;
		case 2:
			PopulateGrid(Singleton<Bikes>.Instance.teamBikes, true);
			break;
		case 3:
			PopulateGrid(Singleton<Bikes>.Instance.proBikes, true);
			break;
		}
		Singleton<Menu>.Instance.ShowProcessingPopup(false);
	}

	/// <summary>
	/// Copies each owned bike's UserBikeId onto the shop templates with the same catalogue ID in
	/// the list for the given type, so EquipBike can send the player-specific id for a bike that is
	/// centred in the shop list.
	/// </summary>
	private void SetOwnedBikeId(string type)
	{
		for (int i = 0; i < Singleton<Bikes>.Instance.ownedBikes.Count; i++)
		{
			int iD = Singleton<Bikes>.Instance.ownedBikes[i].ID;
			int userBikeId = Singleton<Bikes>.Instance.ownedBikes[i].UserBikeId;
			switch (type)
			{
			case "open":
				CheckShopId(iD, userBikeId, Singleton<Bikes>.Instance.openBikes);
				break;
			case "team":
				CheckShopId(iD, userBikeId, Singleton<Bikes>.Instance.teamBikes);
				break;
			case "pro":
				CheckShopId(iD, userBikeId, Singleton<Bikes>.Instance.proBikes);
				break;
			}
		}
	}

	/// <summary>
	/// Three overloads are needed because List&lt;BikeTemplate&gt; does not accept a
	/// List&lt;TeamBikeTemplate&gt; or List&lt;ProBikeTemplate&gt;; each sets UserBikeId on every
	/// template whose ID matches.
	/// </summary>
	private void CheckShopId(int bikesId, int bikesUID, List<BikeTemplate> biketemplate)
	{
		for (int i = 0; i < biketemplate.Count; i++)
		{
			if (bikesId == biketemplate[i].ID)
			{
				biketemplate[i].UserBikeId = bikesUID;
			}
		}
	}

	private void CheckShopId(int bikesId, int bikesUID, List<TeamBikeTemplate> biketemplate)
	{
		for (int i = 0; i < biketemplate.Count; i++)
		{
			if (bikesId == biketemplate[i].ID)
			{
				biketemplate[i].UserBikeId = bikesUID;
			}
		}
	}

	private void CheckShopId(int bikesId, int bikesUID, List<ProBikeTemplate> biketemplate)
	{
		for (int i = 0; i < biketemplate.Count; i++)
		{
			if (bikesId == biketemplate[i].ID)
			{
				biketemplate[i].UserBikeId = bikesUID;
			}
		}
	}

	/// <summary>
	/// Copies the list so the generator indexes a snapshot; the template objects themselves are
	/// shared, so flag changes made during generation reach the singleton's lists.
	/// </summary>
	protected void PopulateOwnedGrid(List<BikeTemplate> bikeTempList, bool checkOwnership)
	{
		List<BikeTemplate> list = new List<BikeTemplate>(bikeTempList);
		GenerateOwnedBikes(bikeItems.Count, list, checkOwnership);
		nextPageIsLoading = false;
	}

	protected void PopulateGrid(List<BikeTemplate> bikeTempList, bool checkOwnership)
	{
		List<BikeTemplate> list = new List<BikeTemplate>(bikeTempList);
		GenerateAdditionalBikes(bikeItems.Count, list, checkOwnership);
		nextPageIsLoading = false;
	}

	/// <summary>
	/// Widens each team template into a List&lt;BikeTemplate&gt;, because generic lists cannot be
	/// passed where a list of the base type is expected.
	/// </summary>
	protected void PopulateGrid(List<TeamBikeTemplate> bikeTempList, bool checkOwnership)
	{
		List<BikeTemplate> list = new List<BikeTemplate>();
		foreach (TeamBikeTemplate bikeTemp in bikeTempList)
		{
			list.Add(bikeTemp);
		}
		GenerateAdditionalBikes(bikeItems.Count, list, checkOwnership);
		nextPageIsLoading = false;
	}

	/// <summary>
	/// Widens pro templates into the base type and leaves out any template whose ID is 12; pro
	/// items are built with the rider prefab through GenerateAdditionalRiders.
	/// </summary>
	protected void PopulateGrid(List<ProBikeTemplate> bikeTempList, bool checkOwnership)
	{
		List<BikeTemplate> list = new List<BikeTemplate>();
		foreach (ProBikeTemplate bikeTemp in bikeTempList)
		{
			if (bikeTemp.ID != 12)
			{
				list.Add(bikeTemp);
			}
		}
		GenerateAdditionalRiders(bikeItems.Count, list, checkOwnership);
		nextPageIsLoading = false;
	}

	/// <summary>
	/// Builds one carousel item and one crumb for each template from index count onward, using the
	/// rider prefab for pro templates and the bike prefab otherwise. No template is skipped here,
	/// so i always equals bikeItems.Count and the "000" name matches the list index. The item's
	/// state flag is IsOwnedByPlayer when checkOwnership is set and IsEquippedByPlayer otherwise.
	/// </summary>
	protected void GenerateOwnedBikes(int count, List<BikeTemplate> bikeInfo, bool checkOwnership)
	{
		for (int i = count; i < bikeInfo.Count; i++)
		{
			GameObject gameObject;
			if (bikeInfo[i] is ProBikeTemplate)
			{
				gameObject = UnityEngine.Object.Instantiate(riderPrefab, new Vector3(0f, -1000f, 0f), Quaternion.identity);
			}
			else
			{
				gameObject = UnityEngine.Object.Instantiate(bikePrefab, new Vector3(0f, -1000f, 0f), Quaternion.identity);
			}
			gameObject.transform.parent = grid.transform;
			gameObject.transform.localPosition = Vector3.zero;
			gameObject.transform.localScale = Vector3.one;
			gameObject.name = i.ToString("000");
			GameObject gameObject2 = UnityEngine.Object.Instantiate(crumbItemPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity);
			gameObject2.name = i.ToString("000");
			gameObject2.transform.parent = crumbGrid.transform;
			gameObject2.transform.localScale = Vector3.one;
			CrumbItem component = gameObject2.GetComponent<CrumbItem>();
			BikeItems component2 = gameObject.GetComponent<BikeItems>();
			component2.InitializeBikeItems(selectedBikeId, i, bikeInfo[i], checkOwnership ? bikeInfo[i].IsOwnedByPlayer : bikeInfo[i].IsEquippedByPlayer, true);
			bikeItems.Add(component2);
			crumbItems.Add(component);
			// Only the very first item (index 0) is centred here; later pages keep the current
			// centring.
			if (i == 0)
			{
				centeredChild.CenterOn(gameObject.transform);
			}
		}
		// The grids are repositioned after all items are added, and GridCenterCheck then picks up
		// whatever is centred.
		crumbGrid.repositionNow = true;
		grid.Reposition();
		GridCenterCheck();
	}

	/// <summary>
	/// Like GenerateOwnedBikes, but it skips catalogue entries whose table sortOrder is -1. For
	/// that reason the names use bikeItems.Count rather than i, which keeps each name equal to the
	/// item's index in bikeItems. Ownership and equipped flags are recomputed from ownedBikes and
	/// written onto the shared templates before each item is initialised.
	/// </summary>
	protected void GenerateAdditionalBikes(int count, List<BikeTemplate> bikeInfo, bool checkOwnership)
	{
		for (int i = count; i < bikeInfo.Count; i++)
		{
			BikeInfoTable bikeInfoTable = BikeTables.itemList.Find((BikeInfoTable o) => o.id == bikeInfo[i].ID);
			if (bikeInfoTable.sortOrder == -1)
			{
				continue;
			}
			GameObject gameObject = UnityEngine.Object.Instantiate(bikePrefab, new Vector3(0f, -1000f, 0f), Quaternion.identity);
			gameObject.transform.parent = grid.transform;
			gameObject.transform.localPosition = Vector3.zero;
			gameObject.transform.localScale = Vector3.one;
			gameObject.name = bikeItems.Count.ToString("000");
			GameObject gameObject2 = UnityEngine.Object.Instantiate(crumbItemPrefab, new Vector3(0f, -1000f, 0f), Quaternion.identity);
			gameObject2.name = bikeItems.Count.ToString("000");
			gameObject2.transform.parent = crumbGrid.transform;
			gameObject2.transform.localScale = Vector3.one;
			CrumbItem component = gameObject2.GetComponent<CrumbItem>();
			BikeItems component2 = gameObject.GetComponent<BikeItems>();
			BikeTemplate bikeTemplate = Singleton<Bikes>.Instance.ownedBikes.Find((BikeTemplate o) => o.ID == bikeInfo[i].ID);
			// A bike counts as owned exactly when a template with the same ID is in ownedBikes;
			// the equipped flag is copied only for owned bikes and left unchanged otherwise.
			bikeInfo[i].IsOwnedByPlayer = bikeTemplate != null;
			if (bikeTemplate != null)
			{
				bikeInfo[i].IsEquippedByPlayer = bikeTemplate.IsEquippedByPlayer;
			}
			component2.InitializeBikeItems(selectedBikeId, i, bikeInfo[i], checkOwnership ? bikeInfo[i].IsOwnedByPlayer : bikeInfo[i].IsEquippedByPlayer, true);
			bikeItems.Add(component2);
			crumbItems.Add(component);
			if (i == 0)
			{
				centeredChild.CenterOn(gameObject.transform);
			}
		}
		crumbGrid.repositionNow = true;
		grid.Reposition();
		GridCenterCheck();
	}

	/// <summary>
	/// Same flow as GenerateAdditionalBikes, including the sortOrder filter and naming by
	/// bikeItems.Count, but it builds each item from the rider prefab and turns the crumb grid on
	/// before repositioning.
	/// </summary>
	protected void GenerateAdditionalRiders(int count, List<BikeTemplate> bikeInfo, bool checkOwnership)
	{
		for (int i = count; i < bikeInfo.Count; i++)
		{
			BikeInfoTable bikeInfoTable = BikeTables.itemList.Find((BikeInfoTable o) => o.id == bikeInfo[i].ID);
			if (bikeInfoTable.sortOrder == -1)
			{
				continue;
			}
			GameObject gameObject = UnityEngine.Object.Instantiate(riderPrefab, new Vector3(0f, -1000f, 0f), Quaternion.identity);
			gameObject.transform.parent = grid.transform;
			gameObject.transform.localPosition = Vector3.zero;
			gameObject.transform.localScale = Vector3.one;
			gameObject.name = bikeItems.Count.ToString("000");
			GameObject gameObject2 = UnityEngine.Object.Instantiate(crumbItemPrefab, new Vector3(0f, 0f, 0f), Quaternion.identity);
			gameObject2.name = bikeItems.Count.ToString("000");
			gameObject2.transform.parent = crumbGrid.transform;
			gameObject2.transform.localScale = Vector3.one;
			CrumbItem component = gameObject2.GetComponent<CrumbItem>();
			BikeItems component2 = gameObject.GetComponent<BikeItems>();
			BikeTemplate bikeTemplate = Singleton<Bikes>.Instance.ownedBikes.Find((BikeTemplate o) => o.ID == bikeInfo[i].ID);
			bikeInfo[i].IsOwnedByPlayer = bikeTemplate != null;
			if (bikeTemplate != null)
			{
				bikeInfo[i].IsEquippedByPlayer = bikeTemplate.IsEquippedByPlayer;
			}
			component2.InitializeBikeItems(selectedBikeId, i, bikeInfo[i], checkOwnership ? bikeInfo[i].IsOwnedByPlayer : bikeInfo[i].IsEquippedByPlayer, true);
			bikeItems.Add(component2);
			crumbItems.Add(component);
			if (i == 0)
			{
				centeredChild.CenterOn(gameObject.transform);
			}
		}
		crumbGrid.enabled = true;
		crumbGrid.repositionNow = true;
		grid.Reposition();
		GridCenterCheck();
	}

	/// <summary>
	/// Destroys every item and crumb GameObject by shared index, clears both lists and removes all
	/// three centring and paging handlers, leaving the shop empty until GenerateBikesList runs
	/// again.
	/// </summary>
	protected override void ClearStoreItems()
	{
		for (int i = 0; i < bikeItems.Count; i++)
		{
			UnityEngine.Object.Destroy(bikeItems[i].gameObject);
			UnityEngine.Object.Destroy(crumbItems[i].gameObject);
		}
		bikeItems.Clear();
		crumbItems.Clear();
		scrollview.onMomentumMove -= new UIScrollView.OnDragNotification(GridCenterCheck);
		scrollview.onDragStarted -= new UIScrollView.OnDragNotification(GenerateNextPage);
		centeredChild.onFinished -= new SpringPanel.OnFinished(GridCenterCheck);
	}

	/// <summary>
	/// Opens the info screen matching the current list mode after publishing the centred template
	/// as bikeShopDisplay; mode 0 does nothing.
	/// </summary>
	public void BuyInfo()
	{
		Singleton<Audio>.Instance.PlayTrack("SFX/Neutral");
		switch (selectedBikeId)
		{
		case 0:
			break;
		case 1:
			Singleton<Bikes>.Instance.bikeShopDisplay = centeredBikeTemp;
			Singleton<Menu>.Instance.TransitionKeys("OpenBikeShopInfo", TransitionState.In);
			break;
		case 2:
			Singleton<Bikes>.Instance.bikeShopDisplay = centeredBikeTemp;
			Singleton<Menu>.Instance.TransitionKeys("TeamBikeShopInfo", TransitionState.In);
			break;
		case 3:
			Singleton<Bikes>.Instance.bikeShopDisplay = centeredBikeTemp;
			Singleton<Menu>.Instance.TransitionKeys("ProBikeShopInfo", TransitionState.In);
			break;
		}
	}

	/// <summary>
	/// The tutorial flag is cleared for a player without an equipped bike and set otherwise;
	/// CheckFirstTimeUser reads it after the purchase. The balance is checked against
	/// bikeShopDisplay, which GridCenterCheck and the scroll methods keep equal to the centred
	/// template. On success, the purchase uses the template's CoinId, and PurchaseBikeCallback
	/// follows.
	/// </summary>
	public void BuyUsingCoins()
	{
		if (Singleton<Bikes>.Instance.EquippedBikeId == -1)
		{
			SecurePrefs.DeleteKey("RiderShopFTUE");
		}
		else
		{
			SecurePrefs.SetInt("RiderShopFTUE", 1);
		}
		if (Singleton<Player>.Instance.PlayerCoins >= Singleton<Bikes>.Instance.bikeShopDisplay.CoinCost)
		{
			Singleton<Bikes>.Instance.bikeShopDisplay = centeredBikeTemp;
			Singleton<Menu>.Instance.ShowProcessingPopup(true);
			CheckFTUEBikePurchase();
			Singleton<Endpoints>.Instance.PurchaseBike(Singleton<Bikes>.Instance.bikeShopDisplay.ID, Singleton<Bikes>.Instance.bikeShopDisplay.CoinId, "Coins", PurchaseBikeCallback, delegate
			{
				Singleton<Menu>.Instance.ShowProcessingPopup(false);
			});
		}
		else
		{
			Singleton<Game>.Instance.canBuy("Coins", Singleton<Bikes>.Instance.bikeShopDisplay.CoinCost);
		}
	}

	/// <summary>
	/// Diamond counterpart of BuyUsingCoins; it charges DiamondId and DiamondCost, which
	/// UpdateDisplayedStats may have replaced with sale values.
	/// </summary>
	public void BuyUsingDiamonds()
	{
		if (Singleton<Bikes>.Instance.EquippedBikeId == -1)
		{
			SecurePrefs.DeleteKey("RiderShopFTUE");
		}
		else
		{
			SecurePrefs.SetInt("RiderShopFTUE", 1);
		}
		if (Singleton<Player>.Instance.PlayerDiamond >= Singleton<Bikes>.Instance.bikeShopDisplay.DiamondCost)
		{
			Singleton<Bikes>.Instance.bikeShopDisplay = centeredBikeTemp;
			Singleton<Menu>.Instance.ShowProcessingPopup(true);
			CheckFTUEBikePurchase();
			Singleton<Endpoints>.Instance.PurchaseBike(Singleton<Bikes>.Instance.bikeShopDisplay.ID, Singleton<Bikes>.Instance.bikeShopDisplay.DiamondId, "Diamonds", PurchaseBikeCallback, delegate
			{
				Singleton<Menu>.Instance.ShowProcessingPopup(false);
			});
		}
		else
		{
			Singleton<Game>.Instance.canBuy("Diamonds", Singleton<Bikes>.Instance.bikeShopDisplay.DiamondCost);
		}
	}

	/// <summary>
	/// In team mode, records before the purchase whether the player already owns a bike in the
	/// "Team" category. CheckFirstTimeUser uses this to show the info popup only when the player
	/// had no team bike before this purchase. In other modes withTeamBike keeps its last value.
	/// </summary>
	private void CheckFTUEBikePurchase()
	{
		if (selectedBikeId == 2)
		{
			int count = Singleton<Bikes>.Instance.ownedBikes.Count;
			withTeamBike = false;
			if (count > 0)
			{
				for (int i = 0; i < count; i++)
				{
					if (Singleton<Bikes>.Instance.ownedBikes[i].Category == "Team")
					{
						withTeamBike = true;
					}
				}
			}
		}
	}

	/// <summary>
	/// Refetches the page last loaded for the current mode (pageNo - 1, since pageNo is incremented
	/// after each load, e.g. 2 after the first page) so the cached templates reflect the new
	/// ownership. Success and failure both continue to ItemBoughtUpdated.
	/// </summary>
	private void PurchaseBikeCallback()
	{
		string name = Singleton<Bikes>.Instance.bikeShopDisplay.Name;
		string empty = string.Empty;
		string empty2 = string.Empty;
		if (Singleton<Bikes>.Instance.bikeShopDisplay is TeamBikeTemplate)
		{
			empty = ((TeamBikeTemplate)Singleton<Bikes>.Instance.bikeShopDisplay).Name;
		}
		if (Singleton<Bikes>.Instance.bikeShopDisplay is ProBikeTemplate)
		{
			empty2 = ((ProBikeTemplate)Singleton<Bikes>.Instance.bikeShopDisplay).Name;
		}
		switch (selectedBikeId)
		{
		case 0:
			Singleton<Endpoints>.Instance.UserBikes(ItemBoughtUpdated, ItemBoughtUpdated);
			break;
		case 1:
			Singleton<Endpoints>.Instance.GetOpenBikeList(pageNo - 1, 500, ItemBoughtUpdated, ItemBoughtUpdated);
			break;
		case 2:
			Singleton<Endpoints>.Instance.GetTeamBikeList(pageNo - 1, 500, ItemBoughtUpdated, ItemBoughtUpdated);
			break;
		case 3:
			Singleton<Endpoints>.Instance.GetProBikeList(pageNo - 1, 500, ItemBoughtUpdated, ItemBoughtUpdated);
			break;
		}
	}

	/// <summary>
	/// Treats the player as first-time when the stored flag is 0 or no bike is equipped. In that
	/// case it stores 1, hides the owned button and copies the equipped bike's image and upgrade
	/// counts into the player's rank entry, if one exists. After a team-bike purchase with no
	/// earlier team bike, the info popup is shown and navigation waits for CloseInfoPopUp; in every
	/// other case the menu moves on at once.
	/// </summary>
	private void CheckFirstTimeUser(Action callback = null)
	{
		if (SecurePrefs.GetInt("RiderShopFTUE", 0) == 0 || Singleton<Bikes>.Instance.EquippedBikeId == -1)
		{
			SecurePrefs.SetInt("RiderShopFTUE", 1);
			ownedBtn.gameObject.SetActive(false);
			RankList rankList = Singleton<SocialFeats>.Instance.rankList.Find((RankList o) => o.userId == Singleton<Player>.Instance.Id);
			if (rankList != null)
			{
				rankList.bikeImage = Singleton<Bikes>.Instance.equippedBike.ImageUrl;
				rankList.upgradesCount = Singleton<Bikes>.Instance.equippedBike.UpgradeCount;
				rankList.upgradesTotal = Singleton<Bikes>.Instance.equippedBike.TotalUpgrades;
			}
			if (callback != null)
			{
				callback();
			}
		}
		else
		{
			ownedBtn.gameObject.SetActive(true);
		}
		if (selectedBikeId == 2)
		{
			if (!withTeamBike)
			{
				InfoDylanObj.SetActive(true);
			}
			else
			{
				updateUserBike();
			}
		}
		else
		{
			updateUserBike();
		}
	}

	/// <summary>
	/// Closes the bike shop menu key and brings the main navigation back in.
	/// </summary>
	private void updateUserBike()
	{
		Singleton<Menu>.Instance.TransitionKeys("OpenBuyBikes", TransitionState.Out);
		Singleton<Menu>.Instance.TransitionKeys("MainNavBtn", TransitionState.In);
	}

	/// <summary>
	/// Looks up the refetched template for the centred bike in the list for the current mode and
	/// redraws the centred item as owned. It also hides every price widget and shows the owned
	/// marker. The screen refresh runs before the tournament list is updated; if mainScreens[3] is
	/// active when that update completes, the tournament selection screen is reopened.
	/// </summary>
	private void ItemBoughtUpdated()
	{
		BikeTemplate equippedBike = new BikeTemplate();
		switch (selectedBikeId)
		{
		case 0:
			equippedBike = Singleton<Bikes>.Instance.ownedBikes.Find((BikeTemplate o) => o.ID == centeredBikeTemp.ID);
			break;
		case 1:
			equippedBike = Singleton<Bikes>.Instance.openBikes.Find((BikeTemplate o) => o.ID == centeredBikeTemp.ID);
			break;
		case 2:
			equippedBike = Singleton<Bikes>.Instance.teamBikes.Find((TeamBikeTemplate o) => o.ID == centeredBikeTemp.ID);
			break;
		case 3:
			equippedBike = Singleton<Bikes>.Instance.proBikes.Find((ProBikeTemplate o) => o.ID == centeredBikeTemp.ID);
			break;
		}
		UpdateEquippedBike();
		tempBikeItems.InitializeBikeItems(tempBikeItems.id, tempBikeItems.itemIndex, equippedBike, true, true);
		buyInfo.SetActive(false);
		OwnedObj.SetActive(true);
		coinObj.SetActive(false);
		diamondObj.SetActive(false);
		rookieCoinObj.SetActive(false);
		CheckFirstTimeUser();
		Singleton<Tournament>.Instance.RemoveTournamentFromList(delegate
		{
			if (mainScreens[3].activeSelf)
			{
				Singleton<Menu>.Instance.TransitionKeys("TournamentSelect", TransitionState.In);
			}
		});
	}

	/// <summary>
	/// Does nothing if the centred bike's UserBikeId already matches the equipped bike. On success,
	/// the equipped bike is replaced and the checkmark and IsEquippedByPlayer flag are moved to the
	/// matching item in the grid. Matching uses reference equality on the template, so only the
	/// centred template object is marked.
	/// </summary>
	public void EquipBike()
	{
		if (centeredBikeTemp.UserBikeId == Singleton<Bikes>.Instance.equippedBike.UserBikeId)
		{
			return;
		}
		Singleton<Menu>.Instance.ShowProcessingPopup(true);
		Singleton<Endpoints>.Instance.EquipBike(centeredBikeTemp.UserBikeId, delegate
		{
			Singleton<Bikes>.Instance.equippedBike = centeredBikeTemp;
			BikeItems[] componentsInChildren = grid.GetComponentsInChildren<BikeItems>();
			foreach (BikeItems bikeItems in componentsInChildren)
			{
				bikeItems.checkmark.SetActive(false);
				if (bikeItems.bikeTemp == centeredBikeTemp)
				{
					bikeItems.checkmark.SetActive(true);
					bikeItems.bikeTemp.IsEquippedByPlayer = true;
				}
				else
				{
					bikeItems.bikeTemp.IsEquippedByPlayer = false;
				}
			}
			EquipObj.SetActive(false);
			Singleton<Menu>.Instance.ShowProcessingPopup(true);
			UpdateEquippedBike();
		}, delegate
		{
			Singleton<Menu>.Instance.ShowProcessingPopup(false);
		});
		// This loop runs after the EquipBike request call returns, whatever the outcome; it marks
		// as equipped only the owned bike whose UserBikeId matches, and nothing here undoes it if
		// the request fails.
		for (int i = 0; i < Singleton<Bikes>.Instance.ownedBikes.Count; i++)
		{
			Singleton<Bikes>.Instance.ownedBikes[i].IsEquippedByPlayer = false;
			if (Singleton<Bikes>.Instance.ownedBikes[i].UserBikeId == centeredBikeTemp.UserBikeId)
			{
				Singleton<Bikes>.Instance.ownedBikes[i].IsEquippedByPlayer = true;
			}
		}
	}

	/// <summary>
	/// Refreshes only the first active screen, checked in the order 0, 1, 2, 4. The two owned-bike
	/// pages are rebuilt in owned mode (0), and the other screens are re-entered through menu keys.
	/// If none is active, the processing popup is hidden instead.
	/// </summary>
	public void UpdateEquippedBike()
	{
		if (mainScreens[0].activeSelf)
		{
			Singleton<Menu>.Instance.TransitionKeys("HomePage", TransitionState.In);
			return;
		}
		if (mainScreens[1].activeSelf)
		{
			ownedBikesPage[0].GenerateBikesList(0);
			return;
		}
		if (mainScreens[2].activeSelf)
		{
			ownedBikesPage[1].GenerateBikesList(0);
			return;
		}
		if (mainScreens[4].activeSelf)
		{
			Singleton<Menu>.Instance.TransitionKeys("TournamentLeaderboard", TransitionState.In);
			return;
		}
		Singleton<Menu>.Instance.ShowProcessingPopup(false);
	}
}

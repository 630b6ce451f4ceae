/*
 * Builds a scrolling grid of bike items and equips whichever bike the user centers in the Bikes
 * singleton. GenerateBikesList clears old items, hooks the scroll and centering events, then calls
 * GenerateNextPage. GenerateNextPage fills the grid from all owned bikes or, in a tournament, from
 * the subset allowed by Tournament.CheckRestrictedBikes, after first making sure the equipped bike
 * belongs to that subset. Items are named by zero-padded index, so GridCenterCheck can map the
 * centered object back into bikeItems. ClearStoreItems destroys the items and removes the
 * handlers.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;

public class OwnedBikesDisplay : TournamentCheckController, IMenuTransition {
	[SerializeField]
	protected UIGrid grid;
	[SerializeField]
	protected GameObject bikePrefab;
	[SerializeField]
	protected GameObject riderPrefab;
	[SerializeField]
	protected UIScrollView scrollview;
	[SerializeField]
	protected UICenterOnChild centeredChild;
	[SerializeField]
	
	protected BikeTemplate centeredBikeTemp;

	

	[SerializeField]
	public List<BikeItems> bikeItems = new List<BikeItems>();

	public int numberOfItems = 500;

	/// <summary>
	/// Index into bikeItems of the centered item, or -1 before anything has been centered.
	/// </summary>
	[SerializeField]
	public int centeredId = -1;
	[SerializeField]
	protected int selectedBikeId;

	/// <summary>
	/// bikesTotal of -1 forces a load in GenerateNextPage; otherwise loading continues only while
	/// bikesCount is below bikesTotal.
	/// </summary>
	[SerializeField]
	protected int bikesTotal;

	[SerializeField]
	protected int bikesCount;

	[SerializeField]
	private float deviation;

	/// <summary>
	/// Removes the scroll handlers before base cleanup; onFinished is removed in ClearStoreItems.
	/// </summary>
	protected override void OnDisable() {
		scrollview.onMomentumMove -= GridCenterCheck;
		scrollview.onDragStarted -= GenerateNextPage;

		base.OnDisable();
	}

	/// <summary>
	/// Reads the centered object's name as an index, e.g. "007" gives 7. It returns early when the
	/// index is unchanged, so repeated momentum events do not re-equip. Otherwise it moves the
	/// IsEquippedByPlayer flag from the old equipped bike to the new one. Any exception is
	/// discarded: a non-numeric name leaves centeredId unchanged, but an out-of-range index has
	/// already updated it.
	/// </summary>
	protected virtual void GridCenterCheck() {
		if(centeredChild.centeredObject == null) {
			return;
		}

		try {
			int newCenterId = 0;
			
			newCenterId = int.Parse(centeredChild.centeredObject.name);

			if(centeredId != newCenterId) {
				centeredId = newCenterId;
			}
			else {
				return;
			}
		
			BikeItems bikeItem = bikeItems[(int)centeredId];
			centeredBikeTemp = bikeItem.bikeTemp;
			Singleton<Bikes>.Instance.equippedBike.IsEquippedByPlayer = false;
			centeredBikeTemp.IsEquippedByPlayer = true;
			Singleton<Bikes>.Instance.equippedBike = centeredBikeTemp;
			Singleton<Bikes>.Instance.EquippedBikeId = centeredBikeTemp.ID;
		}
		catch(Exception) {
		}
	}

	#region IMenuTransition implementation

	/// <summary>
	/// Items are cleared before the base transition runs, and centeredId is reset afterwards.
	/// </summary>
	public override void TransitionOut (System.Action callback)
	{
		ClearStoreItems();
		base.TransitionOut(callback);
		centeredId = -1;
	}

	#endregion

	public virtual void GenerateBikesList(int id) {
		Singleton<Menu>.Instance.ShowProcessingPopup(true);
		// With centeredId at -1 and bikeItems emptied, GenerateNextPage's test centeredId ==
		// bikeItems.Count - 1 becomes -1 == -1, so the first page can load.
		centeredId = -1;
		selectedBikeId = id;
		grid.repositionNow = true;
		grid.Reposition();
		ClearStoreItems();
		// ClearStoreItems has just removed these handlers, so calling this method again does not
		// stack duplicate subscriptions.
		scrollview.onMomentumMove += GridCenterCheck;
		scrollview.onDragStarted += GenerateNextPage;
		centeredChild.onFinished += GridCenterCheck;
		GenerateNextPage();
	}

	protected virtual void GenerateNextPage() {
		// Loads only when the scroll view's x position is below deviation and the last item is
		// centered.
		if (scrollview.transform.localPosition.x < deviation && centeredId == bikeItems.Count - 1) { 
			if(bikesTotal == -1 || bikesCount < bikesTotal) {
				if(Singleton<Game>.Instance.isTournament) {
					// CheckRestrictedBikes receives a copy, not ownedBikes itself.
					List<BikeTemplate> listData = new List<BikeTemplate>(Singleton<Bikes>.Instance.ownedBikes);
					List<BikeTemplate> checkData = new List<BikeTemplate>();
					checkData = Singleton<Tournament>.Instance.CheckRestrictedBikes(listData);

					// First pass: if the currently equipped owned bike is allowed (matched by
					// UserBikeId), it is re-equipped using the allowed list's instance x.
					bool found = false;

					for(int i=0; i < Singleton<Bikes>.Instance.ownedBikes.Count; i++) {
						foreach(BikeTemplate x in checkData) {
							if(Singleton<Bikes>.Instance.ownedBikes[i].UserBikeId == x.UserBikeId) {
								found = Singleton<Bikes>.Instance.ownedBikes[i].IsEquippedByPlayer;
								if(found) {
									Singleton<Bikes>.Instance.equippedBike.IsEquippedByPlayer = false;

									Singleton<Bikes>.Instance.equippedBike = x;
									Singleton<Bikes>.Instance.EquippedBikeId = x.ID;
									Singleton<Bikes>.Instance.equippedBike.IsEquippedByPlayer = true;
									break;
								}
							}
						}
						if(found){
							break;
						}
					}

					// Fallback: equip the first owned bike, in ownedBikes order, that is allowed.
					// If checkData is empty, the equipped bike stays as it was.
					if(!found) {
						for(int i=0; i < Singleton<Bikes>.Instance.ownedBikes.Count; i++) {
							foreach(BikeTemplate x in checkData) {
								if(Singleton<Bikes>.Instance.ownedBikes[i].UserBikeId == x.UserBikeId) {
									Singleton<Bikes>.Instance.equippedBike.IsEquippedByPlayer = false;
									found = true;
									Singleton<Bikes>.Instance.equippedBike = x;
									Singleton<Bikes>.Instance.EquippedBikeId = x.ID;
									Singleton<Bikes>.Instance.equippedBike.IsEquippedByPlayer = true;
									break;
								}
							}
							if(found){
								break;
							}
						}
					}
					
					PopulateOwnedGrid(checkData);
					// Setting both values to the allowed count sends later calls to the else
					// branch.
					bikesTotal = checkData.Count;
					bikesCount = checkData.Count;
				}
				else {
					PopulateOwnedGrid(Singleton<Bikes>.Instance.ownedBikes);
					bikesTotal = Singleton<Bikes>.Instance.ownedBikesTotal;
					bikesCount = Singleton<Bikes>.Instance.ownedBikes.Count;
				}



				// The recursive call normally stops at once: after adding 3 items, Count - 1 is 2
				// while centeredId is still -1. It only goes further when no items were added.
				GenerateNextPage();
				Singleton<Menu>.Instance.ShowProcessingPopup(false);
			}
			else {
				// Repeats the equip logic and repopulates the grid. PopulateOwnedGrid starts at
				// bikeItems.Count, so only entries beyond those already shown are added; e.g. 5
				// shown and 5 listed adds none, but centering still reruns.
				if(Singleton<Game>.Instance.isTournament) {
					List<BikeTemplate> listData = new List<BikeTemplate>(Singleton<Bikes>.Instance.ownedBikes);
					List<BikeTemplate> checkData = new List<BikeTemplate>();
					checkData = Singleton<Tournament>.Instance.CheckRestrictedBikes(listData);

					bool found = false;

					for(int i=0; i < Singleton<Bikes>.Instance.ownedBikes.Count; i++) {
						foreach(BikeTemplate x in checkData) {
							if(Singleton<Bikes>.Instance.ownedBikes[i].UserBikeId == x.UserBikeId) {
								found = Singleton<Bikes>.Instance.ownedBikes[i].IsEquippedByPlayer;
								if(found) {
									Singleton<Bikes>.Instance.equippedBike.IsEquippedByPlayer = false;
									
									Singleton<Bikes>.Instance.equippedBike = x;
									Singleton<Bikes>.Instance.EquippedBikeId = x.ID;
									Singleton<Bikes>.Instance.equippedBike.IsEquippedByPlayer = true;
									break;
								}
							}
						}
						if(found) {
							break;
						}
					}
					
					if(!found) {
						for(int i=0; i < Singleton<Bikes>.Instance.ownedBikes.Count; i++) {
							foreach(BikeTemplate x in checkData) {
								if(Singleton<Bikes>.Instance.ownedBikes[i].UserBikeId == x.UserBikeId) {
									Singleton<Bikes>.Instance.equippedBike.IsEquippedByPlayer = false;
									
									Singleton<Bikes>.Instance.equippedBike = x;
									Singleton<Bikes>.Instance.EquippedBikeId = x.ID;
									Singleton<Bikes>.Instance.equippedBike.IsEquippedByPlayer = true;
									found = true;
									break;
								}
							}
							if(found) {
								break;
							}
						}
					}
					
					PopulateOwnedGrid(checkData);
					Singleton<Menu>.Instance.ShowProcessingPopup(false);
				}
				else {
					PopulateOwnedGrid(Singleton<Bikes>.Instance.ownedBikes);
					Singleton<Menu>.Instance.ShowProcessingPopup(false);
				}
			}
		}
	}

	/// <summary>
	/// Works on a copy and creates items only for list entries at or after the current bikeItems
	/// count.
	/// </summary>
	protected void PopulateOwnedGrid(List<BikeTemplate> bikeTempList) {
		var list = new List<BikeTemplate>(bikeTempList);
		GenerateOwnedBikes(bikeItems.Count, list);
	}

	protected void PopulateGrid(List<BikeTemplate> bikeTempList) {
		var list = new List<BikeTemplate>(bikeTempList);
		GenerateAdditionalBikes(bikeItems.Count, list);
	}

	/// <summary>
	/// Team and pro templates are cast to BikeTemplate. Team bikes use bikePrefab, while pro bikes
	/// go through GenerateAdditionalRiders and use riderPrefab.
	/// </summary>
	protected void PopulateGrid(List<TeamBikeTemplate> bikeTempList) {
		List<BikeTemplate> bt = new List<BikeTemplate>();
		
		foreach (TeamBikeTemplate b in bikeTempList) {
			bt.Add((BikeTemplate)b);
		}
		
		GenerateAdditionalBikes(bikeItems.Count, bt);

	}

	protected void PopulateGrid(List<ProBikeTemplate> bikeTempList) {
		List<BikeTemplate> bt = new List<BikeTemplate>();
		
		foreach (ProBikeTemplate b in bikeTempList) {
			bt.Add((BikeTemplate)b);
		}
		
		GenerateAdditionalRiders(bikeItems.Count, bt);
	}

	/// <summary>
	/// Each item is created off-screen, parented to the grid and given a reset local position and
	/// scale. Its name is its index formatted "000", e.g. 12 gives "012". The last item whose ID
	/// matches the equipped bike is kept as the centering target.
	/// </summary>
	protected void GenerateOwnedBikes(int count, List<BikeTemplate> bikeInfo) {
		Transform t = null;
		for(int i = count; i < bikeInfo.Count; ++i) {
			GameObject bikeObject = GameObject.Instantiate(riderPrefab, new Vector3(0, -1000, 0), Quaternion.identity) as GameObject;
			bikeObject.transform.parent = grid.transform;
			bikeObject.transform.localPosition = Vector3.zero;
			bikeObject.transform.localScale = Vector3.one;
			bikeObject.name = i.ToString("000");

			BikeItems bikeItem = bikeObject.GetComponent<BikeItems>();
			bikeItem.InitializeBikeItems(selectedBikeId, i, bikeInfo[i],false, false);
			
			bikeItems.Add(bikeItem);
			if(bikeItem.bikeTemp.ID == Singleton<Bikes>.Instance.equippedBike.ID){
				t = bikeObject.transform;
			}

			grid.Reposition();
		}
		
		// Centering and the equipped-bike check wait until the end of the current frame instead of
		// running immediately.
		StartCoroutine(OwnedCenter(t));
	}

	IEnumerator OwnedCenter(Transform storedCenter){
		yield return new WaitForEndOfFrame();

		// If no item matched the equipped bike, centering is skipped but GridCenterCheck still
		// runs.
		if(storedCenter != null){
			centeredChild.CenterOn(storedCenter);
		}
		
		GridCenterCheck();		
	}

	protected void GenerateAdditionalBikes(int count, List<BikeTemplate> bikeInfo) {
		Transform t = null;
		for(int i = count; i < bikeInfo.Count; ++i) {
			GameObject bikeObject = GameObject.Instantiate(bikePrefab, new Vector3(0, -1000, 0), Quaternion.identity) as GameObject;
			bikeObject.transform.parent = grid.transform;
			bikeObject.transform.localPosition = Vector3.zero;
			bikeObject.transform.localScale = Vector3.one;
			
			bikeObject.name = i.ToString("000");
			
			BikeItems bikeItem = bikeObject.GetComponent<BikeItems>();
			bikeItem.InitializeBikeItems(selectedBikeId, i, bikeInfo[i],false, false);
			bikeItems.Add(bikeItem);
			if(bikeItem.bikeTemp.ID == Singleton<Bikes>.Instance.equippedBike.ID){
				t = bikeObject.transform;
			}
			if(t != null){
				Debug.LogError(t.name);
			}
			grid.Reposition();
		}
		// Unlike the owned path, this path centers and checks at once, in the same frame.
		centeredChild.CenterOn(t);
		GridCenterCheck();
	}
	
	protected void GenerateAdditionalRiders(int count, List<BikeTemplate> bikeInfo) {
		Transform t = null;
		for(int i = count; i < bikeInfo.Count; ++i) {
			GameObject bikeObject = GameObject.Instantiate(riderPrefab, new Vector3(0, -1000, 0), Quaternion.identity) as GameObject;
			bikeObject.transform.parent = grid.transform;
			bikeObject.transform.localPosition = Vector3.zero;
			bikeObject.transform.localScale = Vector3.one;
			bikeObject.name = i.ToString("000");
			
			BikeItems bikeItem = bikeObject.GetComponent<BikeItems>();
			bikeItem.InitializeBikeItems(selectedBikeId, i, bikeInfo[i], false, false);

			bikeItems.Add(bikeItem);
			if(bikeItem.bikeTemp.ID == Singleton<Bikes>.Instance.equippedBike.ID) {
				t = bikeObject.transform;
			}
			if(t != null) {
				Debug.LogError(t.name);
			}
			grid.Reposition();
		}
		
		centeredChild.CenterOn(t);
		GridCenterCheck();
	}

	/// <summary>
	/// The list is cleared immediately, even though Destroy takes effect later, so new item indices
	/// restart at 0.
	/// </summary>
	protected virtual void ClearStoreItems() {
		for(int i = 0; i < bikeItems.Count; i++) {
			Destroy(bikeItems[i].gameObject);
		}
		
		bikeItems.Clear();

		scrollview.onMomentumMove -= GridCenterCheck;
		scrollview.onDragStarted -= GenerateNextPage;
		centeredChild.onFinished -= GridCenterCheck;
		
	}

	public virtual void EquipCenteredBike(){
		
	}
}

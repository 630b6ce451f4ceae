/*
 * Builds the coin or diamond store grid from the store's item lists, with one instantiated prefab
 * for each item. The serialized id chooses the list: 1 for coins, 2 for diamonds. A flag on the
 * game singleton stops the grid from being built again until ClearStoreItems destroys the items
 * and resets that flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class CoinsStoreController : StoreItemsController, IMenuTransition
{
	[SerializeField] protected GameObject prefab;

	[SerializeField] protected GameObject CoinIcon;

	[SerializeField] protected GameObject DiamondIcon;

	[SerializeField] protected UILabel HeaderLabel;

	[SerializeField] protected UILabel[] LabelCoinsDiamonds;

	/// <summary>
	/// Only 1 and 2 are handled; any other value yields an empty list and no items.
	/// </summary>
	[SerializeField] private int id=1;

	[SerializeField] protected List<StoreItems> storedItems = new List<StoreItems>();

	protected override void GenerateStoreItems()
	{
		// storedOpened is shared game state, so a second call is skipped while any store built
		// this way is still open.
		if (Singleton<Game>.Instance.storedOpened)
		{
			return;
		}
		Singleton<Game>.Instance.storedOpened = true;

		grid.repositionNow = true;
		grid.Reposition();

		List<ItemInfo> storeItems = new List<ItemInfo>();
		
		if(id==1)
		{
			// Copied into a new list, so local changes do not touch the store's own list.
			storeItems = new List<ItemInfo>(Singleton<Store>.Instance.coinItems);
		}
		
		if(id ==2)
		{
			storeItems = new List<ItemInfo>(Singleton<Store>.Instance.diamondItems);
		}
		
		for (int i = 0; i < storeItems.Count; i++)
		{
			// Each item is created far below the view, then parented to the grid; the scale is
			// reset to one because parenting keeps the world scale.
			GameObject storeItemsObj = UnityEngine.Object.Instantiate(prefab, new Vector3(0f, -1000f, 0f), Quaternion.identity) as GameObject;
			storeItemsObj.transform.parent = grid.transform;
			storeItemsObj.transform.localScale = Vector3.one;
			StoreItems storeItemsCs = storeItemsObj.GetComponent<StoreItems>();
			storeItemsCs.InitializeStoreItem(id,i, storeItems[i]);
			storedItems.Add(storeItemsCs);
			
			// The header and icon are set inside the loop, so an empty list leaves them as they
			// were.
			if(id==1)
			{
				CoinIcon.SetActive(true);
				DiamondIcon.SetActive(false);
				HeaderLabel.text = Singleton<Game>.Instance.TranslateString("get_coins_label");
			}
			
			if(id== 2)
			{
				DiamondIcon.SetActive(true);
				CoinIcon.SetActive(false);
				HeaderLabel.text = Singleton<Game>.Instance.TranslateString("get_diamonds_label");
			}			
		}
		
		// A second Reposition lays out the items that were just added.
		grid.Reposition();		
	}

	
	protected override void ClearStoreItems()
	{
		Singleton<Game>.Instance.storedOpened = false;
		for (int i = 0; i < storedItems.Count; i++)
		{
			// Only tracked items are destroyed, and the list is then cleared so the next build
			// starts empty.
			Destroy(storedItems[i].gameObject);
		}
		storedItems.Clear();
	}

}

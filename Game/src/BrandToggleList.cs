/*
 * When clicked, passes a non-empty brand to the rider shop controller's FindBrand, then hides this
 * entry's own sprite and activates every sprite in otherSprite.
 */
using UnityEngine;

public class BrandToggleList : MonoBehaviour
{
	public string brand;

	public RiderShopController riderShopController;
	

	[SerializeField]
	UISprite[] otherSprite;
	
	[SerializeField]
	UISprite mySprite;
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

	public  void OnClick()
	{
		if(!string.IsNullOrEmpty(brand))
		{
			riderShopController.FindBrand(brand);
		}
		// This runs even when brand is empty, so the sprites still switch.
		SetThisToggle();
	}

	public void SetThisToggle()
	{
		if(mySprite.gameObject != null)
		{
			mySprite.gameObject.SetActive(false);
		}
		for( int i = 0; i < otherSprite.Length; i++)
		{
			if(otherSprite[i].gameObject != null)
			{
				otherSprite[i].gameObject.SetActive(true);
			}
		}

	}
}

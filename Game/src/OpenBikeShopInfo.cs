/*
 * Fills the bike shop panel from Bikes.Instance.bikeShopDisplay with its name, bike image, brand
 * logo and prices, after running the base transition. Both price groups start hidden and each
 * reappears only when its cost is above zero.
 */
using UnityEngine;
using System;


public class OpenBikeShopInfo : BikeShopInfo
{
	public override void TransitionIn(Action callback = null)
	{
		base.TransitionIn(callback);

		// Hiding first stops a price shown for an earlier bike from staying visible when this
		// bike's cost is zero.
		coins.SetActive(false);
		diamonds.SetActive(false);

		bikeName.text = Bikes.Instance.bikeShopDisplay.Name;
		bikeImage.mainTexture = Images.Instance.GetTexture("Bikes", Bikes.Instance.bikeShopDisplay.ImageUrl);
		bikeImage.MakePixelPerfect();
		// Builds the logo key from the lowercased brand with spaces removed, so "Big Wheel"
		// becomes "16_logo-bigwheel".
		brandImage.mainTexture = Images.Instance.GetTexture("BrandLogo", "16_logo-" + Bikes.Instance.bikeShopDisplay.Brand.ToLower().Replace(" ", string.Empty));
		brandImage.MakePixelPerfect();

		if (Bikes.Instance.bikeShopDisplay.CoinCost > 0)
		{
			coinCost.text = GameUtils.ConvertNumber(Bikes.Instance.bikeShopDisplay.CoinCost);
			coins.SetActive(true);
		}
		
		if (Bikes.Instance.bikeShopDisplay.DiamondCost > 0)
		{
			diamondCost.text = GameUtils.ConvertNumber(Bikes.Instance.bikeShopDisplay.DiamondCost);
			diamonds.SetActive(true);
		}
	}
}

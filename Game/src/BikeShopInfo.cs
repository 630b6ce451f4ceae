using UnityEngine;

/// <summary>
/// Base of the bike detail popups of the shop (opened by their keys OpenBikeShopInfo,
/// TeamBikeShopInfo and ProBikeShopInfo); the subclasses fill these widgets from
/// Bikes.bikeShopDisplay.
/// </summary>
public class BikeShopInfo : IxraLiaPopup {
	[SerializeField]
	protected UILabel bikeName;
	[SerializeField]
	protected UILabel bikeDesc;
	[SerializeField]
	protected UILabel coinCost;
	[SerializeField]
	protected UILabel diamondCost;
	[SerializeField]
	protected UITexture bikeImage;
	[SerializeField]
	protected UITexture brandImage;
	[SerializeField]
	protected GameObject coins;
	[SerializeField]
	protected GameObject diamonds;
}

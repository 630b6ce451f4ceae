using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player's bikes and the shop's lists: owned bikes, the Open, Team and Pro Team catalogues,
/// the equipped bike, the bike a tournament lends, and the sponsors.
/// </summary>
public class Bikes : Singleton<Bikes>
{
	public List<BikeTemplate> ownedBikes = new List<BikeTemplate>();
	public int ownedBikesTotal;
	public List<BikeTemplate> openBikes = new List<BikeTemplate>();
	public int openBikesTotal;
	public List<TeamBikeTemplate> teamBikes = new List<TeamBikeTemplate>();
	public int teamBikesTotal;
	public List<ProBikeTemplate> proBikes = new List<ProBikeTemplate>();
	public int proBikesTotal;

	BikeTemplate equipped;
	/// <summary>
	/// The player's profile (Player.UserInfo.equippedBike) is kept on the same bike.
	/// </summary>
	public BikeTemplate equippedBike
	{
		get { return equipped; }
		set
		{
			equipped = value;
			if (Singleton<Player>.Instance && Singleton<Player>.Instance.UserInfo != null)
				Singleton<Player>.Instance.UserInfo.equippedBike = value;
		}
	}
	/// <summary>
	/// The bike that was equipped when a tournament lent one; RemoveProvidedBike equips it again.
	/// </summary>
	public BikeTemplate storedEquippedBike;
	/// <summary>
	/// The bike the shop's info popups show.
	/// </summary>
	public BikeTemplate bikeShopDisplay;

	public int ProvidedBikeId;
	public int ProvidedUserBikeId;

	public List<SponsorInfo> sponsors = new List<SponsorInfo>();
	/// <summary>
	/// Never null, as the engine's serializer leaves it: a blank sponsor until one is chosen or read from the bike.
	/// </summary>
	public SponsorInfo selectedSponsor = new SponsorInfo(new Dictionary<string, object>());

	public delegate void UpdateEquippedBikeId(int value);
	static public event UpdateEquippedBikeId updateEquippedBikeId = null;

	private int equippedBikeId = -1;

	/// <summary>
	/// -1 means no bike is equipped. Listeners hear every assignment, so requests that send the
	/// equipped bike's id keep it current.
	/// </summary>
	public int EquippedBikeId
	{
		get { return equippedBikeId; }
		set
		{
			equippedBikeId = value;
			if (updateEquippedBikeId != null)
			{
				updateEquippedBikeId(value);
			}
		}
	}

	/// <summary>
	/// Takes a lent tournament bike out of the owned bikes and equips the bike that was equipped
	/// before the loan. Does nothing when no bike is lent.
	/// </summary>
	public void RemoveProvidedBike()
	{
		if (ProvidedBikeId == 0 && ProvidedUserBikeId == 0)
			return;

		ownedBikes.RemoveAll(o => o.ID == ProvidedBikeId && o.UserBikeId == ProvidedUserBikeId);
		ProvidedBikeId = 0;
		ProvidedUserBikeId = 0;

		if (storedEquippedBike != null)
		{
			equippedBike = storedEquippedBike;
			storedEquippedBike = null;
		}
	}

	/// <summary>
	/// Shows the rider of the bike: the texture named by the catalogue row's rider image, found in
	/// the loaded rider images first, otherwise in Resources. Leaves the texture alone for a bike
	/// that is not in the catalogue.
	/// </summary>
	public void LoadRiderTextureFromAnywhere(UITexture tex, BikeTemplate bike)
	{
		if (tex == null || bike == null)
			return;

		BikeInfoTable info = BikeTables.itemList.Find(o => o.id == bike.ID);
		if (info == null)
			return;

		Images images = Singleton<Images>.Instance;
		Texture2D texture = null;
		if (images != null)
		{
			Images.texturesdata loaded = images.Riders.Find(o => o.name == info.rider_image_url && o.texture != null);
			texture = (loaded != null) ? loaded.texture : images.GetTexture("Riders", info.rider_image_url);
		}
		else
		{
			texture = Resources.Load("BikesAndRiders/Riders/" + info.rider_image_url) as Texture2D;
		}
		tex.mainTexture = texture;
	}
}

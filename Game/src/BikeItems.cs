using UnityEngine;

/// <summary>
/// One card of a bike carousel. It remembers the list it belongs to (id), its place in that list
/// and its bike, and shows the bike's image and the card's checkmark.
/// </summary>
public class BikeItems : MonoBehaviour
{
	public int id;
	public int itemIndex;
	public BikeTemplate bikeTemp;
	public GameObject checkmark;

	[SerializeField]
	private UITexture bikeImage;

	/// <summary>
	/// isMarked shows the checkmark; the shop passes the owned or the equipped flag, whichever its
	/// list marks, and the garage passes false. isShop tells the shop's cards from the garage's;
	/// both look the same.
	/// </summary>
	public void InitializeBikeItems(int id, int itemIndex, BikeTemplate bike, bool isMarked, bool isShop)
	{
		this.id = id;
		this.itemIndex = itemIndex;
		bikeTemp = bike;

		checkmark.SetActive(isMarked);

		if (bikeImage && Singleton<Images>.Instance)
		{
			bikeImage.mainTexture = Singleton<Images>.Instance.GetTexture("Bikes", bike.ImageUrl);
		}
	}
}

using UnityEngine;

/// <summary>
/// The name plate of the bike shown on a screen.
/// </summary>
public class BikeDetails : MonoBehaviour
{
	[SerializeField]
	private UILabel bikeName;

	public void InitializeBikeDetails(BikeTemplate bike)
	{
		bikeName.text = (bike != null && bike.Name != null) ? bike.Name : string.Empty;
	}
}

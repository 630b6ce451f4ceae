/*
 * Shows one row of a world standings table from a five-element object array.
 */
using UnityEngine;

public class WorldStandingItem : MonoBehaviour {

	[SerializeField]
	private UILabel posLabel;
	[SerializeField]
	private UILabel riderLabel;
	[SerializeField]
	private UILabel bikeLabel;
	[SerializeField]
	private UILabel nationLabel;
	[SerializeField]
	private UILabel pointsLabel;

	private string pos,rider,bike,nation,points;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Expects position, rider, bike, nation and points at indexes 0 to 4; fewer entries or a null
	/// element throws.
	/// </summary>
	public void SetITem(object[] setObj)
	{
		pos = setObj[0].ToString();
		rider = setObj[1].ToString();
		bike = setObj[2].ToString();
		nation = setObj[3].ToString();
		points = setObj[4].ToString();

		posLabel.text = pos;
		riderLabel.text = rider;
		bikeLabel.text = bike;
		nationLabel.text = nation;
		pointsLabel.text = points;
	}
}

using UnityEngine;

public class resultPosStatItem : MonoBehaviour {

	[SerializeField] private UILabel leftLabel;
	[SerializeField] private UILabel rightLabel;

	private string leftside;
	private string rightside;

	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {	
	}

	/// <summary>
	/// Needs at least two elements. A null element throws NullReferenceException on ToString.
	/// </summary>
	void SetUpStatItem(object[] setObj) {
		leftside = setObj[0].ToString();
		rightside = setObj[1].ToString();	

		leftLabel.text = leftside;
		rightLabel.text = rightside;
	}
}

using UnityEngine;

public class OpenChallengeFriend : MonoBehaviour {
	[SerializeField]
	private ChallengeFriendController challengefriendcontroller;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable () {
		// Runs on every enable, always with the fixed arguments 10000 and "Valencia".
		challengefriendcontroller.OpenChallenge (10000, "Valencia");

	}
}

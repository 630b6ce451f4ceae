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
		challengefriendcontroller.OpenChallenge (Singleton<Game>.Instance.LastRaceScore, Singleton<Game>.Instance.CircuitName (Singleton<Game>.Instance.CircuitId));

	}
}

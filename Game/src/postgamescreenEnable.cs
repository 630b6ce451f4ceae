using UnityEngine;

public class postgamescreenEnable : MonoBehaviour {

	[SerializeField] private PostGameController postgame;
	
	private bool isStart;

	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {	
	}

	/// <summary>
	/// The post-race animation restarts on every enable, not only the first.
	/// </summary>
	void OnEnable() {
		postgame.StartPostRaceAnimation();
	}
}

/*
 * Loops a scrolling panel. On each enable, or whenever go's local y reaches 4100, ResetMe hides
 * go, zeroes the panel clip offset and moves the panel to y -900. After 0.1 s it shows go again,
 * restarts its position tween and places it at origPos. The drag methods only log.
 */
using UnityEngine;
using System.Collections;

public class resetPosition : MonoBehaviour {

	[SerializeField] private Vector3 origPos;
	[SerializeField] private GameObject go;
	[SerializeField] UIScrollView scrollview;
	[SerializeField] TweenPosition tweenposition;
	[SerializeField] BoxCollider2D boxcollider;
	[SerializeField] private UIPanel panel;
	SpringPanel springpanel;

	// Use this for initialization
	void Start () {	
		
	}
	
	// Update is called once per frame
	void Update () {
	
		if(gameObject.activeSelf) {
			// The 4100 threshold is checked every frame while the object is active, which sends go
			// back to its start once it has travelled far enough.
			if(go.transform.localPosition.y >= 4100f) {
				ResetMe();
			}
		}

	}

	void OnEnable() {
		ResetMe();
	}

	void OnDisable() {
	}

	IEnumerator delayPosition() {
		yield return new WaitForSeconds(0.1f);
		go.SetActive(true);
		
		// The tween is restarted from its beginning before origPos is assigned, so each cycle
		// replays the same movement.
		tweenposition.ResetToBeginning();
		tweenposition.PlayForward();

		go.transform.localPosition = origPos;

	}

	void ResetMe() {
		go.SetActive(false);
		panel.clipOffset = new Vector2(0f, 0f);
		panel.gameObject.transform.localPosition = new Vector3(0,-900f,0);
		StartCoroutine(delayPosition());
	}

	public void CheckDragging() {
		Debug.Log("DRAG");
	}
	
	public void FinishDragging() {
		Debug.Log("finish");
	}
	
	public void StartDragging() {
		Debug.Log("start");
	}
}

/*
 * Drives the in-race stuck meter HUD. It includes a progress bar, an up or down arrow with a
 * number, and flying coin effects. Elements are shown and hidden by scaling them to one or zero,
 * not by deactivating them. The unused arrow is pushed off screen to x -2000.
 */
using UnityEngine;
using System.Collections;

public class StuckMeterController : MonoBehaviour {
	[SerializeField] GameObject stuckmeterbarObj;
	[SerializeField] GameObject arrowObj;
	[SerializeField] UIProgressBar progressbar;
	[SerializeField] UILabel label;

	[SerializeField] GameObject UpObj;
	[SerializeField] GameObject DownObj;

	Vector3 orig1;
	Vector3 orig2;

	[SerializeField] GameObject coinPrefab;
	[SerializeField] GameObject coinDestination;

	void Start () {
		// The original positions are cached here, so ShowArrow depends on Start having run.
		orig1 = UpObj.transform.localPosition;
		orig2 = DownObj.transform.localPosition;
	}

	void Update () {
	}

	void OnEnable () {
	}

	public void ShowStuckMeterBar (bool isShow, float num) {
		ScaleObj (stuckmeterbarObj, isShow);

		// A hidden bar is reset to empty. Shown values are clamped to the range 0 to 1.
		if (!isShow) { num = 0; }
		progressbar.value = Mathf.Clamp (num, 0f, 1f);
	}
	public void ShowArrow (bool isShow, bool isUP = true, int num = 0) {
		ScaleObj (arrowObj, isShow);

		OffScreenObj (UpObj, (!isUP ? new Vector3 (-2000f, orig1.y, orig1.z) : orig1));
		OffScreenObj (DownObj, (isUP ? new Vector3 (-2000f, orig2.y, orig2.z) : orig2));

		label.text = num.ToString ();
	}

	void ScaleObj (GameObject go, bool isScale) {
		Vector3 theScale = Vector3.zero;
		if (isScale) {
			theScale = Vector3.one;
		}

		go.transform.localScale = theScale;
	}

	void OffScreenObj (GameObject go, Vector3 pos) {
		go.transform.localPosition = pos;
	}

	public void ShowCoins () {

		// Tournaments whose rules contain "no_coins" spawn no coins.
		if (Singleton<Game>.Instance.isTournament && Singleton<Tournament>.Instance.selectedTournament.rulesModification.Contains ("no_coins")) {
			return;
		}
		StartCoroutine (delayShowCoins (10));
	}

	public void ShowCoins (int num) {

		if (Singleton<Game>.Instance.isTournament && Singleton<Tournament>.Instance.selectedTournament.rulesModification.Contains ("no_coins")) {
			return;
		}
		StartCoroutine (delayShowCoins (num));
	}

	IEnumerator delayShowCoins (int num) {
		// One coin is spawned every 0.05 s, so the default 10 coins take about 0.5 s. Each coin is
		// parented to this object and aimed at coinDestination.
		for (int i = 0; i < num; i++) {
			yield return new WaitForSeconds (0.05f);
			GameObject go = NGUITools.AddChild (this.gameObject, coinPrefab);
			FlyCoins fc = go.GetComponent<FlyCoins> ();
			fc.SetCoins (coinDestination);
		}
	}
}

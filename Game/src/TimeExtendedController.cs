using System.Collections;
using UnityEngine;

/// <summary>
/// The "time extended" banner of the race HUD. GameplayHUDController scales TimeExtObj up to show
/// it; the coroutine scales it back to zero after showTime seconds.
/// </summary>
public class TimeExtendedController : MonoBehaviour {
	public GameObject TimeExtObj;
	[SerializeField]
	private float showTime = 2f;

	public IEnumerator delayAnimateTimeExtended(bool isShow) {
		if (isShow) {
			yield return new WaitForSeconds(showTime);
			TimeExtObj.transform.localScale = Vector3.zero;
		}
	}
}

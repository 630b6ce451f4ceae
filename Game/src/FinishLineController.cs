/*
 * Shows the race result overlay in one of two modes: a finishing position with an optional trophy,
 * or a final score. Each public entry point first parks its panels off-screen at x = ±1000. It
 * then turns on the overlay, drops the background alpha to 0.1 and picks the FinishObj or EndObj
 * group. Next it tweens the panels back to x = 0 over 0.5 s and starts delayDim. delayDim fades
 * the background and later reveals postgameObj. finishObj and FinishObj are separate fields: the
 * lowercase one is switched on in both modes, while the capitalised one is only on for the
 * position mode.
 */
using UnityEngine;
using System.Collections;

public class FinishLineController : MonoBehaviour {
	public GameObject finishObj;
	public UISprite trophySprite;
	public UILabel finalPosLAbel;
	public UISprite background;

	public GameObject upperObj;
	public GameObject lowerObj;

	public GameObject postgameObj;

	public GameObject FinishObj;
	public GameObject EndObj;

	public GameObject upperEndObj;
	public GameObject centerEndObj;
	public GameObject lowerEndObj;

	public UILabel finalScoreLbel;
	

	void Start () {
	
	}

	
	void Update () {
	
	}

	public void ShowEnd(string score){
		// Only x is changed; y and z are kept. Upper and lower start at -1000 and center at +1000,
		// so the later tweens to x = 0 slide them in from opposite sides.
		Vector3 upperPos = upperEndObj.transform.localPosition;
		upperPos.x = -1000f;
		
		Vector3 centerPos = centerEndObj.transform.localPosition;
		centerPos.x = +1000f;

		Vector3 lowerPos = lowerEndObj.transform.localPosition;
		lowerPos.x = -1000f;

		upperEndObj.transform.localPosition = upperPos;
		centerEndObj.transform.localPosition = centerPos;
		lowerEndObj.transform.localPosition = lowerPos;

		finishObj.SetActive(true);

		// Starts almost transparent so that delayDim can fade it up to 0.6.
		background.alpha = 0.1f;
		
		FinishObj.SetActive(false);
		EndObj.SetActive(true);

		finalScoreLbel.text = score;
		
		// The positions must be written before this call, because NGUI's TweenPosition.Begin
		// tweens from the object's current localPosition.
		AnimateEnd();
		StartCoroutine(delayDim());
	}

	public void ShowFinalPosition(string pos){
		// Upper comes in from the left and lower from the right, each ending at x = 0 in
		// AnimateFinish.
		Vector3 upperPos = upperObj.transform.localPosition;
		upperPos.x = -1000f;
		
		Vector3 lowerPos = lowerObj.transform.localPosition;
		lowerPos.x = +1000f;

		upperObj.transform.localPosition = upperPos;
		lowerObj.transform.localPosition = lowerPos;

		finishObj.SetActive(true);

		background.alpha = 0.1f;
		
		FinishObj.SetActive(true);
		EndObj.SetActive(false);

		finalPosLAbel.text = pos;
		
		AnimateFinish();
		// pos is the same text shown in finalPosLAbel; only the first three places get a trophy.
		TrophyImage(pos);
		StartCoroutine(delayDim());
	}


	void AnimateFinish(){
		Vector3 upperPos = upperObj.transform.localPosition;
		upperPos.x = 0f;
		
		Vector3 lowerPos = lowerObj.transform.localPosition;
		lowerPos.x = 0f;

		// Each target keeps the panel's current y and z and moves x to 0 with a 0.5 s ease-in-out.
		TweenPosition.Begin(upperObj, 0.5f, upperPos).method = UITweener.Method.EaseInOut;
		TweenPosition.Begin(lowerObj, 0.5f, lowerPos).method = UITweener.Method.EaseInOut;
	}

	void AnimateEnd(){
		Vector3 upperPos = upperEndObj.transform.localPosition;
		upperPos.x = 0f;
		
		Vector3 centerPos = centerEndObj.transform.localPosition;
		centerPos.x = 0f;

		Vector3 lowerPos = lowerEndObj.transform.localPosition;
		lowerPos.x = 0f;
		
		TweenPosition.Begin(upperEndObj, 0.5f, upperPos).method = UITweener.Method.EaseInOut;
		TweenPosition.Begin(centerEndObj, 0.5f, centerPos).method = UITweener.Method.EaseInOut;
		TweenPosition.Begin(lowerEndObj, 0.5f, lowerPos).method = UITweener.Method.EaseInOut;
	}

	/// <summary>
	/// Maps a position string to an atlas sprite name, for example "2nd" or "2" gives "trophy-2".
	/// Any other value, such as "4th" or an empty string, leaves the sprite hidden.
	/// </summary>
	void TrophyImage(string pos){
		trophySprite.gameObject.SetActive(false);

		string spriteName = string.Empty;
		switch (pos) {
			case "1":
			case "1st":
				spriteName = "trophy-1";
				trophySprite.gameObject.SetActive(true);
				break;
			case "2":
			case "2nd":
				spriteName = "trophy-2";
				trophySprite.gameObject.SetActive(true);
			break;
			case "3":
			case "3rd":
				spriteName = "trophy-3";
				trophySprite.gameObject.SetActive(true);
			break;
			default:
				trophySprite.gameObject.SetActive(false);
			break;
		}

		// activeSelf is true here only when one of the three cases matched, so spriteName is never
		// empty past this check.
		if(trophySprite.gameObject.activeSelf) {
			trophySprite.spriteName = spriteName;
			// Sizes the sprite to its atlas image before the scale is set. The sprite then pops
			// from 0.1 to full size over 0.5 s.
			trophySprite.MakePixelPerfect();

			trophySprite.gameObject.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
			TweenScale.Begin(trophySprite.gameObject, 0.5f, new Vector3(1f, 1f, 1f)).method = UITweener.Method.EaseInOut;
		}
	}

	/// <summary>
	/// The 1.2 s fade runs alongside the wait, so postgameObj appears 4.5 s after the coroutine
	/// starts.
	/// </summary>
	IEnumerator delayDim(){
		TweenAlpha.Begin(background.gameObject, 1.2f, 0.6f);

		// WaitForSeconds uses scaled time, so a Time.timeScale of 0 holds postgameObj back
		// indefinitely.
		yield return new WaitForSeconds(4.5f);

		postgameObj.SetActive(true);
	}
}

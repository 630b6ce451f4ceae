/*
 * Fills a stat bar segment by segment with alpha tweens. OnEnable caches the child sprites and
 * tweens and hides every segment. InitializeBlocks sets the cap and shows that many slots, both in
 * the sibling "StatsBarDiable" and among this object's own sprites. SetLevel clamps to the cap,
 * resets the tweens and plays the first setLevel fades.
 */
using UnityEngine;

public class StatBarTweener : MonoBehaviour {
	[SerializeField] TweenAlpha[] statLevels = new TweenAlpha[0];
	[SerializeField] private int setLevel;

	[SerializeField] private int ctr;
	EventDelegate eventDel;
	UISprite[] statLevelImage;

	/// <summary>
	/// -1 means no cap has been set yet, and SetLevel then skips clamping.
	/// </summary>
	[SerializeField] int totals = -1;
	[SerializeField] UISprite[] statLevelsMax = new UISprite[0];

	public bool isMax;
	
	public void InitializeBlocks(int total) {
		totals = total;
		Transform gObj = transform.parent.Find("StatsBarDiable");
		statLevelsMax = gObj.GetComponentsInChildren<UISprite>();
		
		for(int i = 0; i < statLevelsMax.Length; i++) {
			statLevelsMax[i].alpha = 0;
			if(i < total) {
				statLevelsMax[i].alpha = 1;
			}
		}

		// statLevelImage is filled in OnEnable, so InitializeBlocks depends on the object having
		// been enabled first.
		for(int i = 0; i < statLevelImage.Length; i++) {
			statLevelImage[i].alpha = 0;
			if(i < total) {
				statLevelImage[i].alpha = 1;
			}
		}

		if(statLevels == null) {
			statLevels = gameObject.GetComponentsInChildren<TweenAlpha>();
		}
	}
	
	void OnEnable() {
		statLevelImage = gameObject.GetComponentsInChildren<UISprite>();
		ctr = 0;
		statLevels = gameObject.GetComponentsInChildren<TweenAlpha>();
		ResetTween();
	}
	
	private void ResetTween(float duration = 0) {
		eventDel = new EventDelegate(PlayForward);		
		foreach(TweenAlpha a in statLevels) {
			a.ResetToBeginning();		
			a.duration = duration;		
			a.GetComponent<UISprite>().alpha = 0;				
		}
	}
	
	public bool SetLevel(int lvl, float duration = 0) {
		isMax = false;
		setLevel = lvl;
		if(totals != -1) {
			// Example: with totals 5, SetLevel(7) plays 5 fades and returns true, while
			// SetLevel(3) plays 3 and returns false.
			if(setLevel >= totals) {
				isMax = true;
				setLevel = totals;
			}
		}
		ctr = 0;
		ResetTween(duration);

		if(setLevel > -1) {
			PlayForward();
		}
		return isMax;
	}
	
	public void PlayForward() {
		// Plays tweens 0 through setLevel-1, so a level of 0 leaves every segment hidden.
		for(int i = 0; i < setLevel; i++) {
			{
				statLevels[i].PlayForward();
			}
		}	
	}
}

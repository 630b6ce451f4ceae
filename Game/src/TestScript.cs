/*
 * Scratch behaviour for level maths. CalculatePrevXp compounds an XP requirement. corAnimateLabel
 * counts a label up over time. Test works out a milestone bonus from the range between oldlevel
 * and level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class TestScript : MonoBehaviour {

	[SerializeField] private int level;
	[SerializeField] private int oldlevel;
	[SerializeField] private int bonus;
	[SerializeField] private UILabel label;

	// Use this for initialization
	void Start () {
		label.text = "0";

		ulong xp = CalculatePrevXp(100);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Starts at 1,000,000 and multiplies by 1.2 once per level above 1, truncating at each step:
	/// level 3 gives 1,200,000 and then 1,440,000. A level of 1 or below returns the base.
	/// </summary>
	public ulong CalculatePrevXp(int uLevel)
	{
		int lvlA = uLevel;//level at first
		ulong uBase = 1000000;//base xp for level 1
		ulong calcXP = 0;
		string levelLog = string.Empty;
		for(int i = 0; i < lvlA - 1; i++)
		{
			calcXP = (ulong) ((float)uBase * 1.2f);
			uBase = calcXP;
			levelLog += "Level: " + (i + 1) + " NextXP: " + calcXP + "\n";

        }
        Debug.Log(levelLog);
		return uBase;
    }
	
	void StringCounter(int initial, int num, UILabel label, System.Action callback = null) {
		StartCoroutine(corAnimateLabel(initial, num, label, callback));
	}
	
	/// <summary>
	/// t grows by half the frame time, so the count-up takes about two seconds; it lerps from 0
	/// regardless of initial, and the final text uses "n0" grouping.
	/// </summary>
	IEnumerator corAnimateLabel(int initial, int reward, UILabel label, System.Action callback = null) {
		float t = 0f;
		float curRewardValue = reward;

		int x = initial;


        if (reward > 0) {
			while(t < 1f) { 
				curRewardValue = Mathf.Lerp(0, reward, t);
				label.text = ((int)curRewardValue).ToString();
				t+= Time.deltaTime * 0.5f;
				yield return new WaitForEndOfFrame();
			} 

			Debug.Log("STOP");
        }

        label.text = reward.ToString("n0");


        if (callback != null) {
			callback();
		}
	}

	void Test() {
		int count = level - oldlevel;
		
		int currentLevel = oldlevel;
		int realTimeBonus = 0;
	


		// Walks each level gained and keeps the last multiple of 10 passed: from 28 to 41 the
		// result is 40, and with no multiple passed it stays 0.
		for(int i = 0; i < count; i++) {
			currentLevel++;
			Debug.Log("aNum: " + currentLevel) ;

			if(currentLevel % 10 == 0) {
				realTimeBonus = currentLevel;
			}		
			Debug.Log("tempLevel: " + realTimeBonus);
				

		}
		
		if(realTimeBonus > 0) {

			if(realTimeBonus % 10 == 0) {
				// Milestones up to 50 give their own value. Above 50, the parity of the leading
				// digit decides: 60 gives 40, 70 gives 50, and 100 (leading 1) gives 50.
				if(realTimeBonus <= 50) {
					//no Racer Card
					bonus = realTimeBonus;
				} else {

					string anumber = realTimeBonus.ToString();
					
					int leadingDigit = int.Parse(anumber.Substring(0,1));

					if(leadingDigit % 2 == 0) {
						//no Racer Card
						bonus = 40;
					} else {
						//got Racer Card
						bonus = 50;
					}
				} 
			}

		}
	}

}

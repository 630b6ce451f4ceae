/*
 * Animates the score multiplier display by lighting the glow sprites one at a time at a speed set
 * by the multiplier value. MultiplierAnimation maps the value to a speed and colour in bands three
 * wide. Update steps the lit sprite, and the coroutines offer a timed alternative.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;

public class MultiplierCenter : MonoBehaviour {


	[SerializeField]
	UISprite[] 	glowSprite;
	[SerializeField]
	UISprite[] 	stillSptire;
	[SerializeField]
	Color[] 	color;
	[SerializeField]
	float[]		speed;
	/// <summary>
	/// count indexes the next sprite to light, and tempcount accumulates seconds since the last
	/// step.
	/// </summary>
	int			count;
	float 		tempcount;
	[SerializeField]
	UILabel 	scoreLabel;
	[SerializeField]
	float currentspeed = 0.5f;

	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
		if(gameObject.activeSelf)
		{
			// An empty or "0" score pauses the cycle with the current sprite still lit.
			if( scoreLabel.text == string.Empty ||  scoreLabel.text == "0" ) return;
			
			tempcount += Time.deltaTime;
			if(tempcount >= currentspeed)
			{
				tempcount = 0;
				SetOff();
			
				// count runs 0..Length before resetting, and the clamp repeats the last sprite.
				// With four sprites the order is 0, 1, 2, 3, 3, then 0.
				glowSprite[Mathf.Clamp(count, 0, glowSprite.Length-1)].gameObject.SetActive(true);
				count++;
			
				if(count > glowSprite.Length)
				{
					count = 0;
				}
			}

		}
	}


	IEnumerator LoopColor()
	{
		yield return new WaitForSeconds(0.1f);

		float tempColorValue = 0f;
		MultiplierAnimation (tempColorValue);

		// Adds 0.1 every 0.9 s and rounds to one decimal so float drift does not skew the band
		// edges, e.g. 0.30000001 becomes 0.3.
		while (tempColorValue < 30) {
			yield return new WaitForSeconds (0.9f);
		
			tempColorValue+= 0.1f;
			MultiplierAnimation(Mathf.Round(tempColorValue * 10.0f) / 10.0f);
		}
	}

	/// <summary>
	/// Each band is three wide: below 3 uses index 0, [3,6) index 1, through [27,30) index 9, and
	/// 30 or more also uses index 9. A value of 7.5 uses index 2, so speed and color need ten
	/// entries.
	/// </summary>
	public void MultiplierAnimation(float num)
	{
		if(num < 3) 
		{
			currentspeed = speed[0];
			SetColor(color[0]);
		}
		else if(num >= 3 && num < 6) 
		{
			currentspeed = speed[1];
			SetColor(color[1]);
		}
		else if(num >= 6 && num < 9) 
		{
			currentspeed = speed[2];
			SetColor(color[2]);
		}
		else if(num >= 9 && num < 12) 
		{
			currentspeed = speed[3];
			SetColor(color[3]);
		}
		else if(num >= 12 && num < 15) 
		{
			currentspeed = speed[4];
			SetColor(color[4]);
		}
		else if(num >= 15 && num < 18) 
		{
			currentspeed = speed[5];
			SetColor(color[5]);
		}
		else if(num >= 18 && num < 21) 
		{
			currentspeed = speed[6];
			SetColor(color[6]);
		}
		else if(num >= 21 && num < 24) 
		{
			currentspeed = speed[7];
			SetColor(color[7]);
		}
		else if(num >= 24 && num < 27) 
		{
			currentspeed = speed[8];
			SetColor(color[8]);
		}
		else if(num >= 27 && num < 30) 
		{
			currentspeed = speed[9];
			SetColor(color[9]);
		}
		else if(num >= 30) 
		{
			currentspeed = speed[9];
			SetColor(color[9]);
		}
	}

	/// <summary>
	/// Lights each sprite in turn, waiting currentspeed between steps, then starts a fresh copy of
	/// itself to loop.
	/// </summary>
	IEnumerator AnimateGlowSprite()
	{
		for(int i = 0; i < glowSprite.Length; i++)
		{
			yield return new WaitForSeconds(currentspeed);
			SetOff();
			
			glowSprite[i].gameObject.SetActive(true);
		}
		StartCoroutine (AnimateGlowSprite ());
	}

	void SetOff()
	{
		for(int i = 0; i < glowSprite.Length; i++)
		{
			glowSprite[i].gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// The glow and still sprites share one tint.
	/// </summary>
	void SetColor(Color newcolor)
	{
		for(int i = 0; i < glowSprite.Length; i++)
		{
			glowSprite[i].color = newcolor;
		}
		for(int i = 0; i < stillSptire.Length; i++)
		{
			stillSptire[i].color = newcolor;
		}
	}
}

/*
 * Slides the pause, continue and time widgets out of view and keeps the button colliders off while
 * that animation runs. isAnimating guards against overlapping requests.
 */
using UnityEngine;
using System.Collections;

public class TimeUpController : MonoBehaviour {

	[SerializeField]
	private GameObject[] pauseObjs;
	[SerializeField]
	private GameObject[] ContinueObjs;
	[SerializeField]
	private GameObject[] TimeObjs;
	private bool isAnimating = false;

	[SerializeField]
	BoxCollider2D[] buttonsCollider;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Disables every button collider while isAnimating is true and enables them otherwise.
	/// </summary>
	void EnableBoxCollider() {
		for (int i = 0; i < buttonsCollider.Length; i++) {
			if(isAnimating) {
				buttonsCollider[i].enabled = false;
			}
			else {
				buttonsCollider[i].enabled = true;
			}
		}
	}

	public void AnimatePauseObj(bool isExit)
	{
		// A call made while an animation is running is dropped.
		if(isAnimating) {
			return;
		}
		isAnimating = true;
		EnableBoxCollider();
		StartCoroutine(delayAnimatePauseObj(isExit));
	}

	IEnumerator delayAnimatePauseObj(bool isExit)
	{

		if(isExit)
		{
			for(int i=0; i<pauseObjs.Length; i++)
			{
				TweenPosition.Begin(pauseObjs[i], 0.2f, new Vector3(0f, -200f, 0f));
			}
			for(int i=0; i<ContinueObjs.Length; i++)
			{
				TweenPosition.Begin(ContinueObjs[i], 0.2f, new Vector3(0f, 300f, 0f));
			}
			for(int i=0; i<TimeObjs.Length; i++)
			{
				TweenPosition.Begin(TimeObjs[i], 0.2f, new Vector3(-30f, -300f, 0f));
			}
			
			// Waits slightly longer than the 0.2 s tweens before the buttons work again.
			yield return new WaitForSeconds(0.3f);
			isAnimating = false;
			EnableBoxCollider();
		}
		else
		{
			// Without exit nothing moves; the flag and the colliders are just restored.
			isAnimating = false;
			EnableBoxCollider();
		}

	}
}

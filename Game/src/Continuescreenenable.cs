/*
 * Each time its object is enabled, it starts either the time-up-only screen or the animated
 * continue offer, and stops it on disable.
 */
using UnityEngine;
using System.Collections;

public class Continuescreenenable : MonoBehaviour {
	
	[SerializeField]
	private ContinueController ContinueGame;
	
	public bool isTimesUpOnly;
	
	private void Start()
	{
		
	}
	
	private void Update()
	{
		
	}
	
	private void OnEnable()
	{
		if(isTimesUpOnly)
		{
			ContinueGame.ShowTimeUp();
		}
		else
		{
			StartCoroutine(ContinueGame.delayAnimatePauseObj(true));
			// Subscribes to coin and diamond updates 0.1 s after enabling; OnDisable unsubscribes
			// and stops the countdown.
			StartCoroutine(delayOnDelegates());
		}
	}
	
	private IEnumerator delayOnDelegates()
	{
		yield return new WaitForSeconds(0.1f);
		ContinueGame.ONDelegates();
	}
	
	private void OnDisable()
	{
		ContinueGame.OffDelegates();
		ContinueGame.StopTimer();
	}
}

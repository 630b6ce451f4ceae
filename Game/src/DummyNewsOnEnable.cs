/*
 * Each time it is enabled, waits 0.1 s and then switches the DummyNews toggle on.
 */
using UnityEngine;
using System.Collections;

public class DummyNewsOnEnable : MonoBehaviour {
	public DummyNews dummynews;
	
	void Start()
	{
		
	}
	
	void Update()
	{
		
	}
	
	void OnEnable()
	{
		StartCoroutine(delayNews());
	}
	
	private IEnumerator delayNews()
	{
		yield return new WaitForSeconds(.1f);
		dummynews.toggle.value = true;
	}
	
}

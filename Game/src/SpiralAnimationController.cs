/*
 * Sets the object's local rotation to zero about every axis when it starts.
 */
using UnityEngine;

public class SpiralAnimationController : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		Rotate1();
	}
	
	private void Rotate1()
	{
		transform.localRotation = Quaternion.Euler(new Vector3(0f,0f,0f));
	}
	
	private void Rotate2()
	{
	}
}

using UnityEngine;

/// <summary>
/// Has no fields or behaviour; attaching it changes nothing at runtime.
/// </summary>
public class seasonPosStatItem : MonoBehaviour {

	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {	
	}
}

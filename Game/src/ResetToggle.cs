using UnityEngine;
using System.Collections;

public class ResetToggle : MonoBehaviour {

	[SerializeField] UIToggle[] toggle;

	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {	
	}

	void OnEnable() {
		StartCoroutine(delayToggle());
	}

	/// <summary>
	/// Runs 0.1 s after each enable. Only the first toggle is switched on, and an empty array does
	/// nothing.
	/// </summary>
	IEnumerator delayToggle() {
		yield return new WaitForSeconds(0.1f);

		for(int i = 0; i < toggle.Length; i++) {
			if(i == 0) {
				toggle[i].value = true;
			}
		}
	}
}

using UnityEngine;
using System.Collections;

public class RepositionPanel : MonoBehaviour {

	UIScrollView srollview;
	[SerializeField] private float offset = 0.1f;

	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {	
	}

	void OnEnable() {
		StartCoroutine(delayReposition());
	}

	/// <summary>
	/// Runs offset seconds after each enable. The UIScrollView must sit on this GameObject and is
	/// looked up once, then cached.
	/// </summary>
	IEnumerator delayReposition() {
		yield return new WaitForSeconds(offset);

		if(!srollview) {
			srollview = gameObject.GetComponent<UIScrollView>();
		}
		srollview.ResetPosition();
	}
}

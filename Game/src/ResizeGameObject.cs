using UnityEngine;

public class ResizeGameObject : MonoBehaviour {

	[SerializeField] UIRoot rootObj;

	// Use this for initialization
	void Start () {
		FinalizeSize();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Copies the root's scale once at Start. Later scale changes are not followed, and without a
	/// root nothing changes.
	/// </summary>
	void FinalizeSize() {
		if(rootObj) {
			gameObject.transform.localScale = rootObj.transform.localScale;
		}
	}
}

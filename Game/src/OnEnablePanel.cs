using UnityEngine;

public class OnEnablePanel : MonoBehaviour {
	[SerializeField]
	private GameObject go;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Keeps go's active state matching this object's. The activeSelf checks skip redundant
	/// SetActive calls.
	/// </summary>
	void OnEnable() {
		if (!go.activeSelf) {
			go.SetActive(true);
		}
	}

	void OnDisable() {
		if (go.activeSelf) {
			go.SetActive(false);
		}
	}
}

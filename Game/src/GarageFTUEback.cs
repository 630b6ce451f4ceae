/*
 * On every enable, keeps go active only when PopupChecker2 equals 1 or the FirsAdWatch key exists
 * in SecurePrefs.
 */
using UnityEngine;

public class GarageFTUEback : MonoBehaviour {
	public GameObject go;
	void Start () {
	}
	
	void Update () {
	}
	void OnEnable(){
		go.SetActive (true);
		bool isRestored = false;
		if (SecurePrefs.HasKey ("PopupChecker2") && SecurePrefs.GetInt ("PopupChecker2") == 1) {
			isRestored = true;
		}
		
		if (!isRestored && !SecurePrefs.HasKey  ("FirsAdWatch")) {
			go.SetActive (false);
		}
	}
}

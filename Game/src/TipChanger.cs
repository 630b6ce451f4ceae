/*
 * Fills a label with a tip from Game and refreshes it on each localization update. hasRegistered
 * stops Start and OnEnable from subscribing twice. OnDisable unsubscribes and clears the flag, so
 * the next enable registers again.
 */
using UnityEngine;

public class TipChanger : MonoBehaviour {

	[SerializeField] UILabel label;

	[SerializeField] private bool isChanging = false;

	[SerializeField] bool hasRegistered = false;
	// Use this for initialization
	void Start () {	
		if(Singleton<Game>.Instance && !hasRegistered) { 
			hasRegistered = true;
			Game.localizationUpdated += UpdateLocalization;

			UpdateLocalization();
		}
	}
	
	void OnEnable() {
		if(Singleton<Game>.Instance && !hasRegistered) { 
			hasRegistered = true;
			Game.localizationUpdated += UpdateLocalization;

			UpdateLocalization();
		}
	}

	void OnDisable() {
		hasRegistered = false;
		Game.localizationUpdated -= UpdateLocalization;
	}

	void UpdateLocalization() {	
		if(label == null) {
			label = gameObject.GetComponent<UILabel>();
		}

		// isChanging chooses Game's Randomtip over its GetTip.
		if(!isChanging) {
			label.text = Singleton<Game>.Instance.GetTip;
		} else {
			label.text = Singleton<Game>.Instance.Randomtip;
		}
	}
}

/*
 * Drives the settings popup. On transition in, it sets the music and sound toggles from the Audio
 * singleton's mute flags and shows the selected language. On request, it builds or tears down a
 * list of language rows in a grid. While enabled, it listens to Game.updateSelLang, so any
 * language change updates the label and closes the list. OpenLanguageFile always clears the rows
 * held in languages first, so at most one set of rows is alive.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SettingsInfo {

	[SerializeField]
	public UIToggle toggleOn;

	[SerializeField]
	public UIToggle toggleOff;

}

public class SettingsController : IxraLiaTweenPopup, IMenuTransition {

	[SerializeField]
	private GameObject languagePrefab;

	[SerializeField]
	private GameObject languagePopup;

	[SerializeField]
	private UIGrid languageGrid;

	[SerializeField]
	private UILabel selectedLang;

	[SerializeField]
	private SettingsInfo bgmMute;

	[SerializeField]
	private SettingsInfo sfxMute;

	[SerializeField]
	private List<LanguageSelectController> languages = new List<LanguageSelectController>();

	#region TRANSITIONS
	public override void TransitionIn(System.Action callback) {
		base.TransitionIn(callback);
		LoadSettings();
	}

	/// <summary>
	/// Only the toggle for the current state is set. For example, muteBgm true sets
	/// bgmMute.toggleOff and leaves toggleOn untouched here.
	/// </summary>
	private void LoadSettings() {
		if (Singleton<Audio>.Instance.muteBgm) { //BGM MUTED
			bgmMute.toggleOff.value = true;
		}
		else {
			bgmMute.toggleOn.value = true;
		}
		if (Singleton<Audio>.Instance.muteSfx) { // SFX MUTED
			sfxMute.toggleOff.value = true;
		}
		else {
			sfxMute.toggleOn.value = true;
		}
		UpdateSelectedLanguage(Singleton<Game>.Instance.SelectedLanguage);
	}

	protected override void OnEnable() {
		base.OnEnable();
		// Subscribed here and removed in OnDisable, so a disabled popup is not updated by later
		// language changes.
		Game.updateSelLang += UpdateSelectedLanguage;
	}

	protected override void OnDisable() {
		base.OnDisable();
		Game.updateSelLang -= UpdateSelectedLanguage;
	}
	#endregion

	#region LANGUAGES
	public void UpdateSelectedLanguage(string str) {
		if (selectedLang != null) {
			selectedLang.text = str;
		}
		// Closing the list after a pick also destroys its rows through ClearLanguages.
		OpenLanguageFile(false);
	}

	public void OpenLanguageFile(bool isOpen) {
		ClearLanguages();
		if (languagePopup != null) {
			languagePopup.SetActive(isOpen);
		}
		if (!isOpen) {
			return;
		}
		Singleton<Audio>.Instance.PlayTrack("SFX/PopUp");
		languages = new List<LanguageSelectController>();

		if (languagePrefab != null) {
			// One row per LanguageCodeList entry, skipping entries whose id is 12. Each row is
			// spawned at y -1000, parented to the grid and then placed by Reposition.
			for (int i = 0; i < Singleton<Game>.Instance.LanguageCodeList.Count; i++) {
				if (Singleton<Game>.Instance.LanguageCodeList[i].id != 12) {
					if (languageGrid != null) {
						languageGrid.repositionNow = true;
					}
					if (languageGrid != null) {
						languageGrid.Reposition();
					}
					GameObject obj = Instantiate(languagePrefab, new Vector3(0f, -1000f, 0f), Quaternion.identity) as GameObject;
					obj.transform.parent = languageGrid.transform;
					obj.transform.localScale = Vector3.one;
					LanguageSelectController lCon = obj.GetComponent<LanguageSelectController>();
					// The last argument marks the row as selected when its language name contains
					// SelectedLanguage as a substring.
					lCon.InitializeLanguage(Singleton<Game>.Instance.LanguageCodeList[i].language, Singleton<Game>.Instance.LanguageCodeList[i].code, Singleton<Game>.Instance.LanguageCodeList[i].id, Singleton<Game>.Instance.LanguageCodeList[i].language.Contains(Singleton<Game>.Instance.SelectedLanguage));
					languages.Add(lCon);
				}
			}
			// Each Reposition inside the loop runs before that iteration's row is added, so this
			// call is the one that places every row.
			languageGrid.Reposition();
		}
	}

	private void ClearLanguages() {
		for (int i = 0; i < languages.Count; i++) {
			Destroy(languages[i].gameObject);
		}
		languages.Clear();
	}
	#endregion

	public void OnHelp() {
		HelpShift.Manager.ShowFAQ();
	}

	public void OpenCamera() {
		Singleton<Menu>.Instance.TransitionKeys("CameraScreen", TransitionState.In);
	}

}

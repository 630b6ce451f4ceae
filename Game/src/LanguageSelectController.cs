using UnityEngine;

/// <summary>
/// One row of the language list in Settings. Tapping it switches the game to its language; the
/// new selection then closes the list (SettingsController.UpdateSelectedLanguage).
/// </summary>
public class LanguageSelectController : MonoBehaviour {
	[SerializeField]
	private UILabel languageLabel;
	[SerializeField]
	private GameObject selectedMark;

	private int languageId;

	public void InitializeLanguage(string language, string code, int id, bool isSelected) {
		languageLabel.text = language;
		languageId = id;
		selectedMark.SetActive(isSelected);
	}

	void OnClick() {
		Singleton<Game>.Instance.ChangeLanguage(null, languageId);
	}
}

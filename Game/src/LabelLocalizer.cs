/*
 * Keeps a UILabel showing translated text for a key and re-translates it whenever the game raises
 * localizationUpdated. The key may hold several comma-separated entries, and one is picked at
 * random on each update.
 */
using UnityEngine;

public class LabelLocalizer : MonoBehaviour
{
	#region Variables
	[SerializeField]
	UILabel label;
	[SerializeField]
	string key;
	/// <summary>
	/// Stops a second subscription, since both Start and OnEnable try to register; OnDisable clears
	/// it.
	/// </summary>
	[SerializeField]
	bool hasRegistered;
	#endregion

	#region API
	/// <summary>
	/// Stores the key only; the label changes on the next UpdateLocalization.
	/// </summary>
	public string ChangeKey
	{
		set
		{
			key = value;
		}
	}
	#endregion

	#region EventFunctions
	void Start()
	{
		// Repeats OnEnable's check, so a component that skipped registration because Game.Instance
		// was absent still registers here.
		if(Game.Instance && !hasRegistered)
		{
			hasRegistered = true;
			Game.localizationUpdated += UpdateLocalization;
			UpdateLocalization();
		}
	}
	void OnEnable()
	{
		if(Game.Instance && !hasRegistered)
		{
			hasRegistered = true;
			Game.localizationUpdated += UpdateLocalization;
			UpdateLocalization();
		}
	}

	void OnDisable()
	{
		hasRegistered = false;
		if(Game.Instance)
		{
			Game.localizationUpdated -= UpdateLocalization;
		}
	}

	public void UpdateLocalization()
	{
		// A destroyed component still subscribed compares equal to null and returns early.
		if(this == null){
			return;
		}
		if(label == null)
		{
			label = gameObject.GetComponent<UILabel>();
		}
		if(string.IsNullOrEmpty(key))
		{
			return;
		}
		string[] keys = GameUtils.SplitString(key, ',');
		// The integer Random.Range excludes its maximum, so a key of "a,b,c" picks index 0, 1 or
		// 2.
		string chosenKey = keys[UnityEngine.Random.Range(0, keys.Length)];
		// An empty translation leaves the existing text in place.
		if(!string.IsNullOrEmpty(Game.Instance.GetTranslatedText(chosenKey)))
		{
			label.text = Game.Instance.GetTranslatedText(chosenKey);
		}
	}
	#endregion
}

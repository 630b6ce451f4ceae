/*
 * Base component that lazily loads an EndpointSettings asset named by an Inspector field and
 * forwards entry checks and field edits to it.
 */
using UnityEngine;

public abstract class EndpointController : MonoBehaviour {

	[SerializeField] private string settingName;
	private EndpointSettings m_endpointSettings;

	public string SettingsName {
		get {
			return settingName;
		}
	}

	protected EndpointSettings endpointSettings
	{
		get { 
			if (m_endpointSettings == null)
			{
				// A missing asset or one of another type gives null, so the next access tries
				// loading again.
				m_endpointSettings = Resources.Load(settingName) as EndpointSettings;
			}
			return m_endpointSettings; 
		}
	}

	public bool EndpointEntryChecker(string lookupKey){
		return endpointSettings.EndpointEntryChecker (lookupKey);
	}

	public virtual void EditEndpointFieldValue(string lookupKey, string key, string value)
	{
		endpointSettings.EditFieldValue (lookupKey,key,value);
	}

	public virtual void EditEndpointFieldValue(string lookupKey, string key, int value)
	{
		// Numbers become strings by concatenation, e.g. 42 is stored as "42".
		endpointSettings.EditFieldValue (lookupKey,key,value + string.Empty);
	}

	public virtual void EditEndpointFieldValue(string lookupKey, string key, ulong value)
	{
		endpointSettings.EditFieldValue (lookupKey,key,value + string.Empty);
	}
}

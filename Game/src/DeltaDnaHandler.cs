/*
 * Provides a persistent DeltaDnaHandler, reached through Instance, that holds the
 * Inspector-configured list of DDNAEvent definitions and routes recording requests to them by
 * event name. A caller passes an event name and optionally a dictionary of parameter values, and
 * the handler updates the matching event's parameters before asking that event to record itself.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class DeltaDnaHandler : MonoBehaviour {

	static DeltaDnaHandler instance;

	#region variables
	[SerializeField]
	string environmentKey = "YOUR_ENVIRONMENT_KEY";

	[SerializeField]
	string collectURL = "http://collectYOUR_APP_ID.deltadna.net/collect/api";

	[SerializeField]
	string engageURL = "http://engageYOUR_APP_ID.deltadna.net";
	
	[SerializeField]
	string clientVersion = "1.0.0";
		
	[SerializeField]
	bool debugMode = true;
	
	[SerializeField]
	List<DDNAEvent> deltaDnaEvents = new List<DDNAEvent>();							
	#endregion

	public static DeltaDnaHandler Instance{
		
		get{
			// When no handler is in the scene, FindObjectOfType returns null, reading
			// instance.gameObject then throws, and the catch builds the handler from the Resources
			// prefab at System/DeltaDnaHandler instead.
			if(instance == null)
			{
				instance = GameObject.FindObjectOfType<DeltaDnaHandler>();
				try
				{
					GameObject.DontDestroyOnLoad(instance.gameObject);
				}
				catch{
					
					instance = GameObject.Instantiate(Resources.Load<GameObject>("System/DeltaDnaHandler")).GetComponent<DeltaDnaHandler>();
					instance.gameObject.name = "DeltaDnaHandler";
					GameObject.DontDestroyOnLoad(instance.gameObject);
					
				}				
			}
			
			return instance;
		}
		
	}

	public List<DDNAEvent> DeltaDnaEvents
	{
		
		get {return deltaDnaEvents;}
	}
	public void RecordEvent(string eventName, Dictionary<string, object> param)
	{
		if(deltaDnaEvents == null)
			return;
		
		if(deltaDnaEvents.Count < 0)
			return;

		
		DDNAEvent ddnaEvent = deltaDnaEvents.Find(obj => obj.EventName == eventName);

		if(ddnaEvent != null)
		{
			// Each pair goes through UpdateEventParam, so an unknown key or a wrongly typed value
			// only logs an error, and the event is still recorded with its other values.
			foreach(KeyValuePair<string, object> keyvaluepair in param)
			{
				ddnaEvent.UpdateEventParam(keyvaluepair.Key, keyvaluepair.Value);
			}
			ddnaEvent.RecordEvent();
		}
		else
		{
			Debug.LogError("event does not exist");
		}
	}

	public void RecordEvent(string eventName)
	{
		if(deltaDnaEvents == null)
			return;
		
		if(deltaDnaEvents.Count < 0)
			return;
		
		
		DDNAEvent ddnaEvent = deltaDnaEvents.Find(obj => obj.EventName == eventName);
		if(ddnaEvent != null)
		{
			ddnaEvent.RecordEvent();
		}
		else
		{
			Debug.LogError("event does not exist");
		}
	}
	#region Monobehaviours
	void Awake () 
	{
		if(instance == null)
		{
			instance = GameObject.FindObjectOfType<DeltaDnaHandler>();
			GameObject.DontDestroyOnLoad(this.gameObject);
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	#endregion

}

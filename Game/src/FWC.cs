/*
 * Holds the game's FWC state: current round details, riders, contributors, the player's own
 * contribution and season entries. Public field names match the JSON keys. Two inspector
 * context-menu actions help during development. GenerateJson logs this object's serialized JSON.
 * DeserialzeJson copies the serialized json field back into these fields.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class FWC : MonoBehaviour {

	public RoundInformation current_rounds = null;
	public List<FWCRider> riders = new List<FWCRider>();
	public List<FWCContributor> contributors = new List<FWCContributor>();
	public FWCContributor playerContribution = null;
	public List<FWCSeasonEntry> seasonEntries = new List<FWCSeasonEntry>();

	[SerializeField]
	private String json;

	/// <summary>
	/// Output is only logged, not stored into json.
	/// </summary>
	[ContextMenu("GenerateJson")]
	public void GenerateJson() {
		var savedJson = JalsaLio.JSONExtension.ObjectToJSON(this, false);
		Debug.Log(savedJson);
	}

	/// <summary>
	/// Overwrites the public fields from the json text set in the inspector.
	/// </summary>
	[ContextMenu("DeserialzeJson")]
	public void DeserialzeJson() {
		JalsaLio.JSONExtension.JSONToMono(json, this);
	}
}

[System.Serializable]
public class RoundInformation {
	public int round;
	public int max_round;
	public string start_date;
	public string end_date;
	public string time_left;
}

[System.Serializable]
public class FWCRider {
	public string rider_last_name;
	public int rider_id;
	public string image_url;
	public int score;
	public int rank;
}

[System.Serializable]
public class FWCContributor {
	public string username;
	public int id;
	public string user_first_name;
	public string user_last_name;
	public string profile_picture;
	public string rider_last_name;
	public int score;
	public int rank;
}

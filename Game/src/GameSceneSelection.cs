/*
 * Picks the next track scene and records its circuit id. Track indices 0 to 17 are kept as a
 * comma-separated queue in SecurePrefs under "storedSequence". The first run stores a fixed
 * default order, each pick takes and removes the head, and once the queue empties the next pick
 * creates a new shuffled order. Outside tournaments with winning condition 1, a purchased track
 * item takes the place of the queue. GameSceneName maps an index to a scene name and sets the
 * circuit id, GameRaceOrderIndexFromSceneIndex returns the same id without side effects, and
 * GetCircuitIndex maps an id back to its index.
 */
using System.Collections.Generic;
using System;

class GameSceneSelection
{
	public static string SceneName;
	private static int raceCount = 0;
	
	/// <summary>
	/// RandomizeSequence reads exactly this many entries, so the default sequence must hold at
	/// least 18.
	/// </summary>
	public static int maxGameScenes
	{
		get
		{
			return 18;
		}
	}
	
	public static int newestMap
	{
		get
		{
			return 17;
		}
	}
	
	public static string defaultStoredSequence
	{
		get
		{
			// Holds each index from 0 to 17 exactly once.
			return "4,5,6,7,8,9,0,10,11,12,17,13,14,15,3,2,1,16";
		}
	}
	
	public static string RandomizeSequence()
	{
		// String creator func for randomised 
		
		string[] sequenceArray = GameUtils.SplitString (defaultStoredSequence, ',',  StringSplitOptions.RemoveEmptyEntries);
		string randomisedSequence = string.Empty;

		// The shuffle works in place, so the loop joins the permuted entries into 18 values
		// separated by commas, with no trailing comma.
		GameUtils.Shuffle(sequenceArray);
		
		for(int i = 0; i < maxGameScenes; i ++) 
		{
			randomisedSequence += sequenceArray[i].ToString ();
			if(i != maxGameScenes -1) 			
			{
				randomisedSequence += ",";
			}
		}
		
		return randomisedSequence;
	}
	
	
	public static int SelectTrackIndexFromSequence()
	{		
		// A zero flag marks the first run: the default order is stored, the mystery box flag is
		// set to 1, and the flag itself becomes 1, so this happens only once.
		if(SecurePrefs.GetInt("RaceTrackFTUE",0)==0)
		{
			SecurePrefs.SetInt("RaceTrackFTUE",1);
			SecurePrefs.SetString ("storedSequence",defaultStoredSequence);
			SecurePrefs.SetInt("TrackSelectMysteryBoxDisabled",1);
		}
		
		string storedSequence = SecurePrefs.GetString("storedSequence");

		
		// An empty or missing queue means the previous one was used up; a reshuffled queue
		// replaces it and the mystery box flag returns to 0.
		if(string.IsNullOrEmpty(storedSequence)) {

			storedSequence = RandomizeSequence();
			SecurePrefs.SetString ("storedSequence",storedSequence);
			SecurePrefs.SetInt("TrackSelectMysteryBoxDisabled",0);
		}
		
		List<string>	sequenceList = GameUtils.SplitStringList (storedSequence, ',');
		
		// The head is read before removal, because RemoveFromSequence reloads the string from
		// prefs; for example, "4,5,6" returns 4 and leaves "5,6".
		string trackIndex = sequenceList[0];
		RemoveFromSequence();

		int trackIndexInt = Convert.ToInt32(trackIndex);
		return trackIndexInt;
		
	}
	
	public static string GetNextGameScene() 
	{
		
		// GetNextGameScene sets normalEnd back to true on every call.
		normalEnd = true;
		
		if(!SecurePrefs.HasKey ("buildVersion"))
		{
			SecurePrefs.SetString ("buildVersion",Singleton<Game>.Instance.buildVersion);
		}
		
		CompulsivePurchase ce;
		int scene = -1;
		// This branch returns without consuming the stored queue.
		if((ce = Singleton<Store>.Instance.FindPurchasedTrackItem()) != null)
		{
			if(!(Singleton<Game>.Instance.isTournament && Singleton<Tournament>.Instance.selectedTournament.winningCondition == 1))
			{
				scene = (ce.id);
				
				// If the item with id 64 is the first track, a purchased id of 70 gives 70 - 64 +
				// 1 = 7, which GetCircuitIndex maps to index 0 and so to "spain_catalunya".
				scene = scene -Singleton<Store>.Instance.compulsivePurch.Find(o=>o.id == 64).id +1;
				// this to normalise the variable to be the id of the first track, found to be 64 as of store build 2.0
				
				return GameSceneName(GetCircuitIndex(scene));			
			}
			else
			{
				scene = SelectTrackIndexFromSequence();
				return GameSceneName(scene);
			}
		}
		else
		{
			//Always load the first track, whilst skipping any FTUE stages.
			scene = SelectTrackIndexFromSequence();
			return GameSceneName(scene);
		}
		
	}
		
	/// <summary>
	/// Drops the head entry; when it was the last one the key is deleted, and
	/// SelectTrackIndexFromSequence then sees an empty string and reshuffles.
	/// </summary>
	public static void RemoveFromSequence()
	{
		string storedSequence = SecurePrefs.GetString("storedSequence");
		
		List<string>	sequenceList = GameUtils.SplitStringList (storedSequence, ',');
		sequenceList.RemoveAt(0);
		
		if(sequenceList.Count == 0) 
		{
			SecurePrefs.DeleteKey("storedSequence");
		}
		else 
		{		
			string tempStoredSequence = string.Empty;
			for(int i = 0; i < sequenceList.Count; i ++) 
			{
				tempStoredSequence += sequenceList[i].ToString ();
				if(i != sequenceList.Count -1) 			
				{
					tempStoredSequence += ",";
				}

			}
			SecurePrefs.SetString ("storedSequence",tempStoredSequence);
		
		}
		
	}
	
	// Returns circuitid, i.e. skipping back to back irl, used for circuit finished popup
	// the circuit finished popup will show race number order from here.
	
	public static int GameRaceOrderIndexFromSceneIndex(int sceneIndex)
	{
		// For each index this returns the circuit id that GameSceneName assigns, including 7 for
		// out-of-range values.
		switch(sceneIndex)
		{
		case 0:
			return 7; // CATALUNYA
		case 1:
			return 17;
		case 2:
			return 16;
		case 3:
			return 15;
		case 4:
			return 1;
		case 5:
			return 2;
		case 6:
			return 3;
		case 7:
			return 4;
		case 8:
			return 5;
		case 9:
			return 6;
		case 10:
			return 8;
		case 11:
			return 9;
		case 12:
			return 11;
		case 13:
			return 12;
		case 14:
			return 13;
		case 15:
			return 14;
		case 16:
			return 18;
		case 17:
			return 10;
		default:
			return 7; // CATALUNYA
		}
	}

	public static string GameSceneName(int sceneIndex)
	{
		raceCount ++;
		
		// Besides picking the name, each case writes the matching circuit id to the shared Game
		// instance; unknown indices fall back to the values for index 0.
		switch(sceneIndex)
		{
		case 0:
			SceneName = "spain_catalunya";
			Singleton<Game>.Instance.CircuitId = 7;
			break;
		case 1:
			SceneName = "malaysia";
			Singleton<Game>.Instance.CircuitId = 17;
			break;
		case 2:
			SceneName = "phillipisland";
			Singleton<Game>.Instance.CircuitId = 16;
			break;
		case 3:
			SceneName = "japan";
			Singleton<Game>.Instance.CircuitId = 15;
			break;
		case 4:
			SceneName = "qatar";
			Singleton<Game>.Instance.CircuitId = 1;
			break;
		case 5:
			SceneName = "riohondo";
			Singleton<Game>.Instance.CircuitId = 2;
			break;
		case 6:
			SceneName = "austin";
			Singleton<Game>.Instance.CircuitId = 3;
			break;
		case 7:
			SceneName = "jerez";
			Singleton<Game>.Instance.CircuitId = 4;
			break;
		case 8:
			SceneName = "france";
			Singleton<Game>.Instance.CircuitId = 5;
			break;
		case 9:
			SceneName = "mugello";
			Singleton<Game>.Instance.CircuitId = 6;
			break;
		case 10:
			SceneName = "assen";
			Singleton<Game>.Instance.CircuitId = 8;
			break;
		case 11:
			SceneName = "sachsenring";
			Singleton<Game>.Instance.CircuitId = 9;
			break;
		case 12:
			SceneName = "brno";
			Singleton<Game>.Instance.CircuitId = 11;
			break;
		case 13:
			SceneName = "silverstone";
			Singleton<Game>.Instance.CircuitId = 12;
			break;
		case 14:
			SceneName = "misano";
			Singleton<Game>.Instance.CircuitId = 13;
			break;
		case 15:
			SceneName = "aragon";
			Singleton<Game>.Instance.CircuitId = 14;
			break;
		case 16:
			SceneName = "valencia";
			Singleton<Game>.Instance.CircuitId = 18;
			break;
		case 17:
			SceneName = "spielberg";
			Singleton<Game>.Instance.CircuitId = 10;
			break;
		default:
			SceneName = "spain_catalunya";
			Singleton<Game>.Instance.CircuitId = 7;
			break;
		}

		return SceneName;
	}

	
	public static int GetCircuitIndex(int circuitId)
	{
		int trackIndex = 0;
		
		// Reverses the mapping in GameSceneName, e.g. circuit id 18 gives index 16 ("valencia");
		// unknown ids give 0.
		switch(circuitId)
		{
			case 7:	// CATALUNYA
				trackIndex = 0;	
				break;
			case 17:
				trackIndex = 1;
				break;
			case 16:
				trackIndex = 2;
				break;
			case 15:
				trackIndex = 3;
				break;
			case 1:
				trackIndex = 4;
				break;
			case 2:
				trackIndex = 5;
				break;
			case 3:
				trackIndex = 6;
				break;
			case 4:
				trackIndex = 7;
				break;
			case 5:
				trackIndex = 8;
				break;
			case 6:
				trackIndex = 9;
				break;
			case 8:
				trackIndex = 10;
				break;
			case 9:
				trackIndex = 11;
				break;
			case 11:
				trackIndex = 12;
				break;
			case 12:
				trackIndex = 13;
				break;
			case 13:
				trackIndex = 14;
				break;
			case 14:
				trackIndex = 15;
				break;
			case 18:
				trackIndex = 16;
				break;
			case 10:
				trackIndex = 17;
				break;
			default:
				trackIndex = 0;	// CATALUNYA
				break;
		}
				
		return trackIndex;
	}
	
	public static bool normalEnd = true;
}

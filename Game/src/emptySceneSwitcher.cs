/*
 * Logs application focus and pause changes and, on resume, restores state around the last recorded
 * level name. With a Game instance it sets the scene name, marks the friends ranking stale when
 * that level is Main, and shows the reload screen; without one it loads that level directly.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class emptySceneSwitcher : MonoBehaviour {

	static public string LastLoadedLevelName;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnApplicationFocus( bool focusStatus )
	{
		if(focusStatus == true)
		{
			
            Debug.Log("emptySceneSwitcher On Focus true");
        }
		else
		{
			Debug.Log("emptySceneSwitcher On Focus false");
        }
	}
	void OnApplicationPause( bool pauseStatus )
	{
		if(pauseStatus == true)
		{
            Debug.Log("emptySceneSwitcher OnApplicationPause true, lastloaded level " + LastLoadedLevelName);
        }
		else
		{
			Debug.Log("emptySceneSwitcher OnApplicationPause false in last level " + LastLoadedLevelName);
			
			if (Singleton<Game>.Instance)
			{
				if (Singleton<Game>.Instance)
				{
					Singleton<Game>.Instance.SceneName = LastLoadedLevelName;
				}
				
				if (LastLoadedLevelName == "Main")
				{
					Debug.Log("emptySceneSwitcher invalidate friends ");
					Singleton<Game>.Instance.FriendsRankingInvalidated = true;
				}
				Singleton<Menu>.Instance.TransitionKeys("ReloadScreen", TransitionState.In);
            }
			else
			{
				// Without condition, the first game run would restart itself
				SceneManager.LoadScene(LastLoadedLevelName);
			}
		}
	}
}

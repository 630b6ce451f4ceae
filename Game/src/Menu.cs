/*
 * Routes menu transitions by string keys to registered IMenuTransition nodes. Popups are shown by
 * raising a static event that lets subscribers fill in the header and message, then transitioning
 * the popup's node in, so the content is set before it appears. When the "Start" scene loads
 * before the game has initialized, it checks connectivity and shows either an error popup or the
 * initial load screen.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class Menu : Singleton<Menu> {

	[SerializeField]
	GameObject backButton;
	public string previousScreen;
	public string currentScreen;

	/// <summary>
	/// Keyed by each node's GetKey. Registering the same key twice makes Dictionary.Add throw.
	/// </summary>
	Dictionary<string, IMenuTransition> transitionNodes = new Dictionary<string, IMenuTransition>();

    /// <summary>
    /// These static events only carry popup content. Menu raises them and never subscribes.
    /// </summary>
    public delegate void UpdateNotice(string header, string msg, bool xCallback = true, string btn = "OK", bool isShowButton = true, int id = -1);
    public static event UpdateNotice updateNotice;

    public delegate void UpdateError(string header, string msg, bool xCallback = true, string btn = "OK", bool isShowButton = true, int id = -1);
    public static event UpdateError updateError;

    public delegate void UpdateDylan(string header, string msg, bool xCallback = true, string btn = "OK", bool isShowButton = true, int id = -1);
    public static event UpdateDylan updateDylan;

    public delegate void UpdateDylanAward(int id, bool isAward);
    public static event UpdateDylanAward updateDylanAward;

    public void RegisterTransitionNode(IMenuTransition imt){
		transitionNodes.Add (imt.GetKey(), imt);
	}

	public void UnRegisterTransitionNode (IMenuTransition imt){
		transitionNodes.Remove(imt.GetKey());
	}

	/// <summary>
	/// Takes a comma-separated key list, and only the last key receives the callback. Example:
	/// "A,B" with In calls A.TransitionIn(null), then B.TransitionIn(callback). Unregistered keys
	/// are skipped, so if the last key is unknown the callback never runs.
	/// </summary>
	public void TransitionKeys(string key, TransitionState tranState, System.Action callback = null){
		string[] keys = GameUtils.SplitString (key, ',', StringSplitOptions.RemoveEmptyEntries);
		for (int i = 0; i < keys.Length; i++) {
			if (transitionNodes.ContainsKey (keys [i])) {
				if (tranState == TransitionState.In) {
					if (i == keys.Length - 1) {
                        transitionNodes [keys [i]].TransitionIn (callback);
					} else {
                        transitionNodes [keys [i]].TransitionIn (null);
					}
				}

				if (tranState == TransitionState.Out) {
					if (i == keys.Length - 1) {
                        transitionNodes [keys [i]].TransitionOut (callback);
					} else {
                        transitionNodes [keys [i]].TransitionOut (null);
					}
				}		
			}
		}
	}

	public void SetBackButton (GameObject btn){
		backButton = btn;
	}

	public GameObject GetBackButton(){
		return backButton;
	}

    /// <summary>
    /// The event is raised before the transition, and the caller's callback goes to the NoticePopup
    /// node's TransitionIn.
    /// </summary>
    public void UpdateNoticeMessage(string header = "", string msg = "", System.Action callback = null, bool xCallback = true, string btn = "OK", bool isShowButton = true, int id = -1)
    {
        if(updateNotice != null)
        {
            updateNotice(header, msg, xCallback, btn, isShowButton);
        }
        
        TransitionKeys("NoticePopup", TransitionState.In, callback);
    }

    public void UpdateErrorMessage(string header = "", string msg = "", System.Action callback = null, bool xCallback = true, string btn = "OK", bool isShowButton = true, int id = -1)
    {
        if(updateError != null)
        {
            updateError(header, msg, xCallback, btn, isShowButton);
        }
        
        TransitionKeys("ErrorPopup", TransitionState.In, callback);
    }

    /// <summary>
    /// Reuses the updateError event but opens the TournamentErrorPopup node instead of ErrorPopup.
    /// </summary>
    public void UpdateTournamentErrorMessage(string header = "", string msg = "", System.Action callback = null, bool xCallback = true, string btn = "OK", bool isShowButton = true, int id = -1)
    {
        if (updateError != null)
        {
            updateError(header, msg, xCallback, btn, isShowButton);
        }

        TransitionKeys("TournamentErrorPopup", TransitionState.In, callback);
    }

    public void UpdateDylanMessage(string header = "", string msg = "", System.Action callback = null, bool xCallback = true, string btn = "OK", bool isShowButton = true, int id = -1)
    {
        if(updateDylan != null)
        {
            updateDylan(header, msg, xCallback, btn, isShowButton, id);
        }
        TransitionKeys("GlobalDylan", TransitionState.In, callback);
    }

    /// <summary>
    /// Award variant: raises updateDylanAward with id and isAward, then opens the same GlobalDylan
    /// node.
    /// </summary>
    public void UpdateDylanMessage(int id = -1, bool isAward = false, System.Action callback = null)
    {
        if(updateDylanAward != null)
        {
            updateDylanAward(id, isAward);
        }
        TransitionKeys("GlobalDylan", TransitionState.In, callback);
    }

    public void ShowProcessingPopup(bool willShow)
    {
        Singleton<Menu>.Instance.TransitionKeys("ProcessingPopup", willShow ? TransitionState.In : TransitionState.Out);
    }

    #region Events
    /// <summary>
    /// Called by Unity after a scene loads. The check uses baseUrl with "https" replaced by "http".
    /// A true e is handled as failure: it shows an error whose callback resets hasInitialized and
    /// reloads "Start". Otherwise FadePopup comes in and then InitialLoad.
    /// </summary>
    void OnLevelWasLoaded (int level){
        if(SceneManager.GetActiveScene().name == "Start" && !Game.Instance.hasInitialized)
        {
            WwwHandler.CheckConnectivity(EnvironmentVariables.baseUrl.Replace("https","http"), (o, e) => 
            {
                if (e)
                {
                    if (!Game.Instance.hasInitialized)
                    {
                        UpdateErrorMessage("Warning", "Unable to connect to the Internet. Please check your internet connection", ()=>{ Singleton<Game>.Instance.hasInitialized = false; SceneManager.LoadScene("Start");  }, true);
                    }
                }
				else{
					Singleton<Menu>.Instance.TransitionKeys("FadePopup", TransitionState.In, ()=>{ Singleton<Menu>.Instance.TransitionKeys("InitialLoad", TransitionState.In); });
				}
            }, null);
        }
    }
    #endregion

    #region Extras
    public void TriggerBackButton(){
		if (backButton != null) {
			// DontRequireReceiver keeps SendMessage from logging an error when nothing on the
			// button handles OnClick.
			backButton.SendMessage ("OnClick", SendMessageOptions.DontRequireReceiver);
		}
	}
    #endregion
}

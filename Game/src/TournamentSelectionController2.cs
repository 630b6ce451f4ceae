/*
 * Keeps a grid of tournament items in step with the tournament endpoint. Items are stored in a
 * dictionary keyed by tournament name. On the first transition in, the screen waits behind a
 * processing popup until the load finishes. Later transitions show the screen at once and refresh
 * in the background. Each load creates items for new names, reinitialises existing ones and
 * destroys items the response no longer contains.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TournamentSelectionController2 : IxraLiaTweenPopup, IMenuTransition
{
	[SerializeField] private GameObject tournamentItemPrefab = null;
	[SerializeField] private UIGrid grid = null;
	[SerializeField] private UIScrollView scrollview = null;
	/// <summary>
	/// Keyed by TournamentObject.Name, which is the identity used to match server entries to grid
	/// items.
	/// </summary>
	private Dictionary<string, TournamentItem> tournamentsDatabase = new Dictionary<string, TournamentItem>();
	private TournamentEntryPopup entryPopup;


	public TournamentItem tournament{get; private set;}


	private void Awake()
	{
		// Cached once. UpdateTournamentScreen forwards each selection to this popup.
		entryPopup = FindObjectOfType<TournamentEntryPopup>();
	}

	public override void TransitionIn (Action callback)
	{
		// An empty dictionary means nothing has loaded yet. The transition is delayed until the
		// load returns, and it proceeds even on error, after logging the message.
		if(tournamentsDatabase.Count == 0)
		{
			Singleton<Menu>.Instance.ShowProcessingPopup(true);
			LoadTournaments((errorMessage) =>
			{
				if(string.IsNullOrEmpty(errorMessage))
				{
					base.TransitionIn(callback);
				}
				else
				{
					Debug.Log(errorMessage);
					base.TransitionIn(callback);
				}

				Singleton<Menu>.Instance.ShowProcessingPopup(false);
			});
		}
		else
		{
			base.TransitionIn(callback);
			LoadTournaments();
		}
	}

	public override void TransitionOut (Action callback)
	{
		base.TransitionOut(callback);
	}

	public void UpdateTournamentScreen(TournamentItem tournament)
	{
		entryPopup.UpdateTournamentScreen(tournament);
		this.tournament = tournament;
	}
	
	[ContextMenu("LoadTournaments")]
	public void LoadTournaments()
	{
		LoadTournaments(null);
	}
	/// <summary>
	/// The callback gets null on success, even when the response carries no tournament array, and
	/// the error message otherwise. A null callback is allowed.
	/// </summary>
	public void LoadTournaments(Action<string> callback)
	{
		TournamentEndpointController endpoint = (TournamentEndpointController) Singleton<Endpoints>.Instance.GetEndpoint("TournamentEndpointSettings");
		endpoint.LoadTournaments((tournaments, errorMessage) =>
		{
			if(string.IsNullOrEmpty(errorMessage))
			{
				if(tournaments != null)
				{
					List<TournamentObject> processedTournaments = new  List<TournamentObject>();
					for(int i = 0; i < tournaments.Length; i++)
					{
						// A name repeated within one response reinitialises the item created
						// earlier for that name.
						if(!tournamentsDatabase.ContainsKey(tournaments[i].Name))
						{
							// Create object!
							GameObject go = GameObject.Instantiate(tournamentItemPrefab);
							TournamentItem item = go.GetComponent<TournamentItem>();
							item.transform.parent = grid.transform;
							item.transform.localScale = Vector3.one;
					
							if(item.circuitTexture != null)
							{
								LoadCircuit(tournaments[i].Circuit_id, item.circuitTexture);
							}

							// Update logic
							item.Init(tournaments[i]);
							item.tournamentSelection = this;
					
							// Add to our database
							tournamentsDatabase.Add(tournaments[i].Name, item);
						}
						else
						{
							if(tournamentsDatabase[tournaments[i].Name].circuitTexture != null)
							{
								LoadCircuit(tournaments[i].Circuit_id, tournamentsDatabase[tournaments[i].Name].circuitTexture);
							}
							tournamentsDatabase[tournaments[i].Name].Init(tournaments[i]);
						}
						processedTournaments.Add(tournaments[i]);
					}
					
					// Destroy old stuff
					foreach(string key in new List<string>(tournamentsDatabase.Keys))
					{
						if(processedTournaments.Find(obj => obj.Name == key) == null)
						{
							Destroy(tournamentsDatabase[key].gameObject);
							tournamentsDatabase.Remove(key);
						}
					}
					
					// Re-lays out the grid after items are added or removed.
					grid.Reposition();
				}

				if(callback != null)
				{
					callback(null);
				}
			}
			else if(callback != null)
			{
				callback(errorMessage);
			}
		});
	}

	/// <summary>
	/// Waits for the download to finish, then creates a DXT1 texture with the downloaded size and
	/// loads the image into it.
	/// </summary>
	private IEnumerator LoadTexture(string url, UITexture circuitTexture)
	{
		WWW www = new WWW(url);
		yield return www;
		circuitTexture.mainTexture = new Texture2D(www.texture.width, www.texture.height, TextureFormat.DXT1, false);
		www.LoadImageIntoTexture(circuitTexture.mainTexture as Texture2D);
	}

	private void LoadCircuit(int circuitId, UITexture circuitTexture)
	{
		string circuitName = Singleton<Game>.Instance.CircuitName(circuitId);
		
		// Loads from a Resources folder by circuit name. MakePixelPerfect then resizes the widget
		// to the texture's dimensions.
		circuitTexture.mainTexture = Resources.Load("Circuit/" + circuitName) as Texture2D;
		circuitTexture.MakePixelPerfect();
	}
}

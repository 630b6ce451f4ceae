/*
 * Fills one row of a friend list used to pick an opponent for a challenge, and marks that row when
 * it is picked. SetChallengeFriend receives the friend data, the controller, the row index and a
 * score, writes the labels, and adds social details if the friend is linked through Facebook.
 * Every row listens to the controller's static updateOutline event, so a broadcast index hides the
 * outline on all other rows. Picking a row copies its friend data into the controller's
 * OpponentPorperties.
 */
using UnityEngine;
using System;

public class ChallengeFriendItem : MonoBehaviour
{
	[SerializeField]
	private UILabel username;	

	[SerializeField]
	private UILabel level;
	
	[SerializeField]
	private UILabel recentactivity;
	
	[SerializeField]
	private UITexture profilePicture;
	
	/// <summary>
	/// CheckSocial reads color[1], so this array needs at least two entries.
	/// </summary>
	[SerializeField]
	private Color[] color;
	
	[SerializeField]
	private UISprite sideBG;
	
	[SerializeField]
	private UISprite sideIcon;

	[SerializeField]
	private MenuFriendsList menufriendlist;
	

	[SerializeField]
	private GameObject outline;	

	[SerializeField]
	private ChallengeFriendController challengefriendcontroller;	
	/// <summary>
	/// Row position given by the creator; updateOutline compares broadcast indexes against it.
	/// </summary>
	private int index;

	private int score;

	void Start()
	{
	}

	void Update()
	{

	}

	private void CheckSocial()
	{
		// Only the first social entry is checked, and only when its type is "facebook"; any other
		// friend keeps the plain name set in SetChallengeFriend.
		if(menufriendlist.social.Count>0 && menufriendlist.social[0].type == "facebook")
		{
			// A missing first name falls back to the account username; otherwise the full name is
			// shown, for example "Ann" + " " + "Lee" gives "Ann Lee".
			if(string.IsNullOrEmpty(menufriendlist.social[0].fname))
			{
				username.text = menufriendlist.social[0].username;
			}
			else
			{
				username.text =menufriendlist.social[0].fname + " " + menufriendlist.social[0].lname;
			}		
			
			ShowProfilePic(menufriendlist.social[0].imageUrl);
			sideBG.color = color[1];
			sideIcon.spriteName = "icon-f";
			sideIcon.MakePixelPerfect();
		}
	}

	private void ShowProfilePic(string avatarurl)
	{
		Singleton<Game>.Instance.LoadProfilePicture(profilePicture, avatarurl, null);
	}

	/// <summary>
	/// setObj must have at least four entries in the order list data, controller, index, score.
	/// Entries 2 and 3 go through ToString and int.Parse, so anything that does not print as an
	/// integer throws here.
	/// </summary>
	public void SetChallengeFriend(object[] setObj)
	{
		menufriendlist = setObj[0] as MenuFriendsList;
		challengefriendcontroller = (setObj[1] as ChallengeFriendController);
		this.index = int.Parse(setObj[2].ToString());
		score = int.Parse(setObj[3].ToString());
		username.text = menufriendlist.name;	
		level.text = menufriendlist.level.ToString();
		recentactivity.text = Singleton<Game>.Instance.TranslateString("friend_lastactivity_label");
		// If recentActivity is null or empty, Replace removes the placeholder and leaves the rest
		// of the translated text.
		recentactivity.text = recentactivity.text.Replace("<FRIEND_RECENTACTIVITY>",menufriendlist.recentActivity);
        if (string.IsNullOrEmpty(menufriendlist.recentActivity))
        {
            recentactivity.text = Singleton<Game>.Instance.TranslateString("friend_lastactivity_label");
            recentactivity.text = recentactivity.text.Replace("<FRIEND_RECENTACTIVITY>", menufriendlist.recentActivity);
        }
		CheckSocial();

		// Removing before adding leaves this call with one handler on the static event, even when
		// a row is set up more than once.
		ChallengeFriendController.updateOutline -= new ChallengeFriendController.UpdateOutline(updateOutline);
		ChallengeFriendController.updateOutline += new ChallengeFriendController.UpdateOutline(updateOutline);
	}
	
	/// <summary>
	/// The row whose index matches keeps its outline as it is; every other listening row turns its
	/// outline off.
	/// </summary>
	void updateOutline(int indexPrefab)
	{
		if(indexPrefab != this.index)
		{
			outline.SetActive(false);
		}
	}
	void OnEnable()
	{
		ChallengeFriendController.updateOutline += new ChallengeFriendController.UpdateOutline(updateOutline);
	}
	
	void OnDisable()
	{
		// Unsubscribing while disabled keeps the static event from reaching inactive rows.
		ChallengeFriendController.updateOutline -= new ChallengeFriendController.UpdateOutline(updateOutline);
	}
	public void OnPick()
	{
		// A row that already shows its outline ignores further picks, so the opponent data is
		// written once per selection.
		if(!outline.activeSelf)
		{
			outline.SetActive(true);

			if(challengefriendcontroller)
			{
				challengefriendcontroller.OpponentPorperties.circuitId = Singleton<Game>.Instance.CircuitId;
			}

			if(challengefriendcontroller)
			{
				challengefriendcontroller.OpponentPorperties.oppenentUserId = menufriendlist.id;
			}

			if(challengefriendcontroller)
			{
				challengefriendcontroller.OpponentPorperties.score = score;
			}

			if(challengefriendcontroller)
			{
				challengefriendcontroller.OpponentPorperties.name = menufriendlist.name;
			}

			if(challengefriendcontroller)
			{
				// prefabIndex records which row was chosen, using the same value updateOutline
				// compares against.
				challengefriendcontroller.prefabIndex = index;
			}
		}
	}

}

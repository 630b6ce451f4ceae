/*
 * Drives one row of the friends list, which is either a friend entry or the trailing "load more"
 * row. FriendsScreenController creates the row and calls SetUpFriends with a six-slot object
 * array. That call must come first, because the action methods read the friend entry, grid, scroll
 * view and controller it stores. Delete, favorite and message actions go through the Endpoints and
 * Menu singletons. Their callbacks hide the processing popup, rename the row or hand control to
 * the controller.
 */
using System;
using System.Collections;
using UnityEngine;

public class FriendListItem : MonoBehaviour
{
	[SerializeField] // NOTES: transform - 0/1/0 | parent - <b_FRIENDID_FriendPrefab>
	private UILabel nameLabel;
	[SerializeField] // NOTES: <Normal_Label> - 1/0/0 | parent - <b_FRIENDID_FriendPrefab>
	private UILabel levelLabel;
	[SerializeField] // NOTES: <Normal_Label> - 1/0/0 | parent - <b_FRIENDID_FriendPrefab>
	private UILabel activityLabel;
	[SerializeField] // NOTES: <Sprite_Star> - 1/0/0 | parent - <b_FRIENDID_FriendPrefab>
	private UISprite favoriteSprite;
	[SerializeField] // NOTES: <Texture_FriendsPic> - 1/0/0 | parent - <b_FRIENDID_FriendPrefab>
	private UITexture pic;
	[SerializeField] // NOTES: <Sprite_Orange> - 1/0/0/0 - (; <Header_Ico_Friends> - 1/0/0/0 | parent - <b_FRIENDID_FriendPrefab>
	private GameObject[] friendContent;
	[SerializeField] // NOTES: <LoadMore_Label> - 0/1/1 | parent - <b_FRIENDID_FriendPrefab>
	private UILabel LoadMoreLabel;
	[SerializeField]
	private int listposition;
	[SerializeField]
	private bool isFriendsList;
	[SerializeField]
	private UIGrid grid;
	[SerializeField]
	private UIScrollView scrollview;
	[SerializeField]
	private MenuFriendsList menuFriendsList;
	[SerializeField]
	private bool isFavorite;
	private GameObject prefab;
	[SerializeField] // NOTES: <Content_Orange> - 1/0/0/0 - (; <Content_Blue> - 1/0/0/0 | parent - <b_FRIENDID_FriendPrefab>
	private Color[] color;
	[SerializeField] // NOTES: <Sprite_Orange> - 1/0/0 | parent - <Transition_Friends>
	private UISprite sideBG;
	[SerializeField] // NOTES: <Texture_Icon> - 1/0/0/0 - (; <Header_Ico_Friends> - 1/0/0/0 | parent - <Transition_Friends>
	private UISprite sideIcon;
	[SerializeField]
	private FriendsScreenController friendsscreencontroller;

	private void Start()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// setObj holds, in order: [0] row kind (0 for load-more, anything else for a friend), [1] list
	/// position, [2] the MenuFriendsList entry (read only for friend rows), [3] grid, [4] scroll
	/// view, [5] the owning controller. Slots 0 and 1 are parsed from their text, so they must hold
	/// integers.
	/// </summary>
	public void SetUpFriends(object[] setObj)
	{
		// Both states are hidden first, so a row never shows friend content and the load-more
		// label at once.
		HideAll();

		// NOTES: "0" is "Load More" and "1" is Friends
		isFriendsList = (int.Parse(setObj[0].ToString()) == 0 ? false : true);

		listposition = int.Parse(setObj[1].ToString());
		grid = setObj[3] as UIGrid;
		scrollview = setObj[4] as UIScrollView;
		friendsscreencontroller = setObj[5] as FriendsScreenController;

		if ( isFriendsList )
		{
			FriendContentStatus(true);

			menuFriendsList = setObj[2] as MenuFriendsList;
			nameLabel.text = menuFriendsList.name;
			isFavorite = menuFriendsList.isFavorite;

			StatusFavorite();
			levelLabel.text = menuFriendsList.level.ToString();
			activityLabel.text = Singleton<Game>.Instance.TranslateString("friend_lastactivity_label").Replace("<FRIEND_RECENTACTIVITY>", menuFriendsList.recentActivity);
			// The placeholder is first filled with the activity text, then rebuilt with "n/a" when
			// that text is null or empty.
			if ( String.IsNullOrEmpty(menuFriendsList.recentActivity) )
			{
				activityLabel.text = Singleton<Game>.Instance.TranslateString("friend_lastactivity_label").Replace("<FRIEND_RECENTACTIVITY>", "n/a");
			}

			// Ordinary-friend styling; CheckSocial runs last so a Facebook account can override
			// the name, colour and icon set here.
			sideBG.color = color[0];
			sideIcon.spriteName = "header-ico-friends";
			sideIcon.MakePixelPerfect();
			CheckSocial();
		}
		else // else it's the load more label
		{
			LoadMoreLabel.gameObject.SetActive(true);
		}
	}

	private void StatusFavorite()
	{
		if ( isFavorite )
		{
			favoriteSprite.spriteName = "ico-star-1";
		}
		else
		{
			favoriteSprite.spriteName = "ico-star-0";
		}
	}

	private void CheckSocial()
	{
		// Only the first social entry is checked. With fname present the name becomes "fname
		// lname", otherwise the username, and the avatar loads from the entry's image URL.
		if ( menuFriendsList.social.Count > 0 && menuFriendsList.social[0].type == "facebook" )
		{
			if ( String.IsNullOrEmpty(menuFriendsList.social[0].fname) )
			{
				nameLabel.text = menuFriendsList.social[0].username;
			}
			else
			{
				nameLabel.text = menuFriendsList.social[0].fname + " " + menuFriendsList.social[0].lname;
			}
			ShowProfilePic(menuFriendsList.social[0].imageUrl);

			sideBG.color = color[1];
			sideIcon.spriteName = "icon-f";
			sideIcon.MakePixelPerfect();
		}
	}

	private void ShowProfilePic(string avatarurl)
	{
		Singleton<Game>.Instance.LoadProfilePicture(pic, avatarurl);
	}

	public void DeleteFriends()
	{
		Singleton<Menu>.Instance.UpdateErrorMessage(
			Singleton<Game>.Instance.TranslateString("fwc_reward_warning_label_1"),
			Singleton<Game>.Instance.TranslateString("friend_delete").Replace("<USERNAME>", nameLabel.text),
			new System.Action(RemoveFriends),
			false,
			"DELETE",
			true
			);
	}

	private void RemoveFriends()
	{
		StartCoroutine(delayRemoveFriend());
	}

	/// <summary>
	/// Waits 0.1 s, then shows the processing popup and asks the server to delete the friend. On
	/// success ResetAfterDelete destroys this row and hides the popup; on failure the popup is
	/// hidden here.
	/// </summary>
	private IEnumerator delayRemoveFriend()
	{
		yield return new WaitForSeconds(0.1f);

		Singleton<Menu>.Instance.ShowProcessingPopup(true);
		Singleton<Endpoints>.Instance.DeleteFriends(menuFriendsList.id,
			() => friendsscreencontroller.ResetAfterDelete(gameObject),
			() => Singleton<Menu>.Instance.ShowProcessingPopup(false)
			);
	}
	
	public void ToggleFavorites()
	{
		Singleton<Menu>.Instance.ShowProcessingPopup(true);
		Singleton<Endpoints>.Instance.ToggleFavoriteFriends(menuFriendsList.id,
			() => OnSuccessToggle(),
			() => Singleton<Menu>.Instance.ShowProcessingPopup(false)
			);
	}

	/// <summary>
	/// The local flag flips only after the server accepts the toggle. The a_/b_ name prefix is what
	/// moves the row among favorites or other friends when the grid repositions. A row that just
	/// became a favorite also scrolls the view back to the start.
	/// </summary>
	private void OnSuccessToggle()
	{
		if ( isFavorite )
		{
			isFavorite = false;
			gameObject.transform.name = "b_" + menuFriendsList.id + "_FriendPrefab";
		}
		else
		{
			isFavorite = true;
			gameObject.transform.name = "a_" + menuFriendsList.id + "_FriendPrefab";
		}

		StatusFavorite();
		grid.Reposition();
		Singleton<Menu>.Instance.ShowProcessingPopup(false);

		if ( isFavorite )
		{
			scrollview.ResetPosition();
		}
	}

	/// <summary>
	/// Switches the screen to compose mode for this friend and stores the friend id on the shared
	/// SocialFeats inboxMessage, which OnClickSend completes before sending. For Facebook friends
	/// the avatar then replaces the default picture set just before.
	/// </summary>
	public void MessageFriend()
	{
		friendsscreencontroller.isComposing = true;
		friendsscreencontroller.ContentObj.SetActive(false);
		friendsscreencontroller.composeObj.SetActive(true);
		friendsscreencontroller.ResetWriteMessage();

		friendsscreencontroller.ToLabel.text = nameLabel.text.ToString();
		Singleton<SocialFeats>.Instance.inboxMessage.userId = menuFriendsList.id;

		friendsscreencontroller.SetDefaultPic();

		if ( menuFriendsList.social.Count > 0 && menuFriendsList.social[0].type == "facebook" )
		{
			if ( String.IsNullOrEmpty(menuFriendsList.social[0].fname) )
			{
				nameLabel.text = menuFriendsList.social[0].username;
			}
			else
			{
				nameLabel.text = menuFriendsList.social[0].fname + " " + menuFriendsList.social[0].lname;
			}
			friendsscreencontroller.ShowProfilePic(menuFriendsList.social[0].imageUrl);
		}
	}

	/// <summary>
	/// Only the load-more row reacts; it passes its position and its own object so ShowFriends can
	/// append below it and then destroy it.
	/// </summary>
	public void LoadMore()
	{
		if ( !isFriendsList )
		{
			friendsscreencontroller.ShowFriends(listposition, false, gameObject);
		}
	}

	private void HideAll()
	{
		FriendContentStatus(false);
		LoadMoreLabel.gameObject.SetActive(false);
	}

	private void FriendContentStatus(bool isShow)
	{
		for ( int i = 0; i < friendContent.Length; i++ )
		{
			friendContent[i].SetActive((isShow ? true : false));
		}
	}
}

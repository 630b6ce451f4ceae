/*
 * Runs the friends screen: it builds list rows, pages them through a trailing load-more row, and
 * switches between the list and a message compose view. Opening the screen refreshes friends from
 * Endpoints and the ranking from SocialFeats before building the first page. FriendListItem rows
 * call back into ShowFriends, ResetAfterDelete, ResetWriteMessage and ShowProfilePic. isComposing
 * records which view is active, so CloseFriendsScreen knows what to close.
 */
using System;
using System.Collections;
using UnityEngine;

public class FriendsScreenController : IxraLiaTweenPopup
{
	// NOTES: Friends_Screen_1280 -> Container -> SecretCode
	[SerializeField]
	private UILabel secretCode;
	// NOTES: Friends_Screen_1280 -> Container -> Scroll_RankList
	[SerializeField]
	private UIScrollView scrollview;
	// NOTES: Friends_Screen_1280 -> Container -> Scroll_RankList -> Table
	[SerializeField]
	private UIGrid grid;

	[SerializeField]
	private TransitionButton XTButton;
	[SerializeField]
	private TransitionButton TButton;

	/// <summary>
	/// True while the compose view is shown; CloseFriendsScreen uses it to return to the list
	/// instead of leaving the screen.
	/// </summary>
	public bool isComposing;
	// NOTES: Friends_Screen_1280 -> Container ---|
	public GameObject ContentObj;
	// NOTES: Friends_Screen_1280 -> Container_Compose ---|
	public GameObject composeObj;

	private GameObject prefab;

	public UILabel ToLabel;
	// NOTES: Friends_Screen_1280 -> Container_Compose -> Pic_Cache -> Pic_Friends
	public UITexture friendPic;
	public UIInput inputLabel;
	public UILabel composeLabel;
	// NOTES: Friends_Screen_1280 -> Container_Compose -> Pic_Cache
	public UIScrollView composeScrollView;

	public Texture2D defaultPic;

	public GameObject prefabObj { get { return prefab; } set { prefab = value; } }

	private void Start()
	{
		prefab = Resources.Load("Prefab/FriendPrefab") as GameObject;
	}

	public override void TransitionIn(Action callback = null)
	{
		base.TransitionIn(callback);
		isComposing = false;

		ShowFriendsList();
	}

	/// <summary>
	/// Shows the processing popup and destroys the current rows before requesting the list. The
	/// first page is built only after both the friends list and the ranking have loaded; a failed
	/// list request just hides the popup.
	/// </summary>
	public void ShowFriendsList()
	{
		// NOTES: Refresh friends list
		Singleton<Menu>.Instance.ShowProcessingPopup(true);
		ResetList();
		Singleton<Endpoints>.Instance.GetFriendsList(
			() => Singleton<SocialFeats>.Instance.FriendsRanking(() =>
				{
					Singleton<Menu>.Instance.ShowProcessingPopup(false);
					ShowFriends(0, true, gameObject);
				}),
			() => Singleton<Menu>.Instance.ShowProcessingPopup(false)
			);
	}

	public override void TransitionOut(Action callback = null)
	{
		base.TransitionOut(callback);
	}

	/// <summary>
	/// Destroy takes effect at the end of the frame, so the grid repositions after a 0.1 s wait,
	/// when the row is gone; the popup opened for the delete request is hidden there.
	/// </summary>
	public void ResetAfterDelete(GameObject go)
	{
		Destroy(go);
		StartCoroutine(delayReposition());
	}

	private IEnumerator delayReposition()
	{
		yield return new WaitForSeconds(0.1f);
		grid.Reposition();
		Singleton<Menu>.Instance.ShowProcessingPopup(false);
	}

	/// <summary>
	/// On the first page (isInit, listpos 0), friends 0 to 9 get rows. If a friend 10 exists, it
	/// gets a z_ load-more row with position 11 instead. Load more with listpos 11 skips indices
	/// below 10, so friend 10 gets its row and friends 10 to 20 are added before the next load-more
	/// row at index 21. go is the load-more row: new rows start at its height, step down by 100
	/// units, and go is destroyed afterwards.
	/// </summary>
	public void ShowFriends(int listpos, bool isInit, GameObject go)
	{
		Vector3 vector3 = go.transform.localPosition;
		vector3.y = go.transform.localPosition.y + 100;

		// NOTES: Only used by "Load More"
		if (!isInit)
		{
			Singleton<Menu>.Instance.ShowProcessingPopup(true);
		}
		else
		{
			Singleton<Game>.Instance.NumberOfFriends = Singleton<SocialFeats>.Instance.friendsList.Count;
		}

		// Start may not have run yet, so the prefab is loaded here when missing.
		if (!(prefab))
		{
			prefab = Resources.Load("Prefab/FriendPrefab") as GameObject;
		}

		for (int i = 0; i < Singleton<SocialFeats>.Instance.friendsList.Count; i++)
		{
			// NOTES: Do not add any friends if you're doing "Load More" unless it's within 10 for the list
			if (!isInit && i < listpos - 1)
			{
				continue;
			}

			GameObject newchild = NGUITools.AddChild(grid.gameObject, prefab);

			if (!isInit)
			{
				vector3.y = vector3.y - 100;
				newchild.transform.localPosition = vector3;
			}

			// NOTES: prefab -> Friend_Container -> Friend_Item
			FriendListItem item = newchild.GetComponent<FriendListItem>();

			// NOTES: Setup Friends list
			object[] setObj = new object[6];
			setObj[0] = 1;
			setObj[1] = i + 1;

			setObj[3] = grid;
			setObj[4] = scrollview;
			setObj[5] = this;

			// Past the page window, the row becomes the load-more row and the loop stops. The
			// inner test always holds, since i is already below the list count.
			if (i > listpos + 9)
			{
				if (i <= Singleton<SocialFeats>.Instance.friendsList.Count - 1)
				{
					setObj[0] = 0;
					newchild.transform.name = "z_FriendPrefab";
					item.SetUpFriends(setObj);
				}

				break;
			}
			else
			{
				// Favorites get an a_ prefix and others b_, so by name favorites come first and
				// the z_ load-more row comes last.
				if (Singleton<SocialFeats>.Instance.friendsList[i].isFavorite)
				{
					newchild.transform.name = "a_" + Singleton<SocialFeats>.Instance.friendsList[i].id + "_FriendPrefab";
				}
				else
				{
					newchild.transform.name = "b_" + Singleton<SocialFeats>.Instance.friendsList[i].id + "_FriendPrefab";
				}
			}

			setObj[2] = Singleton<SocialFeats>.Instance.friendsList[i];
			item.SetUpFriends(setObj);
		}

		if (!isInit)
		{
			Singleton<Menu>.Instance.ShowProcessingPopup(false);
			Destroy(go);
		}
		else
		{
			// Only the first page repositions the grid and scrolls to the top; appended pages keep
			// the positions set in the loop.
			grid.Reposition();
			scrollview.ResetPosition();
		}
	}

	private void ResetList()
	{
		// Destroy is deferred to the end of the frame, so childCount stays constant and every
		// child is removed.
		for (int i = 0; i < grid.gameObject.transform.childCount; i++)
		{
			Destroy(grid.gameObject.transform.GetChild(i).gameObject);
		}
	}

	public void OpenPlayerSecretCode()
	{
		Singleton<Menu>.Instance.TransitionKeys("PlayerSecretCode", TransitionState.In);
	}

	public void OpenFriendSecretCode()
	{
		Singleton<Menu>.Instance.TransitionKeys("FriendSecretCode", TransitionState.In);
	}

	public void ClosePlayerSecretCode()
	{
		Singleton<Menu>.Instance.TransitionKeys("PlayerSecretCode", TransitionState.Out);
	}

	public void CloseFriendSecretCode()
	{
		Singleton<Menu>.Instance.TransitionKeys("FriendSecretCode", TransitionState.Out);
	}

	private void SetUpSecretCode()
	{
		secretCode.text = Singleton<Player>.Instance.Secret.ToString();
	}

	/// <summary>
	/// In list mode this leaves the screen through the navigation buttons; in compose mode it only
	/// returns to the list.
	/// </summary>
	public void CloseFriendsScreen()
	{
		if (!isComposing)
		{
			XTButton.OpenFriends();
			XTButton.PlaySoundNegative();
			TButton.OpenMainNavBtn();
			if ( Singleton<Game>.Instance.isMainLeaderboard )
			{
				Singleton<Menu>.Instance.TransitionKeys("HomePage", TransitionState.In);
			}
		}
		else
		{
			isComposing = false;
			composeObj.SetActive(false);
			ContentObj.SetActive(true);
		}
	}

	public void ResetWriteMessage()
	{
		composeLabel.text = Singleton<Game>.Instance.TranslateString("inbox_message_4");	// NOTES: Write your message here 
		inputLabel.value = null;
		composeScrollView.ResetPosition();
	}

	// NOTES: Friend_Container
	public void OnClickSend()
	{
		// An empty message only shows a warning and sends nothing.
		if ( String.IsNullOrEmpty(inputLabel.value) )
		{
			Singleton<Menu>.Instance.UpdateErrorMessage(
				Singleton<Game>.Instance.TranslateString("friends_warning_label"),
				Singleton<Game>.Instance.TranslateString("friends_no_message_label"),
				null,
				true,
				"OK",
				true
				);
			return;
		}

		// Type and text go onto SocialFeats before SendInboxMessage. Only a success callback is
		// passed; it shows a notice, returns to the list and hides the processing popup.
		Singleton<SocialFeats>.Instance.inboxMessage.messageTypeId = InboxMessageType.Normal;
		Singleton<SocialFeats>.Instance.inboxWriteMessage = inputLabel.value.ToString();
		
		Singleton<Menu>.Instance.ShowProcessingPopup(true);
		Singleton<Endpoints>.Instance.SendInboxMessage(
			() => {
				Singleton<Menu>.Instance.UpdateNoticeMessage(
					Singleton<Game>.Instance.TranslateString("friends_success_label"),
					Singleton<Game>.Instance.TranslateString("inbox_message_sent"),
					null,
					true,
					Singleton<Game>.Instance.TranslateString("ok_button"),
					true
					);

				// NOTES: Close as you send the message to the user
				composeObj.SetActive(false);
				ContentObj.SetActive(true);
				Singleton<Menu>.Instance.ShowProcessingPopup(false);
			});
	}

	public void SetDefaultPic()
	{
		// Resets the compose picture to the default texture at 150 by 93, with the height
		// following the width's aspect.
		friendPic.mainTexture = defaultPic;
		friendPic.width = 150;
		friendPic.height = 93;
		friendPic.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
	}

	public void ShowProfilePic(string avatarurl)
	{
		Singleton<Game>.Instance.LoadProfilePicture(friendPic, avatarurl, defaultPic);
	}
}

/*
 * Shows one inbox message row. SetDetails fills in the name, date, shortened subject, button
 * colour, unread marker and side icon from a MessageList. CheckSocial overrides the name, picture
 * and icon when the first social entry is Facebook. OnClick stores the message on SocialFeats,
 * opens the message view and back buttons, and marks the message read on screen and in the shared
 * inbox list.
 */
using UnityEngine;

public class InboxItemView : MonoBehaviour {

	[SerializeField] UILabel username;
	[SerializeField] UILabel subjectLabel;
	[SerializeField] UILabel dateLabel;
	[SerializeField] UITexture profilePicture;
	[SerializeField] Color[] color;
	[SerializeField] int MessageTypeId;
	[SerializeField] UISprite sideBgSprite;
	[SerializeField] UISprite sideIconSprite;
	[SerializeField] Color[] sideColor;
	[SerializeField] TransitionButton OutsideTransitionButton;
	private TransitionButton transitionButton;

	[SerializeField] GameObject markerObj;

	MessageList messageList;

	UIButton button;

	public void SetDetails(MessageList messageList)
	{
		this.messageList = messageList;
		username.text = messageList.username;
		dateLabel.text = messageList.elapseTime;
		MessageTypeId = (int)messageList.messageTypeId;

		// Subjects are translated only for system messages; other types show the subject as given.
		if (!string.IsNullOrEmpty(messageList.subject) && MessageTypeId == (int)InboxMessageDataModel.MESSAGETYPE.system_messages) 
		{
			SetSubjectUI(Singleton<Game>.Instance.TranslateString(messageList.subject));
		} 
		else 
		{
			SetSubjectUI(messageList.subject);
		}

		// An empty subject falls back to the message body.
		if (string.IsNullOrEmpty (messageList.subject) || messageList.subject == string.Empty) 
		{
			SetSubjectUI(messageList.message);
		}

		if (!button) 
		{
			button = gameObject.GetComponent<UIButton> ();
		}
		// map_sent rows use color[0] and all others color[1], so color needs at least two entries.
		switch (MessageTypeId) 
		{
		case (int)InboxMessageDataModel.MESSAGETYPE.map_sent:
			if (button) 
			{
				button.defaultColor = color[0]; 
			}
			break;
		default: 
			if (button) 
			{
				button.defaultColor = color[1]; 
			}
			break;
		}

		if (messageList.isRead) 
		{
			markerObj.SetActive(false);
		} 
		else 
		{
			markerObj.SetActive(true);
		}

		// User id 1 gets the admin picture and the trophy icon.
		if (this.messageList.userId == 1) 
		{
			profilePicture.mainTexture = Singleton<SocialFeats>.Instance.adminPics;
			sideBgSprite.color = color[1];
			sideIconSprite.spriteName = "inbox-trophy-icon";
			sideIconSprite.MakePixelPerfect();
		}

		CheckSocial ();
	}

	void CheckSocial ()
	{
		// Only the first social entry is checked, and only a facebook type changes the row.
		if (messageList.social.Count > 0) 
		{
			//checks type of social
			if (messageList.social [0].type == "facebook") 
			{
				//checks if name is up
				if (string.IsNullOrEmpty(messageList.social [0].fname)) 
				{
					username.text = messageList.social [0].username;
				} 
				else 
				{
					username.text = messageList.social [0].fname + " " + messageList.social [0].lname;
				}

				ShowProfilePic (messageList.social [0].imageUrl);
				sideBgSprite.color = sideColor [1];
				sideIconSprite.spriteName = "icon-f";
				sideIconSprite.MakePixelPerfect();			
			}		
		}
	}

	private void ShowProfilePic(string avatarurl)
	{
		Singleton<Game>.Instance.LoadProfilePicture(profilePicture, avatarurl, PlayerStats.defaultPic);
	}	

	public void OnClick()
	{
		Singleton<SocialFeats>.Instance.inboxMessage = messageList;
		if (!transitionButton) 
		{
			transitionButton = gameObject.GetComponent<TransitionButton>();
		}
		if (transitionButton) 
		{
			transitionButton.OpenInboxMessage();
		}
		OutsideTransitionButton.OpenInboxScrollView ();
		if (transitionButton) 
		{
			transitionButton.OpenInboxMsgBackBtn ();
		}
		OutsideTransitionButton.OpenInboxBackBtn();
		markerObj.SetActive (false);
		SetRead(messageList.id);
	}

	/// <summary>
	/// Subjects over 30 characters keep the first 30 plus three dots, so a 35-character subject
	/// shows as 33 characters.
	/// </summary>
	void SetSubjectUI(string name)
	{
		if(name != null && name.Length > 30)
		{
			name = name.Substring(0,30)+"...";
		}
		subjectLabel.text = string.Format("{0}",name);
	}

	/// <summary>
	/// Finds the first inbox entry with this id. The unread count drops only if that entry was
	/// unread, and Clamp keeps it from going below zero. An id that is not in the list changes
	/// nothing.
	/// </summary>
	private void SetRead(int msgId)
	{
		for (int i = 0; i < Singleton<SocialFeats>.Instance.inboxList.Count; i++) 
		{
			if(Singleton<SocialFeats>.Instance.inboxList[i].id == msgId)
			{
				int count = Singleton<SocialFeats>.Instance.unreadMessages;
				if(!Singleton<SocialFeats>.Instance.inboxList[i].isRead)
				{
					Singleton<SocialFeats>.Instance.unreadMessages = Mathf.Clamp(count - 1, 0, count);
				}
				Singleton<SocialFeats>.Instance.inboxList[i].isRead = true;
				break;
			}
		}
	}
}

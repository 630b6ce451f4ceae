/*
 * Drives the inbox popup. Each time the popup opens, it clears the cached inbox data and the item
 * views, asks the server for the message list, and builds one item view per message under the
 * grid. After a short delay it repositions the grid and the scroll view. Accept, reject and delete
 * first show a confirmation dialog whose callback runs the request against the challenge in
 * Game.UserChallengeInfo. Reject, delete and send then fetch the list again and finish in
 * OnSuccessfulProcess, which restores the list view, while accept moves to the reload screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Inbox controller - contains the items in the inbox pop up
/// </summary>
public class InboxController : IxraLiaTweenPopup
{	
	/// <summary>
	/// Parent for the instantiated item views; its UIGrid is also used to clear and reposition
	/// them.
	/// </summary>
	[SerializeField]
	protected GameObject grid;
	
	[SerializeField]
	protected GameObject inboxItemPrefab;
	
	[SerializeField]
	protected UIScrollView scrollviewObj;
	/// <summary>
	/// Fetched lazily in delayPosition the first time it is needed.
	/// </summary>
	private UIGrid gridObj;

	[SerializeField]
	protected InboxMessageView messageView;

    /// <summary>
    /// Optional: UpdateInbox checks it for null before each use.
    /// </summary>
    [SerializeField]
    protected HudController hudcontroller;

	public override void TransitionIn (Action callback = null)
	{
		base.TransitionIn (callback);
		// Runs after the base transition starts, so every opening fetches the list again instead
		// of reusing old views.
		PopulateInbox();
	}

	/// <summary>
	/// Refreshes the HUD menu state without rebuilding item views: CheckHumberMenu runs once on the
	/// current data and again after the inbox list arrives.
	/// </summary>
	public void UpdateInbox(){
        if (hudcontroller != null) {
            hudcontroller.CheckHumberMenu();
        }

        Singleton<Endpoints>.Instance.GetInboxList (() => {
            if(hudcontroller != null){
                hudcontroller.CheckHumberMenu();
            }
        });
	}

	private void PopulateInbox(){
		//we need to request to the server for the list of messages.
		UnPopulate();
		// The processing popup is hidden again only in PopulateMessageInbox.
		Singleton<Menu>.Instance.ShowProcessingPopup(true);
		Singleton<Endpoints>.Instance.GetInboxList(() => {
			PopulateMessageInbox();
		});
	}

	//Callback of GetInboxList endpoint.
	private void PopulateMessageInbox(){

		Singleton<Menu>.Instance.ShowProcessingPopup(false);

		// Iterates a copy of the shared list rather than inboxList itself.
		List<MessageList> inboxMessageItems = new List<MessageList>(Singleton<SocialFeats>.Instance.inboxList);

		for(int i = 0; i < inboxMessageItems.Count; i++ ){			
			GameObject instance = Instantiate(inboxItemPrefab,Vector3.zero, Quaternion.identity) as GameObject;
			instance.transform.parent = grid.transform;
			// Resets the scale after reparenting so each item keeps its prefab size under the
			// grid.
			instance.transform.localScale = Vector3.one;

			InboxItemView inboxView = instance.GetComponent<InboxItemView>();
			inboxView.SetDetails(inboxMessageItems[i]);
		}

		// The grid is laid out 0.1 seconds later in delayPosition, not in the same frame as the
		// instantiation.
		StartCoroutine(delayPosition());
	}

	IEnumerator delayPopulate(){
		
		yield return new WaitForSeconds(0.1f);
	}

	private void UnPopulate(){
		// Clearing the shared SocialFeats data before the request means the list is rebuilt only
		// from the new server response.
		Singleton<SocialFeats>.Instance.inboxList.Clear();
		Singleton<SocialFeats>.Instance.inboxMessage.social.Clear();

		// Destroying the old item views keeps repeated openings from showing duplicate entries.
		foreach (Transform t in grid.GetComponent<UIGrid>().GetChildList())
			NGUITools.Destroy (t);
	}

	IEnumerator delayPosition(){
		yield return new WaitForSeconds(0.1f);

		if(!gridObj)
			gridObj = grid.GetComponent<UIGrid>();
		
		gridObj.Reposition();
		scrollviewObj.ResetPosition();
	}

	//reject button in inbox message view
	public void OnRejectChallenge(){
		// RejectChallenge runs only as the callback of this confirmation dialog.
		string title = Singleton<Game>.Instance.TranslateString("fwc_reward_warning_label_1"); //Warning
		string msg = Singleton<Game>.Instance.TranslateString("inbox_message_1"); //Are you sure you want to reject
		string btnLabel = Singleton<Game>.Instance.TranslateString("inbox_reject_label").ToUpper();
		Singleton<Menu>.Instance.UpdateErrorMessage(title, msg, RejectChallenge, false, btnLabel);
	}

	//accept button in inbox message view
	public void AcceptChallenge(){
		string title = Singleton<Game>.Instance.TranslateString("fwc_reward_warning_label_1"); //Warning
		string msg = Singleton<Game>.Instance.TranslateString("inbox_message_2"); //Are you sure you want to accept
		string btnLabel = Singleton<Game>.Instance.TranslateString("inbox_accept_label").ToUpper();
		Singleton<Menu>.Instance.UpdateErrorMessage(title, msg, ChallengeConfirm, false, btnLabel);
	}

	void ChallengeConfirm() {
		Singleton<Menu>.Instance.ShowProcessingPopup(true);
		// The second callback only hides the processing popup.
		Singleton<Endpoints>.Instance.AcceptChallengeFriend(Singleton<Game>.Instance.UserChallengeInfo.challengeId,
		                                                    ShowReloadScreen, () => {
			Singleton<Menu>.Instance.ShowProcessingPopup(false);
		});
	}

	void ShowReloadScreen() {
		// The circuitId is mapped to a circuit index and then to a scene name before the reload
		// screen opens.
		Singleton<Game>.Instance.isExistingChallenge = true;
		Singleton<Game>.Instance.SceneName = GameSceneSelection.GameSceneName(GameSceneSelection.GetCircuitIndex(Singleton<Game>.Instance.UserChallengeInfo.circuitId)); 
        
		Singleton<Menu>.Instance.ShowProcessingPopup(false);
		
		Singleton<Menu>.Instance.TransitionKeys("ReloadScreen", TransitionState.In);
	}

	void RejectChallenge() {
		StartCoroutine(delayRejectChallenge());
	}

	/// <summary>
	/// After a 0.1 second wait it rejects the challenge, fetches the list again and ends in
	/// OnSuccessfulProcess.
	/// </summary>
	IEnumerator delayRejectChallenge(){
		yield return new WaitForSeconds(0.1f);
		Singleton<Menu>.Instance.ShowProcessingPopup(true);
		Singleton<Endpoints>.Instance.RejectChallengeFriend(Singleton<Game>.Instance.UserChallengeInfo.challengeId,
		                                                    () => {
			Singleton<Endpoints>.Instance.GetInboxList(OnSuccessfulProcess);
		}, () => {
			Singleton<Menu>.Instance.ShowProcessingPopup(false);
		});
	}
	
	//Delete button in inbox message view
	public void OnClickDelete(){
		string title = Singleton<Game>.Instance.TranslateString("fwc_reward_warning_label_1"); //Warning
		string msg = Singleton<Game>.Instance.TranslateString("inbox_message_delete"); //Delete message?
		string btnLabel = Singleton<Game>.Instance.TranslateString("inbox_delete_label").ToUpper();
		Singleton<Menu>.Instance.UpdateErrorMessage(title, msg, DeleteMessage, false, btnLabel);
	}
	
	void DeleteMessage(){		
		StartCoroutine(delayDeleteMessage());
	}
	
	/// <summary>
	/// Same flow as delayRejectChallenge, but only one callback is passed, so only a completed
	/// delete refreshes the list.
	/// </summary>
	IEnumerator delayDeleteMessage(){
		yield return new WaitForSeconds(0.1f);
		Singleton<Menu>.Instance.ShowProcessingPopup(true);
		Singleton<Endpoints>.Instance.DeleteInboxMessage(() => {
			Singleton<Endpoints>.Instance.GetInboxList(OnSuccessfulProcess);
		});
	}
	
	//clear button in write message view
	public void OnClickClear() {
		messageView.ResetWriteMessage();
		// The scroll view is reset 0.1 seconds after the text is cleared, and
		// delayContentScrollView checks messageView for null.
		StartCoroutine(delayContentScrollView());
	}

	IEnumerator delayContentScrollView(){
		yield return new WaitForSeconds(0.1f);
		if(messageView)
			messageView.scrollview.ResetPosition();
	}

	//Send button in write message view
	public void OnClickSend() {
		Debug.Log("MessageView: " + messageView);
		// Empty input shows a warning and returns without sending; if messageView is null, the
		// check is skipped and the send goes ahead.
		if(messageView && String.IsNullOrEmpty(messageView.writeInput.value)){

			string title = Singleton<Game>.Instance.TranslateString ("friends_warning_label");
			string text = Singleton<Game>.Instance.TranslateString ("friends_no_message_label");

			Singleton<Menu>.Instance.UpdateErrorMessage (title, text, null, true, "OK");

			return;
		}

		Singleton<Menu>.Instance.ShowProcessingPopup(true);
		Singleton<Endpoints>.Instance.SendInboxMessage(() =>
		{
			string str1 = Singleton<Game>.Instance.TranslateString("message_success");
			string str2 = Singleton<Game>.Instance.TranslateString("inbox_message_sent");
			string str3 = Singleton<Game>.Instance.TranslateString("ok_button").ToUpper();
			Singleton<Menu>.Instance.UpdateNoticeMessage(str1, str2, null, true, str3);
			// After the success notice the list is fetched again, so the sent message state is
			// reflected.
			Singleton<Endpoints>.Instance.GetInboxList(OnSuccessfulProcess);
		});
	}

	/// <summary>
	/// Switches back to the list view: it shows the inbox, its scroll view, the read panel and the
	/// inbox back button, hides the open message, its back button and the write panel, then hides
	/// the processing popup.
	/// </summary>
	void OnSuccessfulProcess(){
		
		Singleton<Menu>.Instance.TransitionKeys("OpenInbox", TransitionState.In);
		Singleton<Menu>.Instance.TransitionKeys("OpenInboxScrollView", TransitionState.In);
		Singleton<Menu>.Instance.TransitionKeys("OpenInboxMessage", TransitionState.Out);
		Singleton<Menu>.Instance.TransitionKeys("InboxBackBtn", TransitionState.In);
		Singleton<Menu>.Instance.TransitionKeys("InboxMsgBackBtn", TransitionState.Out);
		Singleton<Menu>.Instance.TransitionKeys("OpenReadMessage", TransitionState.In);
		Singleton<Menu>.Instance.TransitionKeys("OpenWriteMessage", TransitionState.Out);
		
		
		Singleton<Menu>.Instance.ShowProcessingPopup(false);
	}
}

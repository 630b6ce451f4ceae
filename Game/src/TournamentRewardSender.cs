/*
 * Collects a name, email and address and, for a "tw_phys" reward, submits them with the stored
 * reward's receipt and message id through ClaimTournamentReward. A successful claim closes the
 * form, moves the inbox back to its list and read-message panels, and marks the matching inbox
 * entry claimed. A failed claim only closes the form.
 */
using System;
using UnityEngine;

public class TournamentRewardSender : IxraLiaPopup {

	[SerializeField]
	private UIInput name;
	[SerializeField]
	private UIInput email;
	[SerializeField]
	private UIInput address;

	#region TRANSITIONS
	
	public override void TransitionIn (Action callback = null)
	{
		base.TransitionIn (callback);
	}
	
	public override void TransitionOut (Action callback = null)
	{
		base.TransitionOut (callback);
	}

	#endregion
	
	/// <summary>
	/// Both claim callbacks call this, so the form closes whether the claim succeeds or fails.
	/// </summary>
	public void CloseSendReplyReward()
	{
	    Singleton<Menu>.Instance.TransitionKeys("RewardTournamentSender", TransitionState.Out);
	}

    public void SendRewardReply()
    {
        // Only exactly empty fields are rejected; whitespace counts as filled.
        if (email.value == string.Empty || address.value == string.Empty || name.value == string.Empty)
		{
			Singleton<Menu>.Instance.UpdateErrorMessage(Singleton<Game>.Instance.TranslateString("fwc_reward_warning_label_1"),Singleton<Game>.Instance.TranslateString("fwc_reward_warning_label_2"), null, true,Singleton<Game>.Instance.TranslateString("ok_button"), true, -1);
		}
		else
        {
            // Only "tw_phys" rewards are sent. Any other type does nothing when submitted.
            if (Singleton<Game>.Instance.TournamentRewardInfo.type == "tw_phys")
            {
                // The processing popup is turned on before the request and turned off in both
                // callbacks, so neither outcome leaves it showing.
                Singleton<Menu>.Instance.ShowProcessingPopup(true);

                Singleton<Endpoints>.Instance.ClaimTournamentReward(name.value, Singleton<Game>.Instance.TournamentRewardInfo.receipt, email.value, address.value, Singleton<Game>.Instance.TournamentRewardInfo.messageId,
                    () => {
                        // Success path: three inbox panels open and three close, then the local
                        // inbox entry is updated.
                        Singleton<Menu>.Instance.ShowProcessingPopup(false);
                        CloseSendReplyReward();
                        Singleton<Menu>.Instance.TransitionKeys("InboxBackBtn", TransitionState.In);
                        Singleton<Menu>.Instance.TransitionKeys("OpenInboxScrollView", TransitionState.In);
                        Singleton<Menu>.Instance.TransitionKeys("OpenReadMessage", TransitionState.In);
                        Singleton<Menu>.Instance.TransitionKeys("OpenInboxMessage", TransitionState.Out);
                        Singleton<Menu>.Instance.TransitionKeys("OpenWriteMessage", TransitionState.Out);
                        Singleton<Menu>.Instance.TransitionKeys("InboxMsgBackBtn", TransitionState.Out);
                        UpdateInboxList();
                    },
                    () => {
                        // A failed claim closes the form with no error message, and the inbox
                        // entry keeps its old state.
                        Singleton<Menu>.Instance.ShowProcessingPopup(false);
                        CloseSendReplyReward();
                    }
                );
            }
        }
    }

    /// <summary>
    /// Matches by comparing each inbox id's string form with messageId.
    /// </summary>
    private void UpdateInboxList()
    {
        for (int i = 0; i < Singleton<SocialFeats>.Instance.inboxList.Count; i++)
        {
            if (Singleton<SocialFeats>.Instance.inboxList[i].id.ToString() == Singleton<Game>.Instance.TournamentRewardInfo.messageId)
            {
                // The loop doesn't stop at the first match, so every entry with a matching id is
                // marked.
                Singleton<SocialFeats>.Instance.inboxList[i].state = "claimed";
            }
        }
    }
}

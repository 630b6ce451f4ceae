/*
 * Collects an email and a postal address for a won FWC prize and submits them with the reward's
 * receipt. Game.FWCRewardInfo.type selects the endpoint: round rewards and season rewards go to
 * separate claim calls, and any other type sends nothing.
 */
using UnityEngine;

public class FWCRewardSender :  IxraLiaPopup
{
    [SerializeField]
    private UIInput email;

    [SerializeField]
    private UIInput address;

    public override void TransitionIn(System.Action callback = null)
    {
        base.TransitionIn(callback);         
    }

    public override void TransitionOut(System.Action callback = null)
    {
        base.TransitionOut(callback);
    }

    public void CloseSendReplyReward()
    {
        Singleton<Menu>.Instance.TransitionKeys("RewardFWCSender", TransitionState.Out);
    }

    public void SendRewardReply()
    {
        // If either field is empty, a translated warning dialog with an OK button appears and no
        // request is made.
        if (email.value == string.Empty || address.value == string.Empty)
        {
            Singleton<Menu>.Instance.UpdateErrorMessage(Singleton<Game>.Instance.TranslateString("fwc_reward_warning_label_1"),
                                                        Singleton<Game>.Instance.TranslateString("fwc_reward_warning_label_2"),
                                                        null,
                                                        true,
                                                        Singleton<Game>.Instance.TranslateString("ok_button"));
            return;
        }

        if (Singleton<Game>.Instance.FWCRewardInfo.type == "FWCRound")
        {
            // A processing popup covers the request. Success hides it and closes this popup;
            // failure only hides it, leaving the typed values in place for another try.
            Singleton<Menu>.Instance.ShowProcessingPopup(true);
            Singleton<Endpoints>.Instance.ClaimFWCSeasonRound(Singleton<Game>.Instance.FWCRewardInfo.receipt, email.value, address.value, delegate()
            {
                Singleton<Menu>.Instance.ShowProcessingPopup(false);
                CloseSendReplyReward();
            },
            delegate()
            {
                Singleton<Menu>.Instance.ShowProcessingPopup(false);
            });
        }
        else if (Singleton<Game>.Instance.FWCRewardInfo.type == "FWCSeason")
        {
            Singleton<Menu>.Instance.ShowProcessingPopup(true);
            // Season claims follow the same flow as round claims but use the season endpoint.
            Singleton<Endpoints>.Instance.ClaimFWCSeason(Singleton<Game>.Instance.FWCRewardInfo.receipt, email.value, address.value, delegate()
            {
                Singleton<Menu>.Instance.ShowProcessingPopup(false);
                CloseSendReplyReward();
            },
            delegate()
            {
                Singleton<Menu>.Instance.ShowProcessingPopup(false);
            });
        }
    }   
}

/*
 * Contributor popup that clears the FWCController showing flag in a parent object before running
 * the base transition out.
 */
using UnityEngine;
using System;

public class ContributorController : IxraLiaTweenPopup
{
	public UILabel RacerSurnameLabel;

    public override void TransitionIn (Action callback = null)
	{
        base.TransitionIn(callback);
	}
	
	public override void TransitionOut (Action callback = null)
	{

        FWCController _fwccontroller = this.gameObject.GetComponentInParent<FWCController>();

        // Cleared before the base transition so the parent no longer counts the contributor list
        // as shown.
        _fwccontroller.isShowingContributors = false;


		base.TransitionOut (callback);
	}

	public void CloseContributor()
	{
        Singleton<Menu>.Instance.TransitionKeys("ContributionScreen", TransitionState.Out,null);
	}
}

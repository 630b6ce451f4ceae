/*
 * Lets the player pick a sponsor for the equipped bike. TransitionIn rebuilds the list: it
 * disables the confirm button, destroys the old grid items and starts PopulateSponsor.
 * PopulateSponsor then creates one item per eligible sponsor and afterwards shows or hides the "no
 * sponsors" label. Each SponsorSelectItem calls back into OnSponsorChange when clicked, which
 * re-enables confirm. ConfirmSponsor sends the choice held in Bikes.selectedSponsor to the server.
 * On success it writes the sponsor id to the equipped bike and every owned "Open" bike, then runs
 * the menu transitions.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class SponsorSelectController : IxraLiaTweenPopup, IMenuTransition {
	[SerializeField] GameObject sponsorSelectPrefab;

	[SerializeField] UIButton confirmButton;
	[SerializeField] UILabel confirmLabel;
	[SerializeField] BoxCollider2D boxcollider;

	[SerializeField] UIGrid grid;
	[SerializeField] UIScrollView scrollview;
	[SerializeField] UICenterOnChild centeredChild;
	[SerializeField] UILabel centerLabel;

	/// <summary>
	/// Holds the items from the latest population so that OnSponsorChange can clear every
	/// highlight. It is replaced on each repopulation.
	/// </summary>
	List<SponsorSelectItem> sponsorItemList = new List<SponsorSelectItem> ();

	[SerializeField] CollectSponsorPaymentController collectsponsorpayment;
	[SerializeField] TransitionButton transitionbuttonOpen;
	[SerializeField] TransitionButton transitionbuttonClose;
	[SerializeField] GameObject closeButton;

	public List<sponsorimages> sponsorsTexture = new List<sponsorimages> ();

	[System.Serializable]
	public class sponsorimages {
		public string sponsorname;
		public Texture2D sponsorLogoTexture;
		public Texture2D sponsorBikeTexture;
	}

	public override void TransitionIn (Action callback = null) {
		base.TransitionIn (callback);
		SetUpSponsors ();
	}

	public override void TransitionOut (Action callback = null) {
		base.TransitionOut (callback);
	}

	void SetUpSponsors () {
		ConfirmStatus (false);
		// Destroy is deferred by Unity until the end of the frame, so childCount stays fixed and
		// indexing by i reaches every old child.
		for (int i = 0; i < grid.gameObject.transform.childCount; i++) {
			Destroy (grid.gameObject.transform.GetChild (i).gameObject);
		}
		StartCoroutine (PopulateSponsor ());

		closeButton.SetActive (true);
		// An "Open" bike with no sponsorship hides the close button, so this screen can only be
		// left by confirming a sponsor.
		if (Singleton<Bikes>.Instance.equippedBike.Category == "Open") {
			if (string.IsNullOrEmpty (Singleton<Bikes>.Instance.equippedBike.Sponsorship) || Singleton<Bikes>.Instance.equippedBike.Sponsorship == string.Empty) {
				closeButton.SetActive (false);
			}
		}
	}

	IEnumerator delayCheckSponsors () {
		yield return new WaitForSeconds (0.1f);
		grid.Reposition ();
		// Runs after the 0.1 s wait and a reposition, when the destroyed children are gone, so the
		// count reflects only the new items.
		if (grid.gameObject.transform.childCount <= 0) {
			centerLabel.gameObject.SetActive (true);
			centerLabel.text = Singleton<Game>.Instance.TranslateString ("sponsor_no_sponsors_label");
		} else {
			centerLabel.gameObject.SetActive (false);
			centerLabel.text = string.Empty;
		}

	}

	void ConfirmStatus (bool isActive) {
		if (isActive) {
			if (confirmButton) {
				confirmButton.state = UIButtonColor.State.Normal;
			}
			if (boxcollider) {
				boxcollider.enabled = true;
			}
			// The label colour change is gated on confirmButton because the disabled colour is
			// read from it.
			if (confirmButton) {
				confirmLabel.color = Color.white;
			}
		} else {
			if (confirmButton) {
				confirmButton.state = UIButtonColor.State.Disabled;
			}
			if (boxcollider) {
				boxcollider.enabled = false;
			}
			if (confirmButton) {
				confirmLabel.color = confirmButton.disabledColor;
			}
		}
	}

	IEnumerator PopulateSponsor () {
		// The 0.1 s wait lets the destroys queued in SetUpSponsors take effect before new children
		// are parented to the grid.
		yield return new WaitForSeconds (0.1f);

		List<SponsorInfo> sponsorList = new List<SponsorInfo> (Singleton<Bikes>.Instance.sponsors);
		sponsorItemList = new List<SponsorSelectItem> ();
		for (int i = 0; i < sponsorList.Count; i++) {
			// Sponsors with categoryId 3 or 4, with id 15, or with available equal to 0 get no
			// item.
			if (sponsorList[i].categoryId == 3 || sponsorList[i].categoryId == 4 || sponsorList[i].id == 15 || sponsorList[i].available == 0)
				continue;

			GameObject sponsor = Instantiate (sponsorSelectPrefab, Vector3.zero, Quaternion.identity) as GameObject;
			sponsor.transform.parent = grid.transform;
			sponsor.transform.localScale = Vector3.one;
			SponsorSelectItem sponsorItem = sponsor.GetComponent<SponsorSelectItem> ();
			sponsorItem.SetSelectSponsor (sponsorList[i]);
			sponsorItem.sponsorSelect = this;

			// Sponsorship stores the sponsor id as a string, so the id is converted to a string
			// before comparing. A match pre-highlights the item and scrolls it to the centre.
			if (Singleton<Bikes>.Instance.equippedBike.Sponsorship == sponsorList[i].id.ToString ()) {
				sponsorItem.SelectSponsor (true);
				centeredChild.CenterOn (sponsorItem.transform);
			}
			sponsorItemList.Add (sponsorItem);
		}
		StartCoroutine (delayCheckSponsors ());
	}

	public void OnSponsorChange (SponsorSelectItem selectedSponsor) {
		ConfirmStatus (true);
		// Clears every highlight. The clicked item re-selects itself afterwards in
		// OnSponsorClicked.
		foreach (SponsorSelectItem item in sponsorItemList) {
			item.SelectSponsor (false);
		}
		centeredChild.CenterOn (selectedSponsor.transform);
	}

	public void ConfirmSponsor () {
		Singleton<Menu>.Instance.ShowProcessingPopup (true);
		// The second callback only hides the processing popup. On success SetConfirm also hides
		// it.
		Singleton<Endpoints>.Instance.AttachSponsor (() => {
			Singleton<Bikes>.Instance.equippedBike.Sponsorship = Singleton<Bikes>.Instance.selectedSponsor.id.ToString ();
			SetConfirm ();

			for (int i = 0; i < Singleton<Bikes>.Instance.ownedBikes.Count; i++) {
				// Only owned bikes in the "Open" category take the new sponsor as well.
				if (Singleton<Bikes>.Instance.ownedBikes[i].Category == "Open")
					Singleton<Bikes>.Instance.ownedBikes[i].Sponsorship = Singleton<Bikes>.Instance.selectedSponsor.id.ToString ();
			}
		}, () => {
			Singleton<Menu>.Instance.ShowProcessingPopup (false);
		});
	}

	void SetConfirm () {
		transitionbuttonOpen.OpenCollectSponsor ();
		transitionbuttonClose.OpenSponsorSelect ();
		transitionbuttonOpen.OpenCollectSponsorToGarageBackBtn ();
		transitionbuttonClose.OpenSponsorSelectToCollectSponsorBackBtn ();

		Singleton<Menu>.Instance.ShowProcessingPopup (false);
	}
}

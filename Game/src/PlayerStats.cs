/*
 * Profile screen filled from the Player and Bikes singletons. TransitionIn is refused while
 * EquippedBikeId is -1. After the base transition calls back, stats are initialized if the
 * equipped bike has a name; otherwise the bike image is tinted shadedColor. PlayerStatInfo then
 * writes trophies, name, level, rank, score, progress and bike details. OnEnable records the first
 * profile texture it sees as the shared defaultPic.
 */
using UnityEngine;
using System.Collections;

public class PlayerStats : StatsInfoController, IMenuTransition {
	[SerializeField]
	protected UILabel challengeTrophy;
	[SerializeField]
	protected UILabel goldTrophy;
	[SerializeField]
	protected UILabel silverTrophy;
	[SerializeField]
	protected UILabel bronzeTrophy;
	[SerializeField]
	protected UILabel playerName;
	[SerializeField]
	protected UILabel playerLevel;
	
	[SerializeField]
	protected BikeDetails bikedetails;
	
	[SerializeField]
	protected UITexture profilePic;
	[SerializeField]
	protected UITexture bikeImage;
	[SerializeField]
	protected UITexture riderImage;
	
	[SerializeField]
	protected UILabel playerRank;
	[SerializeField]
	protected UILabel playerScore;
	
	[SerializeField]
	protected GameObject rankScore;
	
	[SerializeField]
	protected GameObject[] locks;
	
	[SerializeField]
	protected Color shadedColor;
	[SerializeField]
	protected Color normalColor;
	
	[SerializeField]
	protected UIProgressBar progressbar;
	/// <summary>
	/// Static, so it is shared by every instance; it is taken from the texture of the first
	/// instance enabled.
	/// </summary>
	public static Texture2D defaultPic;
	
	IEnumerator Disable() {
		yield return new WaitForSeconds(0.2f);
		riderImage.gameObject.SetActive(false);
	}

	public void DisableRider(){
		// Hides the rider image 0.2 seconds after the call.
		StartCoroutine("Disable");
	}

	/// <summary>
	/// Hides lock entries 0 to 3 after one second, so locks needs at least four elements.
	/// </summary>
	IEnumerator DisableLocks(){
		yield return new WaitForSeconds(1f);
		for(int i = 0; i <= 3; i++){
			locks[i].SetActive(false);
		}
	}
	
	public void DisableLock() {
	}
	
	protected override void OnEnable() {
		if(defaultPic == null) {
			defaultPic = profilePic.mainTexture as Texture2D;
		}
		base.OnEnable();
		UpdateProfilePic(Singleton<Player>.Instance.ProfilePix);
	}
	
	protected override void OnDisable() {
		base.OnDisable();
	}
	
	protected virtual void UpdateProfilePic(Texture playerPx) {
		profilePic.mainTexture = playerPx;
		profilePic.keepAspectRatio = UIWidget.AspectRatioSource.Free;
	}
	
	protected virtual void PlayerStatInfo() {
		// The default picture is applied first and then replaced by ProfilePix further down.
		if(defaultPic != null) {
			UpdateProfilePic(defaultPic);
		}
		
		// "n0" adds group separators and drops decimals, e.g. 12345 becomes "12,345" under an
		// en-US culture.
		challengeTrophy.text = Singleton<Player>.Instance.PlayerTrophies.challenge.ToString ("n0");
		goldTrophy.text = Singleton<Player>.Instance.PlayerTrophies.gold.ToString ("n0");
		silverTrophy.text = Singleton<Player>.Instance.PlayerTrophies.silver.ToString ("n0");
		bronzeTrophy.text = Singleton<Player>.Instance.PlayerTrophies.bronze.ToString ("n0");
		playerName.text = Singleton<Player>.Instance.Username + "";
		playerLevel.text = Singleton<Player>.Instance.UserLevel + "";
		
		// A rank of -1 leaves the rank and score labels as they were.
		if(Singleton<Player>.Instance.Rank != -1) {
			playerRank.text = Singleton<Player>.Instance.Rank + "";
			playerScore.text = Singleton<Player>.Instance.Score.ToString ("n0");
		}

		UpdateProfilePic(Singleton<Player>.Instance.ProfilePix);
		
		UpdateProgressBar();
		
		bikedetails.InitializeBikeDetails(Singleton<Bikes>.Instance.equippedBike);
	}
	
	protected virtual bool TransitionFailCondition() {
		return Singleton<Bikes>.Instance.EquippedBikeId == -1;
	}
	
	public override void TransitionIn(System.Action callback) {
		if(TransitionFailCondition())
			return;
		
		base.TransitionIn(callback);
		
	}

	protected override void TransitionInCallback() {
		base.TransitionInCallback();
		
		if(!string.IsNullOrEmpty(Singleton<Bikes>.Instance.equippedBike.Name)) {
			InitializeStats();
		}
		else {
			bikeImage.color = shadedColor;
		}
		
		PlayerStatInfo();
	}
	
	public virtual void DisableRank() {
		rankScore.SetActive(false);
	}
	
	protected virtual void UpdateProgressBar() {
		// The bar is set to 0.5 first, then overwritten by the value Game computes from level,
		// next-level XP and current XP.
		progressbar.value = 0.5f;
		float f = Singleton<Game>.Instance.UpdateProgressBar(
			Singleton<Player>.Instance.UserLevel, 
			Singleton<Player>.Instance.UserNextXp,
			Singleton<Player>.Instance.UserXp
			);

		progressbar.value = f;
	}
	
	protected override void InitializeStats() {
		base.InitializeStats();
		
		bikeImage.mainTexture = Singleton<Images>.Instance.GetTexture("Bikes", Singleton<Bikes>.Instance.equippedBike.ImageUrl);
		bikeImage.color = normalColor;

		if (riderImage) {
			Singleton<Bikes>.Instance.LoadRiderTextureFromAnywhere(riderImage, Singleton<Bikes>.Instance.equippedBike);
		}
		
		// Each lock is shown when its staff value is 0, in the order general manager, head
		// mechanic, personal trainer, publicist.
		locks[0].SetActive(Singleton<Bikes>.Instance.equippedBike.GeneralManager == 0);
		locks[1].SetActive(Singleton<Bikes>.Instance.equippedBike.HeadMechanic == 0);
		locks[2].SetActive(Singleton<Bikes>.Instance.equippedBike.PersonalTrainer == 0);
		locks[3].SetActive(Singleton<Bikes>.Instance.equippedBike.Publicist == 0);
		
	}
	
}

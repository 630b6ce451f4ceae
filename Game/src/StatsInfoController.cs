using UnityEngine;

/// <summary>
/// Base of the stats panels: a tween popup with the seven stat bars of a bike. When the panel has
/// opened, its back button becomes Menu's back button.
/// </summary>
public class StatsInfoController : IxraLiaTweenPopup {
	[SerializeField]
	protected StatBarTweener topspeed;
	[SerializeField]
	protected StatBarTweener acceleration;
	[SerializeField]
	protected StatBarTweener handling;
	[SerializeField]
	protected StatBarTweener teamManager;
	[SerializeField]
	protected StatBarTweener chiefEngineer;
	[SerializeField]
	protected StatBarTweener personalTrainer;
	[SerializeField]
	protected StatBarTweener publicityManager;
	[SerializeField]
	protected GameObject backButton;

	protected bool transitionFinished;

	protected void RegisterBackButton() {
		Singleton<Menu>.Instance.SetBackButton(backButton);
	}

	protected override void TransitionInCallback() {
		base.TransitionInCallback();
		RegisterBackButton();
		transitionFinished = true;
	}

	/// <summary>
	/// Fills the bars from the equipped bike.
	/// </summary>
	protected virtual void InitializeStats() {
		InitializeBars(Singleton<Bikes>.Instance.equippedBike);
	}

	/// <summary>
	/// Fills the bars from a bike: block counts from the Max values first, then the levels. The
	/// top speed bar shows braking.
	/// </summary>
	protected void InitializeBars(BikeTemplate bike) {
		topspeed.InitializeBlocks(bike.MaxBraking);
		acceleration.InitializeBlocks(bike.MaxAcceleration);
		handling.InitializeBlocks(bike.MaxHandling);
		teamManager.InitializeBlocks(bike.MaxGeneralManager);
		chiefEngineer.InitializeBlocks(bike.MaxHeadMechanic);
		personalTrainer.InitializeBlocks(bike.MaxPersonalTrainer);
		publicityManager.InitializeBlocks(bike.MaxPublicist);
		topspeed.SetLevel(bike.Braking, 0.1f);
		acceleration.SetLevel(bike.Acceleration, 0.1f);
		handling.SetLevel(bike.Handling, 0.1f);
		teamManager.SetLevel(bike.GeneralManager, 0.1f);
		chiefEngineer.SetLevel(bike.HeadMechanic, 0.1f);
		personalTrainer.SetLevel(bike.PersonalTrainer, 0.1f);
		publicityManager.SetLevel(bike.Publicist, 0.1f);
	}
}

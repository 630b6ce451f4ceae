using UnityEngine;

/// <summary>
/// Shows and hides the tutorial control hints on the gameplay screen.
/// </summary>
public class GamePlayFTUEController : MonoBehaviour
{
	[SerializeField] // LAYOUT: Gameplay_Screen_1280 -> Container -> Controls_Holder -> Container_Button -> Container_Throttle -> Sprite_Arrow
	private GameObject ThrottleArrowObj;
	[SerializeField] // LAYOUT: Gameplay_Screen_1280 -> Container -> Controls_Holder -> Container_Button -> Container_Brake -> Sprite_Arrow
	private GameObject BrakeArrowObj;

	[SerializeField] // LAYOUT: GamePlay -> Container -> Controls_Holder -> Container_Button -> Container_Brake/Container_Throttle -> (0-3 = Hold/Release)
	private GameObject[] TextObj;

	// LAYOUT: Gameplay_Screen_1280 -> Container -> FTUE_Comments -> Container -> NPC_Dylan -> NPC_Dylan_000
	[SerializeField]
	private GameObject DylanObj;
	// LAYOUT: Gameplay_Screen_1280 -> Container -> FTUE_Comments -> Container -> Container -> Label_BEYELLOW
	[SerializeField]
	private UILabel DylanLabel;

	[SerializeField] // LAYOUT: Gameplay_Screen_1280 -> Container -> Background_Controls/Background_Score
	private GameObject DimObj;

	[SerializeField] // LAYOUT: Gameplay_Screen_1280 -> Container -> FTUE_ContextSensitive_2/_3
	private GameObject BeforeStartObj;
	[SerializeField] // LAYOUT: Gameplay_Screen_1280 -> Container -> Container_Tournament -> FTUE_ContextSensitive_1
	private GameObject ScoreInfoObj;

	private void Start()
	{

	}

	public void ShowBeforeStart( bool isShow )
	{

	}

	public void ShowScoreInfo( bool isShow )
	{

	}

	public void ShowThrottleArrow( bool isShow )
	{
		ScaleObj(ThrottleArrowObj, isShow);
	}
	public void ShowBrakeArrow( bool isShow )
	{
		ScaleObj(BrakeArrowObj, isShow);
	}

	public void ShowDimBackground( bool isShow )
	{
		DimObj.SetActive(isShow);
	}

	public void CloseDylan()
	{
	}

	public void ScreenString1()
	{
	}

	public void ScreenString2()
	{
	}

	public void ScoringInfoString()
	{
	}

	/// <summary>
	/// TextObj order: [0] hold brake, [1] release brake, [2] hold throttle, [3] release throttle,
	/// so the array needs at least four entries.
	/// </summary>
	public void ShowHoldBrake( bool isShow )
	{
		ScaleObj(TextObj[0], isShow);
	}
	public void ShowHoldThrottle( bool isShow )
	{
		ScaleObj(TextObj[2], isShow);
	}

	public void ShowReleaseBrake( bool isShow )
	{
		ScaleObj(TextObj[1], isShow);
	}
	public void ShowReleaseThrottle( bool isShow )
	{
		ScaleObj(TextObj[3], isShow);
	}

	/// <summary>
	/// Hides by scaling to zero; the object stays active.
	/// </summary>
	private void ScaleObj(GameObject go, bool isScale)
	{
		Vector3 v = Vector3.zero;
		if ( isScale )
		{
			v = Vector3.one;
		}
		go.transform.localScale = v;
	}
}

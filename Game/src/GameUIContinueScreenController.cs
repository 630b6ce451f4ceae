/*
 * Shows the continue popup. It passes the time-up-only flag to the popup's own component, pauses
 * the simulation through a static flag, and routes the continue button to gameplay.
 */
using UnityEngine;

public class GameUIContinueScreenController : MonoBehaviour
{
	/// The holder game object for all child game objects within this component.
	public GameObject holder;
	
	public GameObject postScreenHolder;
	private Continuescreenenable contscreen;

	public void ShowScreen()
	{		
		if(!contscreen)
			contscreen = holder.GetComponent<Continuescreenenable>();
		
		if(contscreen)
		  contscreen.isTimesUpOnly = isOnlyTimeUP;

		IxraLiaGamePlugin.gPauseSimulation = true;
		holder.SetActive(true);
		
	}
	
	public void HideScreen()
	{
		holder.SetActive(false);
	}
	
	/// OnQuitButtonClicked event.
	public void OnQuitButtonClicked()
	{
		postScreenHolder.SetActive(true);
		
	}
	
	public void OnContinueButtonClicked()
	{
		Debug.Log("Continue with 10s");
		IxraLiaGameplay.Instance.OnContinueButtonClicked();
		
	}
	
	/// <summary>
	/// Only ShowScreen reads this, so callers set it before showing the screen.
	/// </summary>
	public bool isOnlyTimeUP = false;
	
}

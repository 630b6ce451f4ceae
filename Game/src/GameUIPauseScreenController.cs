using UnityEngine;
using UnityEngine.SceneManagement;

public class GameUIPauseScreenController : MonoBehaviour
{
	/// The holder game object for all child game objects within this component.
	public GameObject holder;

	/// ShowScreen event.
	public void ShowScreen()
	{
		// Pauses the simulation; HideScreen does not clear this flag.
		IxraLiaGamePlugin.gPauseSimulation = true;
		holder.SetActive(true);
	}

	/// HideScreen event.
	public void HideScreen()
	{
		holder.SetActive(false);
	}

	/// OnQuitButtonClicked event.
	public void OnQuitButtonClicked()
	{
		//return to main scene
		SceneManager.LoadScene ("IxraLia");
	}

}

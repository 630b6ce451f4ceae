/*
 * Drives the on-screen brake button the same way the accelerate button is driven. The state
 * methods pick one of three brake sprite names and resize the sprite. ButtonStatus gates input
 * through the collider. OnPress sends each down and release to the gameplay singleton.
 */
using UnityEngine;

public class BrakeButtonController : MonoBehaviour
{
	[SerializeField] private UISprite sprite;
	[SerializeField] private BoxCollider2D boxcollider;

	public bool usingKeyboardControls = true;

	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
	}


	public void StateDisabled() {
		sprite.spriteName = "btn2a v4";
		sprite.MakePixelPerfect();		
	}

	public void StateEnabled() {
		sprite.spriteName = "btn2b v4";
		sprite.MakePixelPerfect();	
	}

	public void StateActivated() {
		sprite.spriteName = "btn2c v4";
		sprite.MakePixelPerfect();	
	}



	public void ButtonStatus(bool isEnable) {
		// Disabling the collider stops NGUI touch hits, so no brake calls reach the gameplay
		// singleton until it is re-enabled.
		boxcollider.enabled = isEnable;
	}

	/// <summary>
	/// NGUI passes true on press and false on release, so every brake down is paired with a release
	/// call.
	/// </summary>
	void OnPress(bool pressed) {
		Debug.Log("NGUI brake press " + pressed);
		if (pressed) {
			IxraLiaGameplay.Instance.OnBrakeButtonDown();
		} else {
			IxraLiaGameplay.Instance.OnBrakeButtonRelease();
		}
	}
}

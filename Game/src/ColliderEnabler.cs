/*
 * Turns a box collider on while the linked animation controller plays forward and off when it does
 * not. A click runs the camera animation only when the animated object sits at local x 0 or -350.
 */
using UnityEngine;

public class ColliderEnabler : MonoBehaviour {
	
	[SerializeField]
	private AnimationController animationController;
	
	[SerializeField]
	private BoxCollider2D boxCollider;
	
	/// <summary>
	/// Remembers the collider state, so the enable or disable branch and the back-button
	/// registration run once per change instead of every frame.
	/// </summary>
	private bool isEnabled;
	
	private void Start ()
	{
	
	}
	
	private void Update ()
	{
		if(animationController.isPlayForward)
		{
			if(!isEnabled)
			{
				Menu.Instance.SetBackButton(gameObject);
				boxCollider.enabled = true;
				isEnabled = true;
			}
		}
		else 
		{
			if(isEnabled)
			{
				boxCollider.enabled = false;
				isEnabled = false;
			}
		}
	}
	
	private void OnClick()
	{
		Vector3 pos = animationController.gameObject.transform.localPosition;
		if(pos.x == 0)
		{
			animationController.ForCameraAnimation();
		}
		else if(animationController.gameObject.transform.localPosition.x == -350)
		{
			Menu.Instance.SetBackButton(null);
			Audio.Instance.PlayTrack("SFX/Menu Close");
			animationController.ForCameraAnimation();
		}
	}
}

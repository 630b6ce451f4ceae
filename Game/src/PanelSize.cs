/*
 * Keeps this object's UIWidget the same size as the given panel's window.
 */
using UnityEngine;

public class PanelSize : MonoBehaviour {

	[SerializeField] UIPanel roopanel = null ; 

	UIWidget widget; 
	int savewidth ; 
	int saveheight ; 

	// Use this for initialization
	void Start () 
	{

		if (!widget) widget = gameObject.GetComponent<UIWidget>() ; 

		widget.width = (int) roopanel.GetWindowSize().x ; 
		widget.height = (int)roopanel.GetWindowSize().y;
		savewidth = widget.width ; 
		saveheight = widget.height; 
	}
	
	// Update is called once per frame
	void Update () 
	{

		// Sizes are truncated to int before comparing, so a window 1024.6 wide gives a widget 1024
		// wide and stops further updates.
		if (((int)roopanel.GetWindowSize().x == widget.width) &&
		   	((int)roopanel.GetWindowSize().y == widget.height))
			return ; 

		widget.width = (int) roopanel.GetWindowSize().x ; 
		widget.height = (int)roopanel.GetWindowSize().y;
		savewidth = widget.width ; 
		saveheight = widget.height; 
	}
}

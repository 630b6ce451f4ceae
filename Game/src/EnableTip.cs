/*
 * Mirrors this object's active state onto the tip label: shown on enable, hidden on disable.
 */
using UnityEngine;

public class EnableTip : MonoBehaviour {
	
	[SerializeField] private GameObject tipLabelObj;
	
	void Start () 
	{
		
	}
	
	void Update () 
	{
		
	}
	
	void OnEnable()
	{
		tipLabelObj.SetActive(true);
	}
	
	void OnDisable()
	{
		tipLabelObj.SetActive(false);
	}
}

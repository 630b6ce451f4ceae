using UnityEngine;
public class HUDFPS : MonoBehaviour {
	
	public float updateInterval = 0.5f;
	
	private float accum   = 0;
	private int   frames  = 0;
	private float timeleft;
	
	private GUIText guitext;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
}

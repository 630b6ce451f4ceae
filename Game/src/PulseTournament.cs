/*
 * Each time the object is enabled, a stored tournament flag decides whether its alpha tween pulses
 * between full and half opacity or stays off at full opacity.
 */
using UnityEngine;

public class PulseTournament : MonoBehaviour {

    [SerializeField] TweenAlpha tweenalpha;




	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    private void OnEnable()
    {
        CheckPulse();
    }

    private void CheckPulse() {

        // A missing key is stored as 0, so a first run pulses.
        if(!SecurePrefs.HasKey("IsPlayedTournament"))
        {
            SecurePrefs.SetInt("IsPlayedTournament", 0);
        }

        if (SecurePrefs.GetInt("IsPlayedTournament") == 1)
        {
            tweenalpha.from = 1.0f;
            tweenalpha.to = 1.0f;
            tweenalpha.enabled = false;
        }
        else
        {
            tweenalpha.from = 1.0f;
            tweenalpha.to = 0.5f;
            tweenalpha.enabled = true;
        }
  
    }
}

/*
 * On enable, this shows the race ticket object and its label, then hides both when a tournament is
 * running and the selected tournament's rules include "free_ticket".
 */
using System;
using UnityEngine;

public class CheckerRaceTicket : MonoBehaviour
{
	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	    
	}


    [SerializeField]
    GameObject startObj;

    [SerializeField]
    GameObject rObj;

    [SerializeField]
    UILabel rLabel;

    [SerializeField]
    float starty = 15.2f;

    void OnEnable()
    {
        ShowRaceTicketValue(true);
        if(Game.Instance.isTournament && Tournament.Instance.selectedTournament.rulesModification.Contains("free_ticket"))
        {
            ShowRaceTicketValue(false);
        }
    }

    void ShowRaceTicketValue(bool isShow)
    {
        rObj.SetActive(isShow);
        rLabel.gameObject.SetActive(isShow);
        // In both cases the start object's local y is reset to starty, keeping its x and z.
        Vector3 v = startObj.transform.localPosition;
        v.y = starty;
        if(!isShow)
        {
            v.y = starty;
        }
        startObj.transform.localPosition = v;
    }
}

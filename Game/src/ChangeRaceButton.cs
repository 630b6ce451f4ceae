/*
 * Each time the object is enabled, this styles its sprite and the parent's UIButton as a red
 * button during a tournament and as a green one otherwise, using the configurable names and
 * heights.
 */
using UnityEngine;

public class ChangeRaceButton : MonoBehaviour
{
    UISprite spritebutton;
    UIButton uibutton;
    public string greenbuttonname = "btn_green";
    public int greenbuttonheight = 80;

    public string redbuttonname = "btn_Race_red";
    public int redbuttonheight = 83;
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	    
	}
    void OnEnable()
    {
        // Both components are fetched only once and reused on later enables.
        if (!spritebutton)
        {
            spritebutton = gameObject.GetComponent<UISprite>();
        }
        if (!uibutton)
        {
            uibutton = gameObject.transform.parent.gameObject.GetComponent<UIButton>();
        }
        if (Game.Instance.isTournament)
        {
           spritebutton.spriteName = redbuttonname;
           spritebutton.height = redbuttonheight;
           // normalSprite gets the same name so the button's idle state matches the chosen colour.
           uibutton.normalSprite = redbuttonname;
        }
        else
        {
           spritebutton.spriteName = greenbuttonname;
           spritebutton.height = greenbuttonheight;
           uibutton.normalSprite = greenbuttonname;
        }
    }

}

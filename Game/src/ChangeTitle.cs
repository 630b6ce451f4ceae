/*
 * Copies one header label's text into the title label, chosen by which toggle is on.
 */
using UnityEngine;

public class ChangeTitle : MonoBehaviour
{
	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    [SerializeField]
    UILabel titleLabel;

    [SerializeField]
    UIToggle[] toggle;

    [SerializeField]
    UILabel[] HeaderLabel;

    public void ToggleOn()
    {
        // This ends as the 1-based index of the last active toggle, or 1 when none is on; for
        // example, toggles off, on, off give 2, which shows HeaderLabel[1].
        int var = 1;
        for(int i = 0; i < toggle.Length; i++)
        {
            if(toggle[i].value)
            {
                var = i+1;
            }
        }
        	// Only the values 1 to 4 are handled, so a fifth or later toggle leaves the title
        	// unchanged.
        	switch (var)
	        {
		    case  1 :
			    titleLabel.text = HeaderLabel[0].text; break;
		    case  2 :
			    titleLabel.text = HeaderLabel[1].text; break;
            case  3 :
			    titleLabel.text = HeaderLabel[2].text; break;
            case  4:
			    titleLabel.text = HeaderLabel[3].text; break;
	        }
    }

}

/*
 * Drives a combo counter badge built from a sprite backplate and two labels, animating it with
 * coroutines. Public entry points start coroutines that swap the backplate's sprite name frame by
 * frame, pulse the badge's scale with TweenScale and recolor the labels. The shared field
 * tempcombo holds the label text last animated, so a coroutine only plays when the shown count has
 * changed. Clearing it on a combo break makes the next scale animation play the full build-up
 * again. MoveOffScreen parks the badge's parent object left of view or returns it to the origin.
 */
using UnityEngine;
using System.Collections;

public class GreenComboController:MonoBehaviour
{
	[SerializeField]
	UISprite Green;
    [SerializeField]
    GameObject GreenLabel1;
    [SerializeField]
    GameObject GreenLabel2;
    [SerializeField]
    GameObject GreenCombo;
	[SerializeField]
	GameObject greenGo;
    [SerializeField]
    GameObject movableObj;
    public bool isAnimating = false;
    public bool isScaleStarted = false;
    UILabel greenlabel1;
    UILabel greenlabel2;
    /// <summary>
    /// Last label text an animation was played for; empty means no combo is showing.
    /// </summary>
    string tempcombo;

    /// <summary>
    /// Label tint used on the insurance frames of the blink.
    /// </summary>
    public Color testColor;
    /// <summary>
    /// Label color read in Start, used to restore the labels between insurance frames.
    /// </summary>
    public Color oldColor;

    // Use this for initialization
    void Start()
    {
        tempcombo = string.Empty;
        if(!greenlabel1)
        {
            greenlabel1 = GreenLabel1.GetComponent<UILabel>();
        }
        if (greenlabel1)
        {
            greenlabel1.text = "0";
        }

        // Captured after the text is set, so it holds the label's own color from the scene.
        oldColor = greenlabel1.color;
        testColor = new Color32(77, 234, 254, 255);
    }

    /// <summary>
    /// Always replays the full build-up when the count changed, unlike ScaleAnimate, which does so
    /// only after a break or on first use.
    /// </summary>
    public void InitAnimate()
    {
        isScaleStarted = false;
        StartCoroutine(delayAnimateGreen());
    }

    public void ComboBreak()
    {
        isScaleStarted = false;
        StartCoroutine(delayComboBreak());
    }

    public void ScaleAnimate()
    {
        StartCoroutine(delayScaleAnim());
    }

    public void ComboInsuranceActivated()
    {
        StartCoroutine(delayComboInsuranceActivated());
    }

    /// <summary>
    /// Looks up the label components lazily, then skips any assignment whose color already matches.
    /// </summary>
    void ChangeColorLabel(Color color)
    {
        if (!greenlabel1)
        {
            greenlabel1 = GreenLabel1.GetComponent<UILabel>();
        }
        if (!greenlabel2)
        {
            greenlabel2 = GreenLabel2.GetComponent<UILabel>();
        }
        if (greenlabel1)
        {
            if (greenlabel1.color != color)
            {
                greenlabel1.color = color;
            }
        }
        if (greenlabel2)
        {
            if (greenlabel2.color != color)
            {
                greenlabel2.color = color;
            }
        }
    }

    /// <summary>
    /// Turns on the gradient for both labels and sets only its top color.
    /// </summary>
    void ChangeGradiantColorLabel(Color color)
    {
        if (!greenlabel1)
        {
            greenlabel1 = GreenLabel1.GetComponent<UILabel>();
        }
        if (!greenlabel2)
        {
            greenlabel2 = GreenLabel2.GetComponent<UILabel>();
        }

        if (!greenlabel1.applyGradient)
        {
            greenlabel1.applyGradient = true;
        }
        if (!greenlabel2.applyGradient)
        {
            greenlabel2.applyGradient = true;
        }

        if (greenlabel1)
        {
            if (greenlabel1.gradientTop != color)
            {
                greenlabel1.gradientTop = color;
            }
        }
        if (greenlabel2)
        {
            if (greenlabel2.gradientTop != color)
            {
                greenlabel2.gradientTop = color;
            }
        }
    }

    /// <summary>
    /// Only passes 1 and 2 do work: pass 1 blinks 20 times at 0.1 s, about 2 s in all.
    /// </summary>
    IEnumerator delayComboInsuranceActivated()
    {
        for (int i = 0; i < 3; i++)
        {
            if (i == 0)
            {
                continue; 
            }
            else if(i == 1)
            {
                for (int j = 0; j < 20; j ++)
                {
                    // Odd j shows the normal plate, even j the insurance plate; j = 19 is odd, so
                    // the blink ends on the normal look.
                    if (j % 2 > 0)
                    {
                        Green.spriteName = "backplate-combo8";
                        ChangeColorLabel(oldColor);
                    }
                    else
                    {
                        Green.spriteName = "backplate-insurance";
                        ChangeColorLabel(testColor);
                    }

                    yield return new WaitForSeconds(0.1f);
                }
            }
            else if(i == 2)
            {
                // Leaves the plate on the normal full sprite after the blink.
                Green.spriteName = "backplate-combo8";
            }
            else
            {
                Debug.Log("Combo insurance animation failed!!!!");
            }
        }
    }

    /// <summary>
    /// Sets isScaleStarted at once, so callers can see the animation began even before the first
    /// frame.
    /// </summary>
    public IEnumerator delayScaleAnim()
    {
        isScaleStarted = true;
        ChangeColorLabel(Color.white);
        if (tempcombo != greenlabel1.text)
        { 
            bool isfirst = false;
            // An empty tempcombo means the badge was hidden or broken, so the full build-up plays
            // instead of a short pulse.
            if(string.IsNullOrEmpty(tempcombo))
            {
                isfirst = true;
            }
            tempcombo = greenlabel1.text;
            if(isfirst)
            {
                Green.spriteName = "backplate-combo1";
                GreenLabel1.transform.localScale = Vector3.zero;
                GreenLabel2.transform.localScale = Vector3.zero;

                // For i = 1..7 shows backplate-combo2 to backplate-combo8 at 0.02 s each, about
                // 0.14 s; labels stay at zero scale until i reaches 4.
                for (int i = 1; i < 8; i++)
                {
                    Green.spriteName = "backplate-combo" + (i + 1);

                    yield return new WaitForSeconds(0.02f);
                    if (i > 3)
                    {
                        GreenLabel1.transform.localScale = Vector3.one;
                        GreenLabel2.transform.localScale = Vector3.one;
                    }
                }

                Green.spriteName = "backplate-combo8";
                TweenScale.Begin(greenGo, 0.1f, new Vector3(1.05f, 1.05f, 1.052f));
                // The first appearance holds the enlarged scale for 0.25 s, the repeat pulse below
                // for 0.15 s.
                yield return (new WaitForSeconds(0.25f));
                TweenScale.Begin(greenGo, 0.1f, new Vector3(1.0f, 1.0f, 1.0f));
            }
            else
            {
                Green.spriteName = "backplate-combo8";
                // Scales are reset first so a pulse interrupted mid-tween does not start from a
                // wrong size.
                greenGo.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                GreenLabel1.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
                GreenLabel2.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
                TweenScale.Begin(greenGo, 0.1f, new Vector3(1.05f, 1.05f, 1.052f));
                yield return (new WaitForSeconds(0.15f));
                TweenScale.Begin(greenGo, 0.1f, new Vector3(1.0f, 1.0f, 1.0f));
            }
        }
    }
	
    public IEnumerator delayAnimateGreen()
    {
        ChangeColorLabel(Color.white);
        // Runs only when the count text differs from the last animated value.
        if (tempcombo != greenlabel1.text)
        {
            tempcombo = greenlabel1.text;

            Green.spriteName = "backplate-combo1";
            greenGo.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
            GreenLabel1.transform.localScale = Vector3.zero;
            GreenLabel2.transform.localScale = Vector3.zero;

            for (int i = 1; i < 8; i++)
            {
                Green.spriteName = "backplate-combo" + (i+1);

                yield return new WaitForSeconds(0.02f);
                if (i > 3)
                {
                    GreenLabel1.transform.localScale = Vector3.one;
                    GreenLabel2.transform.localScale = Vector3.one;
                }
            }

            Green.spriteName = "backplate-combo8";
            TweenScale.Begin(greenGo, 0.1f, new Vector3(1.05f, 1.05f, 1.052f));
            yield return (new WaitForSeconds(0.15f));
            TweenScale.Begin(greenGo, 0.1f, new Vector3(1.0f, 1.0f, 1.0f));
            // The only place this flag is cleared.
            isAnimating = false;
        }
    }

    void SetAlpha(float num)
    {
        if (!greenlabel1)
        {
            greenlabel1 = GreenLabel1.GetComponent<UILabel>();
        }
        if (!greenlabel2)
        {
            greenlabel2 = GreenLabel2.GetComponent<UILabel>();
        }
        if (greenlabel1)
        {
            greenlabel1.alpha = num;
        }
        if (greenlabel2)
        {
            greenlabel2.alpha = num;
        }
    }

    IEnumerator delayComboBreak()
    {
        // Plays only when the count has dropped to "0" and a combo was showing, so a repeated
        // break call does nothing.
        if (greenlabel1.text == "0" && tempcombo != string.Empty)
        {
            // Cleared first so the next scale animation treats the combo as new.
            tempcombo = string.Empty;
            ChangeColorLabel(Color.red);
            GreenLabel1.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            GreenLabel2.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            // Shows backplate-break1 to backplate-break6 at 0.05 s each, 0.3 s, then waits another
            // 0.3 s before hiding.
            for (int i = 0; i < 6; i++)
            {
                Green.spriteName = "backplate-break" + (i + 1);
                yield return new WaitForSeconds(0.05f);
            }

			yield return new WaitForSeconds (0.3f);
            MoveOffScreen(true);
            isScaleStarted = false;
            // Leaves the normal plate set while off screen, ready for the next combo.
            Green.spriteName = "backplate-combo8";
        }
    }

	public void MoveOffScreen(bool isOffScreen)
	{
		// The whole local position is replaced, so y and z always end at 0; true puts x at -1000,
		// false returns it to the origin.
		Vector3 currentPos = new Vector3(0,0,0);
		if(isOffScreen)
		{
			currentPos.x = -1000;
		}
		movableObj.transform.localPosition = currentPos;
	}
}

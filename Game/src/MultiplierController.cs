/*
 * Shows a multiplier as a one-decimal label and tints its sprite by which of six whole-number
 * bands the value is in. MulitplierColor sets the label on every call but recomputes the color
 * into lerpedColor only when the band changes. From 7 upward it also turns flashing on, and Update
 * then alternates the sprite between flashColor and lerpedColor. LoopColor steps the value from
 * 1.0 to 30 in 0.1 steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MultiplierController : MonoBehaviour {

    [SerializeField] UISprite multiplierSprite;
    [SerializeField] UILabel numlabel;
    [SerializeField] UILabel xlabel;
    /// <summary>
    /// Entries 0–5 are band colors and 6–8 are flash colors, so nine or more are needed.
    /// </summary>
    [SerializeField] Color[] color;
    Color lerpedColor;
    Color flashColor;
    private float lerpedValue;
    bool isFlashing;
    float counter;

    private string labelholder = "0";
    private string tempholder = "0";


    float initcounter;

    // Use this for initialization
    void Start () {

    }
	
	// Update is called once per frame
	void Update () {

        if (this.gameObject.activeSelf == true)
        {

            if (isFlashing == true)
            {
                counter += Time.deltaTime;

               // Each 0.9 s cycle shows the flash color for 0.4 s, then the band color for 0.5 s.
               if (counter <= 0.4f) {
                    multiplierSprite.color = flashColor;
                }
                if(counter > 0.4f && counter < 0.9f)
                {
                    multiplierSprite.color = lerpedColor;
                }


                if (counter >= 0.9f) {
                   
                    counter = initcounter;
                }
            }
        }
    }

    IEnumerator LoopColor()
    {
        yield return new WaitForSeconds(0.1f);
        float tempColorValue = 1.0f;
        MulitplierColor(tempColorValue);
        while (tempColorValue < 30)
        {
            yield return new WaitForSeconds(0.1f);
            tempColorValue += 0.1f;
            // Rounding to one decimal cancels drift from repeated 0.1 float additions.
            MulitplierColor(Mathf.Round(tempColorValue*10)/10);
        }
    }

    public void MulitplierColor(float num)
    {
        int numHolder = 0;
        float temp = num % 6;
        // Band is the whole part of num mod 6, with 0 mapped to 6: 7.5 gives 1 and 6.0 gives 6.
        numHolder = (int)temp != 0 ? (int)temp : 6;
        string tempNum = num.ToString();
        if (tempNum.ToString().Contains(".")){
            tempNum = num.ToString();
        }
        else
        {
            tempNum = num.ToString() + ".0";
        }
     
       


        numlabel.text = tempNum;
        labelholder = numHolder.ToString();
        // tempholder starts at "0", which no band matches, so the first call always recolors.
        if (labelholder == tempholder)
        {
            return;
        }

        tempholder = labelholder;

        lerpedColor = Color.white;
        

        isFlashing = false;

        if (numHolder >= 6)
        {
            // Band 6 wraps to blend toward color[0]; Color.Lerp clamps t, so 7.5 in band 1 (t 6.5)
            // gives color[1].
            ColorLerping(color[numHolder - 1], color[0], num - numHolder);
        }
        else
        {
            ColorLerping(color[numHolder - 1], color[numHolder], num - numHolder);
        }

      
        if (num >= 7 && num < 13)
        {
            isFlashing = true;
            flashColor = color[6];
        }
        else if (num >= 13 && num < 19)
        {
            isFlashing = true;
            flashColor = color[7];
        }
        else if (num >= 19)
        {
            isFlashing = true;
            flashColor = color[8];
        }

       


        if (isFlashing == false)
        {
            multiplierSprite.color = lerpedColor;
        }
        
        
   

    }


    Color ColorLerping(Color initColor, Color endColor, float floatvalue)
    {
        lerpedColor = Color.Lerp(initColor, endColor, floatvalue);
        return lerpedColor;
    }



}

/*
 * Plays the perfect plate animation. The label shrinks from double size while the plate sprite
 * steps up through eight frames, holds, and steps back down, and then the whole container is
 * scaled to zero. AnimatePerfect refuses to start while a run is active, and StartEnable cancels
 * any stored run and starts again. isAnimating is cleared when a run ends or the object is
 * disabled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PerfectController : MonoBehaviour 
{
    [SerializeField] UISprite Perfect = null;
    [SerializeField] GameObject PerfectLabel = null;    
    [SerializeField] GameObject PerfectCombo = null;
	[SerializeField] GameObject PerfectScoreLabel = null;	
	[SerializeField] GameObject PerfectGo = null;

    [SerializeField] GameObject PerfectContainer = null;

	UILabel label = null;

    bool isAnimating = false;

    Coroutine plateRoutine = null;

    void OnDisable()
    {
        isAnimating = false;
    }
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

    #region Setters and Getters

    public GameObject perfectObj { get { return PerfectScoreLabel; } }

	public UILabel pLabel
	{
		get{return label;}
		set{label = value;}
	}

    #endregion

    #region Animatorss

    /// <summary>
    /// isAnimating blocks overlapping runs. It is cleared at the end of every run, or when the
    /// object is disabled.
    /// </summary>
    public void AnimatePerfect(bool isExit)
    {

        if (isAnimating) return;        
        isAnimating = true;
        
        // Keeps the handle so that StartEnable can stop this run.
        plateRoutine = StartCoroutine(delayAnimatePerfect(isExit));
    }

	//Start Enabling
	public void StartEnable()
	{
		// Restarts without checking isAnimating; the new run clears the flag when it finishes.
		if (plateRoutine != null) StopCoroutine(plateRoutine);
        plateRoutine = StartCoroutine(delayAnimatePerfect(true));
	}

    /// <summary>
    /// With isExit false it only clears isAnimating. The exit run lasts about 0.47 seconds: 8 x
    /// 0.02 stepping up, a 0.17 hold, 8 x 0.01 stepping down and a final 0.06 wait.
    /// </summary>
    public IEnumerator delayAnimatePerfect(bool isExit)
    {

        if (isExit)
        {   

            Perfect.spriteName = "perfectplate1";

            //Animate Perfect Label            

            PerfectLabel.transform.localScale = new Vector3(2f, 2f, 2f);

            TweenScale.Begin(PerfectLabel, 0.05f, new Vector3(1f, 1f, 1f));    

            //Animate Perfect

            for (int i = 0; i < 8; i++)
            {
                Perfect.spriteName = "perfectplate" + (i + 1);
                yield return new WaitForSeconds(0.02f);
            }            

            yield return new WaitForSeconds(0.17f);
            
            for (int i = 8; i > 0; i--)
            {   
                // Steps down through perfectplate7 to perfectplate0.
                Perfect.spriteName = "perfectplate" + (i-1);
                yield return new WaitForSeconds(0.01f); 
            }

            TweenScale.Begin(PerfectLabel, 0.05f, new Vector3(2, 2, 2));
            
            yield return new WaitForSeconds(0.06f);

            ScaleDown(true);
        }        

        isAnimating = false;
    }

    /// <summary>
    /// True collapses the container to zero scale; false restores it to one.
    /// </summary>
    public void ScaleDown(bool isScale)
    {
        Vector3 scale = Vector3.one;
        
        if(isScale)
            scale = Vector3.zero;

        PerfectContainer.transform.localScale = scale;
    }

    #endregion
}

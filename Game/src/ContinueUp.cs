/*
 * Slides a set of pause objects up and off position one after another, turning the button
 * colliders off while this happens. isAnimating both blocks a second call during the animation and
 * decides whether the colliders are enabled.
 */
using UnityEngine;
using System.Collections;

public class ContinueUp : MonoBehaviour {

    [SerializeField]
    GameObject[] pauseObjs;

    bool isAnimating = false;

    [SerializeField]
    BoxCollider2D[] buttonsCollider;

	void Start () {
	
	}
	
	void Update () {
	
	}

    /// <summary>
    /// Applies isAnimating to every button collider: all are off while it is true and on otherwise.
    /// </summary>
    void EnableBoxCollider()
    {
        for (int i = 0; i < buttonsCollider.Length; i++)
        {
            if (isAnimating)
            {
                buttonsCollider[i].enabled = false;
            }
            else
            {
                buttonsCollider[i].enabled = true;
            }
        }
    }


    public void AnimatePauseObj(bool isExit)
    {

        // A call made during an animation is ignored, so two sequences never overlap.
        if (isAnimating == true)
        {
            return;
        }

        isAnimating = true;

        EnableBoxCollider();

        StartCoroutine(delayAnimatePauseObj(isExit));
    }


    /// <summary>
    /// On exit each object tweens to y = 300 over 0.2 s before the next one starts, so 3 objects
    /// take about 0.6 s; otherwise the colliders come back at once.
    /// </summary>
    IEnumerator delayAnimatePauseObj(bool isExit)
    {

        if (isExit)
        {
            for (int i = 0; i < pauseObjs.Length; i++)
            {
                TweenPosition.Begin(pauseObjs[i], .2f, new Vector3(0, 300f, 0));
                yield return new WaitForSeconds(.2f);
            }

            isAnimating = false;
            EnableBoxCollider();

        }
        else
        {
            isAnimating = false;
            EnableBoxCollider();
        }
    }
}

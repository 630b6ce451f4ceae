/*
 * Tweens the Credits object to a fixed position when enabled, or when AnimateGreen receives true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CreditsController : MonoBehaviour {
    [SerializeField] GameObject Credits, CreditsPanel;
    bool isAnimating = false;

    void Start () {
		
	}
	
	void Update () {
		
	}

    public void AnimateGreen (bool isExit) {
        // Ignores calls while a run is pending; the exit branch of the coroutine clears the flag
        // 0.5 seconds after starting the tween.
        if (isAnimating) return;
        isAnimating = true;
        StartCoroutine(delayAnimateGreen(isExit));
    }

    void OnEnable() {
        // Skips the flag, so this run can overlap one started by AnimateGreen.
        StartCoroutine(delayAnimateGreen(true));
    }

    public IEnumerator delayAnimateGreen(bool isExit) {
        if (isExit) {
            TweenPosition.Begin(Credits, 50f, new Vector3(0, 6985));

            yield return new WaitForSeconds(0.5f);
            isAnimating = false;
        }
    }
}

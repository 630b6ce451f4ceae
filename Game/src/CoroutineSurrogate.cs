/*
 * Runs, stops and stops all coroutines from static code through one persistent component. Each
 * call first reuses the cached instance, then any found in the scene, and otherwise creates a
 * GameObject kept across scene loads.
 */
using UnityEngine;
using System.Collections;

public class CoroutineSurrogate : MonoBehaviour{
    /// <summary>
    /// Shared by all three static methods; whichever runs first sets it.
    /// </summary>
    static CoroutineSurrogate coroutineSurrogate;

    /// <summary>
    /// The cast below makes the call reach the inherited instance method instead of recursing into
    /// this static one.
    /// </summary>
    public static void StartCoroutine(IEnumerator coroutine) {
        if (coroutineSurrogate == null) {
            coroutineSurrogate = GameObject.FindObjectOfType<CoroutineSurrogate>();
        }

        // Touching gameObject throws NullReferenceException when no instance was found, which
        // sends control to creating one.
        try {
            if (coroutineSurrogate.gameObject == null) {
            }
        } catch (System.NullReferenceException) {
            GameObject go = new GameObject();
            go.name = "WwwHandler";
            coroutineSurrogate = go.AddComponent<CoroutineSurrogate>();
            GameObject.DontDestroyOnLoad(coroutineSurrogate.gameObject);
        }

        ((MonoBehaviour)coroutineSurrogate).StartCoroutine (coroutine);
    }

    public static void StopCoroutine(IEnumerator coroutine) {
        if (coroutineSurrogate == null) {
            coroutineSurrogate = GameObject.FindObjectOfType<CoroutineSurrogate>();
        }

        try {
            // Logs the component's GameObject on each call; the access doubles as the null probe.
            Debug.Log (coroutineSurrogate.gameObject);
        } catch (System.NullReferenceException) {
            GameObject go = new GameObject();
            go.name = "WwwHandler";
            coroutineSurrogate = go.AddComponent<CoroutineSurrogate>();
            GameObject.DontDestroyOnLoad(coroutineSurrogate.gameObject);

        }
        ((MonoBehaviour)coroutineSurrogate).StopCoroutine (coroutine);
    }

    public static void StopAllCoroutine(){
        if (coroutineSurrogate == null) {
            coroutineSurrogate = GameObject.FindObjectOfType<CoroutineSurrogate>();
        }

        try {
            Debug.Log (coroutineSurrogate.gameObject);
        } catch (System.NullReferenceException) {
            GameObject go = new GameObject();
            go.name = "WwwHandler";
            coroutineSurrogate = go.AddComponent<CoroutineSurrogate>();
            GameObject.DontDestroyOnLoad(coroutineSurrogate.gameObject);
        }
        coroutineSurrogate.StopAllCoroutines ();
    }
}

/*
 * Scrolls a text object leftward in a loop. Shortly after enabling, the text jumps to startpos and
 * tweens toward x = -50000 over 400 seconds. Each frame, once endObj's local x is at or left of
 * endpos.x, the text is reset and the scroll starts again.
 */
using UnityEngine;
using System.Collections;

public class AutoScrollText : MonoBehaviour {
    [SerializeField]
    private GameObject startObj;
    [SerializeField]
    private GameObject endObj;
    [SerializeField]
    private Vector3 startpos;
    [SerializeField]
    private Vector3 endpos;

    [SerializeField]
    private GameObject textObj;

    [SerializeField]
    private bool isDisableLocalAnim;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        if (this.gameObject.activeSelf)
        {
            if (endObj.transform.localPosition.x <= endpos.x)
            {
                StartScroll();
            }
        }
	}

    void OnEnable()
    {
        StartCoroutine(InitScroll());
     
    }

   IEnumerator InitScroll()
    {
        yield return new WaitForSeconds(0.1f);
        StartScroll();
    }

    void StartScroll()
    {
        textObj.transform.localPosition = startpos;
        // With isDisableLocalAnim set, the text is only placed at startpos and never moved.
        if(!isDisableLocalAnim)
            TweenPosition.Begin(textObj, 400f, new Vector3(-50000f, textObj.transform.localPosition.y, textObj.transform.localPosition.z));
    }
}

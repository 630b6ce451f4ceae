/*
 * Gets the UILabel on the same object and starts a font precache coroutine for it, passing a
 * callback.
 */
using UnityEngine;

public class CacheUILabel : MonoBehaviour
{
    UILabel uilabel;

    [SerializeField]
    string glyphs;

    [SerializeField]
    bool isLocalise;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void CacheFont()
    {
        if (!uilabel)
        {
            uilabel = gameObject.GetComponent<UILabel>();
        }
        if (uilabel)
        {
            StartCoroutine(FontUtils.GetPreCacheRoutine(uilabel, delegate
            {
                // When the routine calls back, the label's text is assigned again and written to
                // the log at error level.
                uilabel.text = uilabel.text;
                Debug.LogError("CACHE FONT: " + uilabel.text);

            }));
        }
    }
}

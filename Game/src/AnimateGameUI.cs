/*
 * Plays a one-shot pop-up. The background sprite widens from zero x-scale, the content objects
 * appear, and after a pause everything collapses and the container is moved off-screen. The isShow
 * flag decides two things in ShowContent: whether the content is shown or hidden, and whether the
 * close step starts. It must therefore be set before each ShowContent call. The open tween's
 * finish handler is what calls ShowContent to begin the delayed close.
 */
using UnityEngine;
using System.Collections;

public class AnimateGameUI : MonoBehaviour
{
    [SerializeField]
    private GameObject[] ContentObj;
    [SerializeField]
    private UISprite spriteBG;
    [SerializeField]
    private GameObject objContainer;
    [SerializeField]
    private GameObject mainObj;

    private bool isShow;

    // Use this for initialization
   void Start () {
	
	}

    void OnEnable()
    {

    }

    void OnDisable()
    {


    }

    /// <summary>
    /// Places the container at the origin when isSeen is true, or 10000 units down otherwise. The
    /// close sequence uses the false case, and StartAnimation does not bring the container back.
    /// </summary>
    public void ScaleObject(bool isSeen)
    {
        Vector3 pos = Vector3.zero;
        if(!isSeen)
        {
            pos.y = -10000f;
        }
        objContainer.transform.localPosition = pos;
    }

    public void StartAnimation()
    {
        isShow = false;
        ShowContent();
        spriteBG.gameObject.transform.localScale = new Vector3(0f, 1f, 1f);
        scaleOpen();
    }

    void scaleOpen()
    {
        isShow = true;
        TweenScale.Begin(spriteBG.gameObject, 0.15f, new Vector3(1f, 1f, 1f)).SetOnFinished(ShowContent);

    }

    private void ShowContent()
    {

        for (int i = 0; i <  ContentObj.Length; i++)
        {
            if (isShow)
            {
                ContentObj[i].transform.localScale = Vector3.one;
            }
            else
            {
                ContentObj[i].transform.localScale = Vector3.zero;
            }
        }

      
        

        if (isShow)
        {
           
            scaleClose();
        }
    }

    void scaleClose()
    {

        StartCoroutine(delayClose());
    }

    IEnumerator delayClose()
    {
        yield return new WaitForSeconds(1f);
        isShow = false;
        ShowContent();
        // ShowContent was registered as the open tween's finish handler, so it is removed here;
        // otherwise the collapse finishing would show the content again.
        TweenScale.Begin(spriteBG.gameObject, 0.15f, new Vector3(0f, 1f, 1f)).RemoveOnFinished(new EventDelegate(ShowContent));

        yield return new WaitForSeconds(0.2f);
        ScaleObject(false);
        spriteBG.gameObject.transform.localScale = new Vector3(0f, 1f, 1f);
    }
}

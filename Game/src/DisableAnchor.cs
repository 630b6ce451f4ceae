/*
 * Resets the anchors of one chosen UI component a single time and then switches its anchor updates
 * to OnStart. The work runs from the first Update rather than from Start, and isUpdated makes
 * every later frame return at once.
 */
using UnityEngine;

public class DisableAnchor : MonoBehaviour
{
    UILabel uilabel;
    UIPanel uipanel;
    UISprite uisprite;
    UITexture uitexture;
    UIWidget uiwidget;
    UIAnchor uianchor;

    /// <summary>
    /// Selects which component type ResetUI looks up on this object.
    /// </summary>
    private enum uitype { uipanel, uitexture, uilabel, uisprite,uiwidget };

    [SerializeField]
    uitype UiType = uitype.uiwidget;

    /// <summary>
    /// Set after the first ResetUI; nothing in this class clears it, so enabling the object again
    /// does not repeat the reset.
    /// </summary>
    bool isUpdated;

    void Start()
    {
        isUpdated = false;
    }

    void Update()
    {
        ResetUI();
    }

    void OnEnable()
    {
    }

    /// <summary>
    /// Every case runs the same steps for its component type: fetch the component if it is not
    /// cached, reset the anchors once unless they are already OnStart, then set them to OnStart.
    /// </summary>
    void ResetUI()
    {
        if (isUpdated)
            return;

        switch (UiType)
        {
            case uitype.uilabel:

                if (!uilabel)
                {
                    uilabel = this.gameObject.GetComponent<UILabel>();
                }

                if (uilabel)
                {
                    // Components already set to OnStart are left alone and their anchors are not
                    // reset here.
                    if (uilabel.updateAnchors != UIWidget.AnchorUpdate.OnStart)
                        uilabel.ResetAnchors();
                }


                if (uilabel)
                {
                    if (uilabel.updateAnchors != UIWidget.AnchorUpdate.OnStart)
                        uilabel.updateAnchors = UIWidget.AnchorUpdate.OnStart;
                }
                break;
            case uitype.uipanel:

                if (!uipanel)
                {
                    uipanel = this.gameObject.GetComponent<UIPanel>();
                }

                if (uipanel)
                {
                    if (uipanel.updateAnchors != UIWidget.AnchorUpdate.OnStart)
                        uipanel.ResetAnchors();
                }


                if (uipanel)
                {
                    if (uipanel.updateAnchors != UIWidget.AnchorUpdate.OnStart)
                        uipanel.updateAnchors = UIWidget.AnchorUpdate.OnStart;
                }
                break;
            case uitype.uisprite:

                if (!uisprite)
                {
                    uisprite = this.gameObject.GetComponent<UISprite>();
                }

                if (uisprite)
                {
                    if (uisprite.updateAnchors != UIWidget.AnchorUpdate.OnStart)
                        uisprite.ResetAnchors();
                }


                if (uisprite)
                {
                    if (uisprite.updateAnchors != UIWidget.AnchorUpdate.OnStart)
                        uisprite.updateAnchors = UIWidget.AnchorUpdate.OnStart;
                }
                break;
            case uitype.uitexture:

                if (!uitexture)
                {
                    uitexture = this.gameObject.GetComponent<UITexture>();
                }

                if (uitexture)
                {
                    if (uitexture.updateAnchors != UIWidget.AnchorUpdate.OnStart)
                        uitexture.ResetAnchors();
                }

                if (uitexture)
                {
                    if (uitexture.updateAnchors != UIWidget.AnchorUpdate.OnStart)
                        uitexture.updateAnchors = UIWidget.AnchorUpdate.OnStart;
                }
                break;
            case uitype.uiwidget:

                if (!uiwidget)
                {
                    uiwidget = this.gameObject.GetComponent<UIWidget>();
                }

                if (uiwidget)
                {
                    if (uiwidget.updateAnchors != UIWidget.AnchorUpdate.OnStart)
                        uiwidget.ResetAnchors();
                }


                if (uiwidget)
                {
                    if (uiwidget.updateAnchors != UIWidget.AnchorUpdate.OnStart)
                        uiwidget.updateAnchors = UIWidget.AnchorUpdate.OnStart;
                }
                break;
            default:
                break;
        }

        // Set even when the component was not found, so a missing component is never looked up
        // again.
        if (!isUpdated)
            isUpdated = true;
    }

}

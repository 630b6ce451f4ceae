/*
 * Tints the widget from white toward red as the score multiplier rises: 1 gives white, 2.5
 * half-way, and 4 or more full red, since Color.Lerp clamps.
 */
using UnityEngine;

[RequireComponent(typeof(UIWidget))]
public class MultiplierHUDColorWrapper:MonoBehaviour{

    private UIWidget mWidget = null;

    public Color color = Color.white;

    void Awake()
    {
        mWidget = GetComponent<UIWidget>();
    }

    void Update()
    {
        mWidget.color = Color.Lerp(Color.white, Color.red, (IxraLiaGameplay.Instance.gGameScoreMultiplier - 1.0f) / 3.0f);
    }
}

/*
 * Shows one loading tip from Game.LoadingTips each time the object is enabled.
 */
using UnityEngine;

public class LoaderTips : MonoBehaviour
{
    [SerializeField] UILabel label = null;
    
    private void OnEnable()
    {
        UpdateLocalization();
    }
    
    private void OnDisable()
    {
        
    }

    private void UpdateLocalization()
    {
        if (label == null)
            label = gameObject.GetComponent<UILabel>();

        if (Singleton<Game>.Instance.LoadingTips.Count <= 0)
        {
            return;
        }

        // The integer Random.Range excludes its upper bound, giving 0 to Count-1. When isFirstTip
        // is false, the first tip is shown instead.
        var id = Random.Range(0, Singleton<Game>.Instance.LoadingTips.Count);
        if (!Singleton<Game>.Instance.isFirstTip)
        {
            id = 0;
        }

       label.text = Singleton<Game>.Instance.LoadingTips[id];
    }
}

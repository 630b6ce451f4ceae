/*
 * Shows the race start banner: a container with light images and one of several labels, switched
 * by public calls and timed by coroutines. Every show step first calls DisableObj, so only the
 * newest label and light stay visible. Ready leads to Go after a delay, and Go hides the whole
 * container 1.5 seconds later. The "as soon" step instead raises AsSoonLaunchLabelDone for callers
 * to poll.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class StartRaceController : MonoBehaviour
{

    [SerializeField]
    protected GameObject LightOn;

    [SerializeField]
    protected GameObject LightOff;

    [SerializeField]
    protected GameObject RestartLabelObj;

    [SerializeField]
    protected GameObject GreatLabelObj;

    [SerializeField]
    protected GameObject AsSoonLabelObj;

    [SerializeField]
    protected GameObject ReadyLabelObj;

    [SerializeField]
    protected GameObject GoLabelObj;

    [SerializeField]
    protected UILabel CountLabel;

    [SerializeField]
    protected GameObject DimObj;

    [SerializeField]
    protected GameObject ContainerObj;

    /// <summary>
    /// Set false when AsSoonLaunchLabel starts and true four seconds later (a 1 s wait plus a 3 s
    /// wait).
    /// </summary>
    [NonSerialized]
    public bool AsSoonLaunchLabelDone = false;

    void OnEnable()
    {

    }

    void OnDisable()
    {

    }

    public void ShowDimBG(bool isShow)
    {
        DimObj.SetActive(isShow);
    }

    public void RaceStartLaunchLabel()
    {
        ContainerObj.SetActive(true);
        DisableObj();
        RestartLabelObj.SetActive(true);
    }
    public void GreatLaunchLabel()
    {
        DisableObj();
        GreatLabelObj.SetActive(true);
        // Timeline: the Great label now, the light and the "as soon" label after 1 s, then the
        // done flag after 3 more seconds.
        StartCoroutine(AsSoonLaunchLabel());
    }
    public IEnumerator AsSoonLaunchLabel()
    {
        AsSoonLaunchLabelDone = false;
        yield return new WaitForSeconds(1f);
        DisableObj();
        LightOn.SetActive(true);
        AsSoonLabelObj.SetActive(true);
        yield return new WaitForSeconds(3f);
        AsSoonLaunchLabelDone = true;
    }

    public void FTUEReadyLaunchLabel()
    {
        ContainerObj.SetActive(true);
        // The FTUE variant waits 1 s on Ready before Go, against 5 s in ReadyLaunchLabel.
        StartCoroutine(delayReadyLaunchLabel(1f));
    }

    public void ReadyLaunchLabel()
    {
        ContainerObj.SetActive(true);
        StartCoroutine(delayReadyLaunchLabel(5f));
    }

    /// <summary>
    /// Shows Ready with no follow-up; Go must be triggered separately with GoLaunchLabel.
    /// </summary>
    public void ReadyLaunchLabelWithoutDelay()
    {
        ContainerObj.SetActive(true);
        DisableObj();
        LightOn.SetActive(true);
        ReadyLabelObj.SetActive(true);
    }

    IEnumerator delayReadyLaunchLabel(float delay)
    {
        DisableObj();
        LightOn.SetActive(true);
        ReadyLabelObj.SetActive(true);
        yield return new WaitForSeconds(delay);
        GoLaunchLabel();
    }

    public void GoLaunchLabel()
    {
        // Re-activates the container so Go can be shown directly, not only after Ready.
        ContainerObj.SetActive(true);
        DisableObj();
        LightOff.SetActive(true);
        GoLabelObj.SetActive(true);
        StartCoroutine(delayClose());
    }

    IEnumerator delayClose()
    {
        // Unity stops coroutines when this object is deactivated, so the container is hidden here
        // only if the object stays active for the full 1.5 s.
        yield return new WaitForSeconds(1.5f);
        DisableObj();
        ContainerObj.SetActive(false);
    }

    /// <summary>
    /// Hides both lights, all five labels and the count label, but leaves the container and the dim
    /// background as they are.
    /// </summary>
    void DisableObj()
    {
        LightOn.SetActive(false);
        LightOff.SetActive(false);
        RestartLabelObj.SetActive(false);
        GreatLabelObj.SetActive(false);
        AsSoonLabelObj.SetActive(false);
        ReadyLabelObj.SetActive(false);
        GoLabelObj.SetActive(false);
        CountLabel.gameObject.SetActive(false);
    }
}

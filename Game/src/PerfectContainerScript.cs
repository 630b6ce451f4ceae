using UnityEngine;

public class PerfectContainerScript : MonoBehaviour
{
    [SerializeField] PerfectController PerfectCombo = null;

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    #region Unity Methods

	private void OnEnable()
	{
		// Runs on this object, so each enable replays the animation without going through the
		// isAnimating guard.
		this.StartCoroutine(PerfectCombo.delayAnimatePerfect(true));
	}

    #endregion
}

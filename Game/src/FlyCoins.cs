/*
 * Moves a coin toward a meter object every frame, plays the coin sound when it gets close, and
 * destroys the coin. SetCoins must assign the meter before Update runs unpaused.
 */
using UnityEngine;

public class FlyCoins : MonoBehaviour 
{
    public GameObject meter = null;
    protected bool isPlayOnce = false;

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        // The coin holds still while the simulation is paused.
        if(IxraLiaGamePlugin.gPauseSimulation)
        {
            return;
        }
        
        if (this.gameObject.activeSelf)
        {
            // Range(0, 10) returns 0 to 9, so values 6 to 9 (40%) use Lerp and 0 to 5 (60%) use
            // Slerp, chosen again every frame. Each step covers 2.1 × deltaTime of the remaining
            // distance, about 3.5% at 60 fps.
            int value = UnityEngine.Random.Range(0, 10);
            if (value > 5)
            {
                this.transform.position = Vector3.Lerp(this.transform.position, meter.transform.position, 2.1f * Time.deltaTime);
            }
            else
            {
                this.transform.position = Vector3.Slerp(this.transform.position, meter.transform.position, 2.1f * Time.deltaTime);
            }

            // The coin arrives once its local x is within 100 units of the meter's local x or past
            // it; the sound plays once and the coin is destroyed.
            if (this.transform.localPosition.x >= meter.transform.localPosition.x - 100)
            {
                if (!isPlayOnce)
                {
                    PlayOnce();
                }
                Destroy(this.gameObject);
            }
        }
	}
    
    public void SetCoins(GameObject go)
    {
        meter = go;
        // Resets the flag so the next arrival plays the sound.
        isPlayOnce = false;
    }

    private void PlayOnce()
    {
        isPlayOnce = true;
        if (!IxraLiaGamePlugin.gPauseSimulation)
        {
            GameSoundAndMusicManager.PlaySFX(GameSFX.coins);
        }
    }
}

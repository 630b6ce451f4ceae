/*
 * Swaps this object's UITexture between the normal and tournament backgrounds whenever
 * Game.tournamentCheck fires. The handler is attached only while the component is enabled, and the
 * UITexture is looked up on first use.
 */
using UnityEngine;

public class BgChanger : MonoBehaviour
{
    [SerializeField]
    private Texture2D normalBg;
    [SerializeField]
    private Texture2D tournamentBg;


    private UITexture texture;

    private bool isTournament;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnEnable()
    {
        Game.tournamentCheck += SetUpBackground;

    }

    void OnDisable()
    {
        Game.tournamentCheck -= SetUpBackground;



    }

    void SetUpBackground(bool isTournament)
    {
        if (!texture)
        {
            texture = this.gameObject.GetComponent<UITexture>();
        }
        if(isTournament)
        {
            texture.mainTexture = tournamentBg;
        }
        else
        {
            texture.mainTexture = normalBg;
        }
    }
}

/*
 * Keeps one persistent Hatch component alive across scene loads and exposes it through Manager.
 * Manager finds an existing component or creates a new GameObject for it. It marks that object
 * with DontDestroyOnLoad and calls Init whenever isInitialised is false. Awake applies the same
 * rule from the component's side. Inspector fields hold publisher, product, client and server
 * settings plus ad placement names, and four events cover reward confirmation, failure,
 * cancellation and completion. CheckUserStatus is a one-second polling coroutine that OnDestroy
 * stops by name.
 */
using UnityEngine;
using System.Collections;

public class Hatch : MonoBehaviour
{
    public delegate void VideoReward();
    
    public delegate void VideoRewardCancelled();
    
    public delegate void VideoRewardCompleted();
    
    public delegate void VideoRewardFailed();

    public enum ServerType{
        ServerDevelopment = 0,
        ServerStaging = 1,
        ServerProduction = 2
    }

    private static Hatch instance = null;

    [SerializeField]
    private string publisherName = "com.velvovo";
    [SerializeField]
    private string productName = "ixralia";
    [SerializeField]
    private string clientId = "YOUR_CLIENT_ID";
    [SerializeField]
    private string clientVersion = "1.0";
    [SerializeField]
    private string clientSecret = "YOUR_CLIENT_SECRET";
    [SerializeField]
    private ServerType serverURL = ServerType.ServerProduction;

    [SerializeField]
    private string[] adsPlacement = {"LevelStartInterstitial.default", "RewardVideo.default"};

    /// <summary>
    /// Pairs an ad placement name with a status string.
    /// </summary>
    private class AdEntity
    {
        public string placement = "";
        public string status = "";

        public AdEntity(string placement, string status)
        {
            this.placement = placement;
            this.status = status;
        }
    }

    public bool isInitialised{get;private set;}
    public event VideoReward OnConfirmed;

    public event VideoRewardFailed OnFailed;

    public event VideoRewardCancelled OnCancelled;

    public event VideoRewardCompleted OnCompleted;

    public static Hatch Manager 
    {
        get{
            // When no Hatch exists, reading instance.gameObject on the null reference throws
            // NullReferenceException and the catch builds a HatchManager object instead;
            // AddComponent runs that object's Awake, which registers it as instance and calls
            // Init.
            if (instance == null)
            {
                instance = FindObjectOfType<Hatch>();
            }
            try{
                Debug.Log(instance.gameObject.name + " is existing!");
            }catch(System.NullReferenceException){
                instance = new GameObject("HatchManager").AddComponent<Hatch>();
            }
            DontDestroyOnLoad(instance.gameObject);
            
            if (!instance.isInitialised)
            {
                instance.Init();
            }

            return instance;
        }
    }

    private string currentServer
    {
        get{
            string serverCode = string.Empty;
            return serverCode;
        }
    }

    void OnApplicationPause(bool paused)
    {
    }

    public void Init()
    {
    }

    void Awake()
    {
        // Only the first Hatch survives; any later one destroys its whole GameObject and returns
        // before Init or DontDestroyOnLoad.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;

        if (!isInitialised)
        {
            Init();
        }
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
    }

    void OnDestroy()
    {
        // Stopping by name only affects a CheckUserStatus that was started through the string
        // overload of StartCoroutine.
        StopCoroutine("CheckUserStatus");
    }

    IEnumerator CheckUserStatus()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
        }
    }

    public void ShowAdPlacement(string ad)
    {
    }

    public bool IsAdPlacementReady(string ad)
    {
        return false;
    }
}

/*
 * Shows a scene launcher built with immediate-mode GUI: a column of buttons that load each named
 * track scene, plus sliders and toggles that write straight into static tuning values on
 * IxraLiaGamePlugin and IxraLiaGameplay. Start computes the rectangles once from the screen size
 * and seeds the controls from those statics. OnGUI redraws them and copies the results back on
 * every call. When a UILoader object exists, Awake instead loads a random track and OnGUI draws
 * nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour {
	
	private Rect slider1Rect;
	private Rect slider1TextRect;
	private float hSlider1Value = 0.0f;
	
	
	private Rect slider2Rect;
	private Rect slider2TextRect;
	private float hSlider2Value = 0.0f;
	
	
	private Rect slider3Rect;
	private Rect slider3TextRect;
	private float hSlider3Value = 0.0f;
	
	
	private Rect slider4Rect;
	private Rect slider4TextRect;
	private float hSlider4Value = 0.0f;
	
	private Rect slider5Rect;
	private Rect slider5TextRect;
	private float hSlider6Value = 0.0f;
	
	private Rect slider6Rect;
	private Rect slider6TextRect;
	
	private Rect slider7Rect;
	private float hSlider7Value = 0.0f;
	
	
	private Rect toggle1Rect;
	private bool toggle1Value = false;
	private Rect toggle2Rect;
	private bool toggle2Value = false;
	
	private Rect toggle3Rect;
	private bool toggle3Value = false;
	
	private float hSlider5Value = 0.0f;
	
	public int buttonSpacing = 0;
	
	public GUIStyle guiStyle;


    private GameObject gUILoader = null;

	public Font      font;
	public static bool      firstTime = false;
	
	public int  buttonWidth = 150;
	public int buttonHeight = 15;
	/// <summary>
	/// levelRect is sized from maxLevels, and OnGUI indexes levelRect and levelNames in the same
	/// loop, so maxLevels must not exceed the 19 names.
	/// </summary>
	static int maxLevels = 19;
	public static int gFontRatio = 30;	// lower number -> bigger font
	
	Rect[] levelRect = new Rect[maxLevels];
	string[] levelNames = new string[]
    {
        "aragon",
        "assen",
        "austin",
        "brno",
        "france",
        "japan",
        "jerez",
        "malaysia",
        "misano",
        "mugello",
        "phillipisland",
        "qatar",
        "riohondo",
        "sachsenring",
        "spain_catalunya",
        "spielberg",
        "silverstone",
        "valencia",
        "Loader"
    };
	int maxGameScenes = 19;
	void Awake()
    {
        gUILoader = GameObject.Find("UILoader");
        if (gUILoader != null)
        {
            // Random.value lies in [0,1], so the index truncated from value times 18 runs from 0
            // to 17 and reaches 18 only when the value is exactly 1.
            int scene = (int)(Random.value * (maxGameScenes - 1));
            SceneManager.LoadScene(levelNames[scene]);
        }
	}

	void Start()
    {
        // Unloads unreferenced assets and forces a garbage collection before the layout is built.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();

        int buttonX, buttonY;
		// Button height and font size scale with the shorter screen side: on a 1080 by 1920
		// screen, 1080 / 30 gives 36 pixels, with 18 pixels of spacing.
		int buttonSize = Mathf.Min(Screen.width, Screen.height) / gFontRatio;		
		guiStyle.fontSize =   buttonSize;
		buttonHeight = buttonSize;
		buttonSpacing = buttonSize/2;		
		
		buttonX = 150;
		buttonY = 15;
		for(int i = 0; i < maxLevels; i++)
        {
			levelRect[i] = new Rect(buttonX, buttonY, buttonWidth, buttonHeight);
			buttonY += buttonHeight + buttonSpacing;
			
			// Once a button would start below the screen, the column wraps to a second one at half
			// the screen width plus 100, starting at y 50.
			if (buttonY > Screen.height)
            {
				buttonY = 50;
				buttonX = Screen.width / 2 + 100;
			}			
		}
		
		// The settings controls form their own column at that same x, each label placed one row
		// above its slider.
		buttonX = Screen.width / 2 + 100;
		buttonY = 15;
		slider1TextRect = new Rect(buttonX, buttonY, buttonWidth, buttonHeight);
		hSlider1Value = (float)IxraLiaGamePlugin.gNumberOfPlayers;
		buttonY += buttonHeight + buttonSpacing;
		slider1Rect = new Rect(buttonX, buttonY, buttonWidth, buttonHeight);			
		
		buttonY += buttonHeight;
		slider3TextRect = new Rect(buttonX, buttonY, buttonWidth, buttonHeight);
		hSlider3Value = IxraLiaGameplay.gTimingThreshold;
		buttonY += buttonHeight + buttonSpacing;
		slider3Rect = new Rect(buttonX, buttonY, buttonWidth, buttonHeight);			
		
		buttonY += buttonHeight;
		slider4TextRect = new Rect(buttonX, buttonY, buttonWidth, buttonHeight);
		hSlider4Value = IxraLiaGameplay.gTimingPerfectThreshold;
		buttonY += buttonHeight + buttonSpacing;
		slider4Rect = new Rect(buttonX, buttonY, buttonWidth, buttonHeight);			
		
		buttonY += buttonHeight;
				
		toggle1Rect = new Rect(buttonX, buttonY, buttonWidth, buttonHeight);							
		toggle1Value = false;
		buttonY += buttonHeight + buttonSpacing;
		
		toggle2Rect = new Rect(buttonX, buttonY, buttonWidth, buttonHeight);
		toggle2Value = IxraLiaGamePlugin.gEnableMusic == 1? true:false;				
		buttonY += buttonHeight + buttonSpacing;
		
		toggle3Rect = new Rect(buttonX, buttonY, buttonWidth, buttonHeight);
		toggle3Value = IxraLiaGamePlugin.gUsePluginCamera == 1? true:false;				
		buttonY += buttonHeight + buttonSpacing;
		
		slider5TextRect = new Rect(buttonX, buttonY, buttonWidth, buttonHeight);
		hSlider5Value = IxraLiaGameplay.gBrakingUpgrade;
		buttonY += buttonHeight + buttonSpacing;
		slider5Rect = new Rect(buttonX, buttonY, buttonWidth, buttonHeight);			
		
		// From here rows advance by only two thirds of a button height, and slider6's text
		// rectangle coincides with its slider; the brake, accel and handling values are shown
		// together in slider5's text.
		buttonY += buttonHeight * 2 / 3;
		slider6TextRect = new Rect(buttonX, buttonY, buttonWidth, buttonHeight);
		hSlider6Value = IxraLiaGameplay.gAccelUpgrade;
		slider6Rect = new Rect(buttonX, buttonY, buttonWidth, buttonHeight);			
		
		buttonY += buttonHeight * 2 / 3;
		
		hSlider7Value = IxraLiaGameplay.gHandlingUpgrade;
		slider7Rect = new Rect(buttonX, buttonY, buttonWidth, buttonHeight);	

        // When a Managers object is present, the upgrade sliders start from the equipped bike's
        // stats scaled by 0.1, so a Braking of 7 becomes 0.7.
        GameObject go = GameObject.Find("Managers");
        if (go != null)
        {
            int accel = Singleton<Bikes>.Instance.equippedBike.Acceleration;
            int brake = Singleton<Bikes>.Instance.equippedBike.Braking;
            int handling = Singleton<Bikes>.Instance.equippedBike.Handling;
            hSlider5Value = brake * 0.1f;
            hSlider6Value = accel * 0.1f;
            hSlider7Value = handling * 0.1f;
        }

    }
	
	void Update()
    {
		// firstTime is public static and cleared here, so setting it true causes one load of the
		// first track, aragon, on the next frame.
		if (firstTime == true)
        {
            firstTime = false;
			Debug.Log("Loading " + levelNames[0]); 
			SceneManager.LoadScene(levelNames[0]);         
		}
	}	
	
	void OnGUI()
    {
        // Draws nothing once Awake has started loading a random track.
        if (gUILoader != null)
        {
            return;
        }

        for (int i = 0; i < maxLevels; i++)
        {
			if (GUI.Button(levelRect[i], levelNames[i], guiStyle))
            {
				Debug.Log("Loading " + levelNames[i]); 
				SceneManager.LoadScene(levelNames[i]); 
			} 
		}
		
		string str1 = string.Format("Players:{0:F0}",hSlider1Value);
		GUI.TextField (slider1TextRect, str1, guiStyle);
		// The slider returns a float from 1 to 24; adding 0.5 before the int cast rounds it, so
		// 3.6 sets four players.
		hSlider1Value = GUI.HorizontalSlider (slider1Rect, hSlider1Value, 1.0f, 24.0f);
		IxraLiaGamePlugin.gNumberOfPlayers = (int)(hSlider1Value + 0.5f);
		
		
		string str2 = string.Format("Combo val:{0:F2}",hSlider3Value);
		GUI.TextField (slider3TextRect, str2, guiStyle);
		hSlider3Value = GUI.HorizontalSlider (slider3Rect, hSlider3Value, 0.0f, 0.2f);		
		IxraLiaGameplay.gTimingThreshold = hSlider3Value;
		
		string str3 = string.Format("Perfect val:{0:F2}",hSlider4Value);
		GUI.TextField (slider4TextRect, str3, guiStyle);
		hSlider4Value = GUI.HorizontalSlider (slider4Rect, hSlider4Value, 0.0f, 0.1f);		
		IxraLiaGameplay.gTimingPerfectThreshold = hSlider4Value;
		
		// Each toggle button flips its bool and mirrors it into an int flag, 1 for on and 0 for
		// off.
		if (GUI.Button (toggle1Rect, "UseLocalData: " + toggle1Value, guiStyle))
        {
			if (toggle1Value == true)
				toggle1Value = false;
			else
				toggle1Value = true;
			if(toggle1Value ==true)
            {
				IxraLiaGamePlugin.gUsePersistentData = 1;
			}
			else
            {
				IxraLiaGamePlugin.gUsePersistentData = 0;
			}
			Debug.Log("sceneLoader toggles useLocalData:"+IxraLiaGamePlugin.gUsePersistentData);
		}
		
		if (GUI.Button (toggle2Rect, "Music: " + toggle2Value, guiStyle))
        {
			if (toggle2Value == true)
				toggle2Value = false;
			else
				toggle2Value = true;
			if(toggle2Value ==true)
            {
				IxraLiaGamePlugin.gEnableMusic = 1;
			}
			else
            {
				IxraLiaGamePlugin.gEnableMusic = 0;
			}
			Debug.Log("music is " + IxraLiaGamePlugin.gEnableMusic);
		}

		if(GUI.Button (toggle3Rect, "PluginCam: " + toggle3Value, guiStyle))
        {
			if (toggle3Value == true)
				toggle3Value = false;
			else
				toggle3Value = true;
			if(toggle3Value ==true)
            {
				IxraLiaGamePlugin.gUsePluginCamera = 1;				
			}
			else
            {
				IxraLiaGamePlugin.gUsePluginCamera = 0;				
			}

			// Switching the plugin camera also sets its FOV scale: 0.3 when on, 0.1 when off.
			if(IxraLiaGamePlugin.gUsePluginCamera == 1)
            {
				
				IxraLiaGamePlugin.gCameraFOVScale = 0.3f;
			}
			else
            {
				IxraLiaGamePlugin.gCameraFOVScale = 0.1f;	
			}

			Debug.Log("pluginCam is " + IxraLiaGamePlugin.gUsePluginCamera);
		}
		
		string str5 = string.Format("Brake/S/H:{0:F1}",hSlider5Value)
			+ string.Format(" / {0:F1}",hSlider6Value)
			+ string.Format(" / {0:F1}",hSlider7Value);
		GUI.TextField (slider5TextRect, str5, guiStyle);
		hSlider5Value = GUI.HorizontalSlider (slider5Rect, hSlider5Value, 0.0f, 1.0f);
		// The three upgrade values are written back on every call, within the 0 to 1 range of the
		// sliders.
		IxraLiaGameplay.gBrakingUpgrade = hSlider5Value;
		
		hSlider6Value = GUI.HorizontalSlider (slider6Rect, hSlider6Value, 0.0f, 1.0f);
		IxraLiaGameplay.gAccelUpgrade = hSlider6Value;
		
		hSlider7Value = GUI.HorizontalSlider (slider7Rect, hSlider7Value, 0.0f, 1.0f);
		IxraLiaGameplay.gHandlingUpgrade = hSlider7Value;
	}

   
}

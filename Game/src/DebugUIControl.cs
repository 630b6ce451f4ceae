/*
 * Runs an on-screen debug panel whose widgets read and write shared game settings: static fields
 * on IxraLiaGamePlugin and player settings on IxraLiaGameplay.Instance. Start fills the scroll
 * bars from the current settings and shows the panel, and each public handler then writes one
 * widget's change back. Handlers that check init do nothing until the first Update sets it, so any
 * callback raised before then, such as while Start assigns widget values, changes nothing. While
 * the panel is shown, Update averages the frame rate, resyncs two toggles whose settings can
 * change elsewhere, and refreshes the FPS and debug-text labels.
 */
using UnityEngine;
using System.Text;

public class DebugUIControl : MonoBehaviour
{
    /// <summary>
    /// Average frames per second from the last finished interval of fpsUpdate.
    /// </summary>
    private float fps = 1;

    /// <summary>
    /// Length of each frame-rate averaging window, in seconds.
    /// </summary>
    public float updateInterval = 0.5f;
    private float gLastFPS = 1.0f;

    /// <summary>
    /// Stays false until the first Update, so the guarded handlers ignore calls made before then.
    /// </summary>
    private bool init = false;
    /// <summary>
    /// Whether the debug panel is shown; when false, Update stops early and the accelerate and
    /// brake controllers switch to keyboard input.
    /// </summary>
    private bool mainUIEnable = true;
    /// <summary>
    /// Set when the panel is shown again through OnDebugUIToggle; after that, hiding the panel also
    /// hides its toggle object.
    /// </summary>
    private bool secondTimeDebugToggle = false;
    public GameObject DebugUIObj;
    public GameObject DebugUIObjToggle;
    public UIScrollBar Slider1ScrollBar;
    public UIScrollBar Slider2ScrollBar;
    public UIScrollBar CameraScrollBar;
    public UIScrollBar AIAssistScrollBar;
    public UIToggle DebugUIToggle;
    public UIToggle OtherSettingsAToggle;
    public UIToggle OtherSettingsBToggle;
    public UIToggle AutoAccelerateToggle;
    public UILabel FloatStringLabel;
    public UILabel FPSLabel;
    public GameObject switchCarObj;

    /// <summary>
    /// Cycles 0 to 3 through the bike and rider visibility states in OnBikesToggle.
    /// </summary>
    int gBikesToggleCount = 0;

    private float accum = 0; // FPS accumulated over the interval
    private int frames = 0; // Frames drawn over the interval
    /// <summary>
    /// Starts at zero, so the first fpsUpdate call ends an interval at once and reports a rate from
    /// one frame.
    /// </summary>
    private float timeleft; // Left time for current interval

    private string fpsString;

    /// <summary>
    /// Last enableAutoAccelerate value mirrored into AutoAccelerateToggle; the toggle is rewritten
    /// only when this differs, and then this is updated.
    /// </summary>
    private int lastAutoAccelerateValue;
    private int lastOtherSettingAValue;

    private IxraLiaGameplay gGameplay;

    /// <summary>
    /// Counter from 0 to 6 that picks which scene group OnScenesToggle flips next.
    /// </summary>
    int toggleScene = 0;

    void Start()
    {
        if (DebugUIToggle)
        {
            DebugUIObjToggle.SetActive(false);
        }

        if (DebugUIObj)
        {
            DebugUIObj.SetActive(false);
        }

        if (switchCarObj)
        {
            switchCarObj.SetActive(false);
        }

        mainUIEnable = true;

        if (DebugUIToggle)
        {
            DebugUIObjToggle.SetActive(true);
        }

        if (switchCarObj)
        {
            switchCarObj.SetActive(true);
        }

        // Scroll bars are filled from the current settings; the handlers apply the reverse
        // mapping.
        CameraScrollBar.value = IxraLiaGamePlugin.gCameraFOVScale;
        Slider1ScrollBar.value = IxraLiaGamePlugin.gSlider1Value;

        gGameplay = IxraLiaGameplay.Instance;
        AIAssistScrollBar.value = gGameplay.gDefaultAIAssist;
        // The steer multiplier is stored at ten times the bar value: a multiplier of 5 shows as
        // 0.5.
        Slider2ScrollBar.value = gGameplay.gSteerMultiplier / 10.0f;

        if (mainUIEnable && DebugUIToggle)
        {
            DebugUIToggle.value = true;
        }
        else
        {
            DebugUIToggle.value = false;
        }

        // mainUIEnable was set true above, so Start takes the shown-panel branches here and below.
        if (mainUIEnable)
        {
            DebugUIObj.SetActive(true);
        }
        else
        {
            DebugUIObj.SetActive(false);
        }

        if (mainUIEnable)
        {
            if (switchCarObj)
            {
                switchCarObj.SetActive(true);
            }
        }
        else
        {
            if (switchCarObj)
            {
                switchCarObj.SetActive(false);
            }
        }

        if (mainUIEnable)
        {
            // With the panel shown, the accelerate and brake controllers are told not to use
            // keyboard controls.
            GameplayHUDController.Instance.AccelerateButtonController.usingKeyboardControls = false;
            GameplayHUDController.Instance.BrakeButtonController.usingKeyboardControls = false;
        }

        secondTimeDebugToggle = false;

        fps = 30;
        gLastFPS = 30;
        toggleScene = 0;
        gBikesToggleCount = 0;
    }

    /// <summary>
    /// Each call flips panel visibility and swaps the pedal controllers between on-screen and
    /// keyboard input. From Start, the first call hides the panel and the second shows it and sets
    /// secondTimeDebugToggle. The third hides the panel and also deactivates DebugUIObjToggle.
    /// </summary>
    public void OnDebugUIToggle()
    {
        if (mainUIEnable)
        {
            mainUIEnable = false;
        }
        else
        {
            mainUIEnable = true;
        }

        if (mainUIEnable)
        {
            secondTimeDebugToggle = true;
            DebugUIObj.SetActive(true);
            GameplayHUDController.Instance.AccelerateButtonController.usingKeyboardControls = false;
            GameplayHUDController.Instance.BrakeButtonController.usingKeyboardControls = false;
        }
        else
        {
            DebugUIObj.SetActive(false);
            GameplayHUDController.Instance.AccelerateButtonController.usingKeyboardControls = true;
            GameplayHUDController.Instance.BrakeButtonController.usingKeyboardControls = true;
        }

        if (DebugUIObjToggle && !mainUIEnable && secondTimeDebugToggle)
        {
            DebugUIObjToggle.SetActive(false);
        }
    }

    public void OnRestart()
    {
        if (init)
        {
            Debug.Log("Restarting..");
            // The plugin is released before the scene reloads.
            IxraLiaGamePlugin.Instance.Release();
            UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        }
    }

    public void OnMainMenu()
    {
        if (init)
        {
            Debug.Log("Loading MainMenu..");
            IxraLiaGamePlugin.Instance.Release();
            // "Main menu" loads the scene named "Game".
            UnityEngine.SceneManagement.SceneManager.LoadScene("Game");
        }
    }

    public void OnSplineToggle()
    {
        if (init)
        {
            Debug.Log("Toggle Splines..");

            if (IxraLiaGamePlugin.showSplines)
            {
                IxraLiaGamePlugin.showSplines = false;
            }
            else
            {
                IxraLiaGamePlugin.showSplines = true;
            }
        }
    }

    public void OnHUDUpdateToggle()
    {
        if (init)
        {
            if (GameplayHUDController.Instance.EnableHUDUpdate)
            {
                GameplayHUDController.Instance.EnableHUDUpdate = false;
                GameplayHUDController.Instance.HUDObject.SetActive(false);
            }
            else
            {
                GameplayHUDController.Instance.EnableHUDUpdate = true;
                GameplayHUDController.Instance.HUDObject.SetActive(true);
            }
        }
    }

    public void OnSpeedColorToggle()
    {
        if (init)
        {
            Debug.Log("Toggle Speed Color..");

            if (IxraLiaGamePlugin.speedColor)
            {
                IxraLiaGamePlugin.speedColor = false;
            }
            else
            {
                IxraLiaGamePlugin.speedColor = true;
            }
        }
    }

    public void OnAutoAccelerateToggle()
    {
        if (init)
        {
            Debug.Log("Toggle Auto Accel..");
            // Subtracting from 1 swaps 0 and 1.
            gGameplay.gPlayerSettings.enableAutoAccelerate = (1 - gGameplay.gPlayerSettings.enableAutoAccelerate);
        }
    }

    public void OnAutoBrakeToggle()
    {
        if (init)
        {
            Debug.Log("Toggle Auto Brake..");
            gGameplay.gPlayerSettings.enableAutoBrake = (1 - gGameplay.gPlayerSettings.enableAutoBrake);
        }
    }

    /// <summary>
    /// This handler has no init check, so it can queue a switch at any time; CarCamera.Update
    /// consumes the flag on its next frame.
    /// </summary>
    public void OnSwitchBikeToggle()
    {
        {
            Debug.Log("Toggle Switch bike..");
            CarCamera.switchCarBool = true;
        }
    }

    public void OnSetting1Toggle()
    {
        if (init)
        {
            Debug.Log("Toggle other setting1..");

            // ToggleSettingA may change auto-accelerate, so the toggle widget is resynced
            // afterwards and the cache updated to match.
            gGameplay.ToggleSettingA();

            if (lastAutoAccelerateValue != gGameplay.gPlayerSettings.enableAutoAccelerate)
            {
                lastAutoAccelerateValue = gGameplay.gPlayerSettings.enableAutoAccelerate;
                AutoAccelerateToggle.value = (gGameplay.gPlayerSettings.enableAutoAccelerate == 1) ? true : false;
            }
        }
    }

    public void OnSetting2Toggle()
    {
        if (init)
        {
            Debug.Log("Toggle other setting2..");

            // Flips setting B.
            gGameplay.gPlayerSettings.otherEnableSettings[1] = (1 - gGameplay.gPlayerSettings.otherEnableSettings[1]);
            gGameplay.UpdateOtherSettingBState();

            // Turning setting B off also clears auto-accelerate and setting A; turning it on
            // forces auto-accelerate on. The two widget syncs below then reflect these forced
            // values.
            if (gGameplay.gPlayerSettings.otherEnableSettings[1] == 0)
            {
                gGameplay.gPlayerSettings.enableAutoAccelerate = 0;
                gGameplay.gPlayerSettings.otherEnableSettings[0] = 0;
            }
            else
            {
                gGameplay.gPlayerSettings.enableAutoAccelerate = 1;
            }

            if (lastOtherSettingAValue != gGameplay.gPlayerSettings.otherEnableSettings[0])
            {
                lastOtherSettingAValue = gGameplay.gPlayerSettings.otherEnableSettings[0];
                OtherSettingsAToggle.value = (gGameplay.gPlayerSettings.otherEnableSettings[0] == 1) ? true : false;
            }

            if (lastAutoAccelerateValue != gGameplay.gPlayerSettings.enableAutoAccelerate)
            {
                lastAutoAccelerateValue = gGameplay.gPlayerSettings.enableAutoAccelerate;
                AutoAccelerateToggle.value = (gGameplay.gPlayerSettings.enableAutoAccelerate == 1) ? true : false;
            }
        }
    }

    public void OnPauseToggle()
    {
        if (init)
        {
            Debug.Log("Toggle Pause..");

            gLastFPS = fps;

            if (IxraLiaGamePlugin.gPauseSimulation)
            {
                IxraLiaGamePlugin.gPauseSimulation = false;
            }
            else
            {
                IxraLiaGamePlugin.gPauseSimulation = true;
            }
        }
    }

    public void OnCameraScrollBarChanged()
    {
        if (init)
        {
            if (CameraScrollBar)
            {
                Debug.Log("Camera Scroll selection " + CameraScrollBar.value);
            }
            // This value picks CarCamera's view mode: for example, 0.8 gives the bumper view and
            // 0.9 the top-down view.
            IxraLiaGamePlugin.gCameraFOVScale = CameraScrollBar.value;
        }
    }

    public void OnAIAssistScrollBarChanged()
    {
        if (init)
        {
            if (AIAssistScrollBar)
            {
                Debug.Log("AI Assist Scroll selection " + AIAssistScrollBar.value);
            }
            gGameplay.gDefaultAIAssist = AIAssistScrollBar.value;
        }
    }

    public void OnSlider1BarChanged()
    {
        if (init)
        {
            if (Slider1ScrollBar)
            {
                Debug.Log("Slider Scroll selection " + Slider1ScrollBar.value);
            }
            IxraLiaGamePlugin.gSlider1Value = Slider1ScrollBar.value;
        }
    }

    public void OnSlider2BarChanged()
    {
        if (init)
        {
            if (Slider2ScrollBar)
            {
                Debug.Log("Slider2 Scroll selection " + Slider2ScrollBar.value);
            }
            // Reverses the division in Start: a bar value of 0.3 sets a multiplier of 3.
            gGameplay.gSteerMultiplier = Slider2ScrollBar.value * 10.0f;
        }
    }

    public void OnAudioToggle()
    {
        if (init)
        {
            IxraLiaGamePlugin.gEnableAudio = 1 - IxraLiaGamePlugin.gEnableAudio;
        }
    }

    /// <summary>
    /// Each call advances a four-state cycle. State 0 sets gEnableBikes to 1, and states 1 to 3 set
    /// it to 0. Every rider is then activated before the state rules apply: state 1 deactivates all
    /// riders, state 2 leaves only rider 0 active, and state 3 leaves all but rider 0 active. From
    /// state 3 the counter goes to 4 and wraps to 0, so all riders stay active.
    /// </summary>
    public void OnBikesToggle()
    {
        if (init)
        {
            gBikesToggleCount++;
            if (gBikesToggleCount > 3)
            {
                gBikesToggleCount = 0;
            }

            if (gBikesToggleCount > 0)
            {
                IxraLiaGamePlugin.gEnableBikes = 0;
            }
            else
            {
                IxraLiaGamePlugin.gEnableBikes = 1;
            }

            Debug.Log("enableBikes " + IxraLiaGamePlugin.gEnableBikes);

            gLastFPS = fps;
            int i;

            for (i = 0; i < IxraLiaGamePlugin.gNumberOfPlayers; i++)
            {
                IxraLiaGamePlugin.Instance.SetBikeRiderActive(i, true);
                IxraLiaGamePlugin.Instance.SetBikeRiderActive(i, true);
            }

            if (gBikesToggleCount == 1)
            {
                for (i = 0; i < IxraLiaGamePlugin.gNumberOfPlayers; i++)
                {
                    IxraLiaGamePlugin.Instance.SetBikeRiderActive(i, false);
                    IxraLiaGamePlugin.Instance.SetBikeRiderActive(i, false);
                }
            }

            if (gBikesToggleCount == 2)
            {
                IxraLiaGamePlugin.Instance.SetBikeRiderActive(0, true);
                IxraLiaGamePlugin.Instance.SetBikeRiderActive(0, true);
                for (i = 1; i < IxraLiaGamePlugin.gNumberOfPlayers; i++)
                {
                    IxraLiaGamePlugin.Instance.SetBikeRiderActive(i, false);
                    IxraLiaGamePlugin.Instance.SetBikeRiderActive(i, false);
                }
            }

            if (gBikesToggleCount == 3)
            {
                IxraLiaGamePlugin.Instance.SetBikeRiderActive(0, false);
                IxraLiaGamePlugin.Instance.SetBikeRiderActive(0, false);
                for (i = 1; i < IxraLiaGamePlugin.gNumberOfPlayers; i++)
                {
                    IxraLiaGamePlugin.Instance.SetBikeRiderActive(i, true);
                    IxraLiaGamePlugin.Instance.SetBikeRiderActive(i, true);
                }
            }
        }
    }

    /// <summary>
    /// The counter runs 1 to 6 and then wraps to 0. Values 0 to 2 flip the grandstands, 3 to 4 the
    /// trees, and 5 to 6 the whole scene object. Each press flips one flag, and the matching
    /// object, if present, is activated or deactivated to match. From 0, presses give 1 to 6 and
    /// then 0, 1, 2, so after the first cycle the grandstands get three flips per round.
    /// </summary>
    public void OnScenesToggle()
    {
        if (init)
        {
            toggleScene += 1;
            Debug.Log("toggleScene " + toggleScene);

            gLastFPS = fps;

            if (toggleScene > 6)
            {
                toggleScene = 0;
            }

            int onOff = 1;
            GameObject gameObj = null;

            Debug.Log("Toggle Scene..");

            if (toggleScene <= 2)
            {
                IxraLiaGamePlugin.gEnableSceneGrandstands = (1 - IxraLiaGamePlugin.gEnableSceneGrandstands);
                onOff = IxraLiaGamePlugin.gEnableSceneGrandstands;
                gameObj = IxraLiaGamePlugin.gSceneGrandstands;
            }
            else if (toggleScene <= 4)
            {
                IxraLiaGamePlugin.gEnableSceneTrees = (1 - IxraLiaGamePlugin.gEnableSceneTrees);
                onOff = IxraLiaGamePlugin.gEnableSceneTrees;
                gameObj = IxraLiaGamePlugin.gSceneTrees;
            }
            else if (toggleScene <= 6)
            {
                IxraLiaGamePlugin.gEnableScene = (1 - IxraLiaGamePlugin.gEnableScene);
                onOff = IxraLiaGamePlugin.gEnableScene;
                gameObj = IxraLiaGamePlugin.gSceneGameObject;
            }

            if (gameObj)
            {
                if (onOff == 1)
                {
                    gameObj.SetActive(true);
                }
                else
                {
                    gameObj.SetActive(false);
                }
            }
        }
    }

    void fpsUpdate()
    {
        timeleft -= Time.deltaTime;
        // Adds each frame's instantaneous rate, scaled by timeScale. For example, 30 frames of
        // 1/60 s at timeScale 1 sum to 1800, which averages to 60 fps and 16.7 ms.
        accum += Time.timeScale / Time.deltaTime;
        ++frames;

        if (timeleft <= 0.0)
        {
            fps = accum / frames;
            float msec = 1000.0f / fps;

            fpsString = "FPS " + fps + " ms " + msec;

            timeleft = updateInterval;
            accum = 0.0F;
            frames = 0;
        }
    }

    void Update()
    {
        init = true;

        // While the panel is hidden, the FPS average and the widget resync are both skipped.
        if (!mainUIEnable)
        {
            return;
        }

        fpsUpdate();

        // These settings can change elsewhere, such as through OnSetting2Toggle or gameplay code,
        // so the toggles are rewritten only when a value differs from its cache.
        if (lastOtherSettingAValue != gGameplay.gPlayerSettings.otherEnableSettings[0])
        {
            lastOtherSettingAValue = gGameplay.gPlayerSettings.otherEnableSettings[0];
            OtherSettingsAToggle.value = (gGameplay.gPlayerSettings.otherEnableSettings[0] == 1) ? true : false;
        }

        if (lastAutoAccelerateValue != gGameplay.gPlayerSettings.enableAutoAccelerate)
        {
            lastAutoAccelerateValue = gGameplay.gPlayerSettings.enableAutoAccelerate;
            AutoAccelerateToggle.value = (gGameplay.gPlayerSettings.enableAutoAccelerate == 1) ? true : false;
        }

        StringBuilder floatStr = new StringBuilder(255);
        // The plugin fills a 255-character buffer with its debug text, which is shown verbatim.
        IxraLiaGamePlugin.FillFloatString(floatStr, floatStr.Capacity);
        string debugStr = floatStr.ToString();

        // Produces text such as "60f ac: 1 bk: 0": the frame rate rounded to a whole number, then
        // the accelerate and brake button states as 0 or 1.
        string fpsStr = string.Format("{0:F0}f", fps) + " ac: " + ((gGameplay.gAccelButtonPressed) ? 1 : 0) + " bk: " + ((gGameplay.gBrakeButtonPressed) ? 1 : 0);
        FPSLabel.text = fpsStr;
        FloatStringLabel.text = debugStr;
    }
}

// The start: builds the race scenes (the circuits) in code, as their scene files would have: the simulation and
// the rules, the riders, the camera, and the race screen with its HUD, start lights, tutorial panels, continue,
// pause, finish and result screens, wired to each other. The blank parts the engine makes for a script's view
// fields are kept, each named after its field, and put where the layout has them.
using System;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace Host
{
	public static class Race
	{
		// The circuit scenes (GameSceneSelection.GameSceneName, SceneLoader's level list less the debug Loader).
		static readonly string[] circuits =
		{
			"aragon", "assen", "austin", "brno", "france", "japan", "jerez", "malaysia", "misano", "mugello",
			"phillipisland", "qatar", "riohondo", "sachsenring", "spain_catalunya", "spielberg", "silverstone", "valencia",
		};

		public static bool IsRaceScene(string scene)
		{
			return Array.IndexOf(circuits, scene) >= 0;
		}

		public static GameObject Build(string scene)
		{
			GameObject root = new GameObject(scene);
			root.SetActive(false);

			// The simulation first, then the rules that read it; the riders, the cameras, the scene's managers.
			Child(root, "IxraLiaGame", typeof(IxraLiaGamePlugin), typeof(IxraLiaGameplay));
			for (int i = 1; i <= Mathf.Clamp(IxraLiaGamePlugin.gNumberOfPlayers, 1, IxraLiaGamePlugin.maxTrackVehicles); i++)
				Child(root, "vehicle" + i);
			Child(root, "Main Camera", typeof(Camera), typeof(CarCamera)).tag = "MainCamera";
			Child(root, "SkyCamera", typeof(Camera));
			GameObject managers = Child(root, "Managers", typeof(GameSoundAndMusicManager), typeof(SceneLoader));
			Scenes.SetField(managers.GetComponent<SceneLoader>(), "guiStyle", new GUIStyle());

			GameObject ui = Child(root, "GameUI");
			BuildHud(Child(ui, "GameplayHUD", typeof(GameplayHUDController)).GetComponent<GameplayHUDController>());
			GameplayHUDController hud = ui.GetComponentInChildren<GameplayHUDController>(true);
			GameObject post = hud.PostScreenHolder;

			StartRaceController start = Child(ui, "StartRaceScreen", typeof(StartRaceController)).GetComponent<StartRaceController>();
			GameObject lights = Field<GameObject>(start, "ContainerObj");
			foreach (string f in new[] { "LightOn", "LightOff", "RestartLabelObj", "GreatLabelObj", "AsSoonLabelObj", "ReadyLabelObj", "GoLabelObj", "DimObj" })
				Under(lights, Field<GameObject>(start, f));
			Under(lights, Field<UILabel>(start, "CountLabel"));
			Text(Field<GameObject>(start, "RestartLabelObj"), "HOLD BRAKE AND THROTTLE");
			Text(Field<GameObject>(start, "GreatLabelObj"), "GREAT LAUNCH!");
			Text(Field<GameObject>(start, "AsSoonLabelObj"), "RELEASE THE BRAKE AT THE GREEN LIGHT");
			Text(Field<GameObject>(start, "ReadyLabelObj"), "READY");
			Text(Field<GameObject>(start, "GoLabelObj"), "GO!");
			lights.SetActive(false);

			// The tutorial: the hold/release hints by the buttons, the lessons' panel ("Tips").
			GameObject ftue = Child(ui, "FTUE", typeof(GamePlayFTUEController), typeof(FTUERaceStart), typeof(FTUEBrakeThrottle));
			Scenes.SetField(ftue.GetComponent<GamePlayFTUEController>(), "TextObj", new[]
			{
				Text(Child(ftue, "HoldBrake"), "HOLD BRAKE"), Text(Child(ftue, "ReleaseBrake"), "RELEASE BRAKE"),
				Text(Child(ftue, "HoldThrottle"), "HOLD THROTTLE"), Text(Child(ftue, "ReleaseThrottle"), "RELEASE THROTTLE"),
			});
			Field<GameObject>(ftue.GetComponent<GamePlayFTUEController>(), "DimObj").SetActive(false);
			ThrottleBrakeFTUEController tips = Child(ui, "Tips", typeof(ThrottleBrakeFTUEController)).GetComponent<ThrottleBrakeFTUEController>();
			GameObject panel = Field<GameObject>(tips, "go");
			foreach (string f in new[] { "pressLabel", "ThrottleObj", "brakeObj", "deviceObj" })
				Under(panel, Field<GameObject>(tips, f));
			Under(panel, Field<UILabel>(tips, "bodyLabel"));
			Under(panel, Field<UITexture>(tips, "uitexture"));
			Scenes.SetField(tips, "texture2d", new[] { new Texture2D(1, 1), new Texture2D(1, 1) });
			panel.SetActive(false);

			FinishLineController finish = Child(ui, "FinishLine", typeof(FinishLineController)).GetComponent<FinishLineController>();
			Under(finish.finishObj, finish.background);
			Under(finish.finishObj, finish.FinishObj);
			Under(finish.finishObj, finish.EndObj);
			Under(finish.FinishObj, finish.upperObj);
			Under(finish.FinishObj, finish.lowerObj);
			Under(finish.upperObj, Text(Child(finish.upperObj, "FinishLabel"), "FINISH"));
			Under(finish.lowerObj, finish.finalPosLAbel);
			Under(finish.lowerObj, finish.trophySprite);
			Under(finish.EndObj, finish.upperEndObj);
			Under(finish.EndObj, finish.centerEndObj);
			Under(finish.EndObj, finish.lowerEndObj);
			Under(finish.centerEndObj, finish.finalScoreLbel);
			UnityEngine.Object.Destroy(finish.postgameObj);
			finish.postgameObj = post;
			finish.finishObj.SetActive(false);

			GameObject pause = Child(ui, "PauseScreen", typeof(GameUIPauseScreenController), typeof(PauseController), typeof(PostPauseController));
			GameObject pauseMenu = pause.GetComponent<GameUIPauseScreenController>().holder;
			Under(pauseMenu, Field<GameObject>(pause.GetComponent<PauseController>(), "confirmObj"));
			Field<GameObject>(pause.GetComponent<PauseController>(), "confirmObj").SetActive(false);
			UnityEngine.Object.Destroy(Field<GameObject>(pause.GetComponent<PauseController>(), "postObj"));
			Scenes.SetField(pause.GetComponent<PauseController>(), "postObj", post);
			pauseMenu.SetActive(false);
			GameObject resume = Field<GameObject>(pause.GetComponent<PostPauseController>(), "container");
			Under(resume, Field<UILabel>(pause.GetComponent<PostPauseController>(), "timerLabel"));
			resume.SetActive(false);

			// The level-up popup the result screen opens when the race's XP reaches a new level.
			LevelUpController levelUp = Child(ui, "LevelUpPopUp", typeof(LevelUpController)).GetComponent<LevelUpController>();
			GameObject levelUpView = Field<GameObject>(levelUp, "animatorObject");
			foreach (string f in new[] { "LevelUpTitleLabel", "LevelUpContentLabel", "BonusLabel" })
				Under(levelUpView, Field<UILabel>(levelUp, f));
			levelUpView.SetActive(false);
			// The screens the result opens beside it: the championship's post-race, the challenge's resolution, the rate prompt.
			Popup(ui, "FWCPostRace", typeof(FWCPostRaceController));
			Popup(ui, "ChallengeResolution", typeof(ChallengeResolutionController));
			Popup(ui, "RateMyDylan", typeof(RateMyDylanController));

			// The debug panel: its labels, toggles and sliders on the panel, its own toggle on the toggle button; a slider's
			// change goes to its handler.
			DebugUIControl debug = Child(ui, "DebugUI", typeof(DebugUIControl)).GetComponent<DebugUIControl>();
			foreach (Component part in new Component[] { debug.FPSLabel, debug.FloatStringLabel, debug.Slider1ScrollBar, debug.Slider2ScrollBar,
				debug.CameraScrollBar, debug.AIAssistScrollBar, debug.OtherSettingsAToggle, debug.OtherSettingsBToggle, debug.AutoAccelerateToggle })
				Under(debug.DebugUIObj, part);
			Under(debug.DebugUIObjToggle, debug.DebugUIToggle);
			debug.Slider1ScrollBar.onChange.Add(new EventDelegate(debug, "OnSlider1BarChanged"));
			debug.Slider2ScrollBar.onChange.Add(new EventDelegate(debug, "OnSlider2BarChanged"));
			debug.CameraScrollBar.onChange.Add(new EventDelegate(debug, "OnCameraScrollBarChanged"));
			debug.AIAssistScrollBar.onChange.Add(new EventDelegate(debug, "OnAIAssistScrollBarChanged"));

			WireWithin(root);
			Scenes.Wire(root);
			root.SetActive(true);
			return root;
		}

		static void BuildHud(GameplayHUDController hud)
		{
			// Timing messages (PERFECT/GOOD/MISS) are shown.
			hud.disableTimingMessage = false;
			Under(hud.TimingHUD, hud.TimingHUDMessage);
			Under(hud.TimingHUD, hud.TimingHUDValue);
			Under(hud.TimingContainer, hud.TimingHUD);
			Scenes.SetField(Add<TimingController>(hud.TimingContainer), "color", new[] { Color.green, Color.white, Color.red });
			MultiplierCenter multiplier = Add<MultiplierCenter>(hud.MultiplierContainer);
			Scenes.SetField(multiplier, "speed", new[] { 0.5f, 0.45f, 0.4f, 0.35f, 0.3f, 0.25f, 0.2f, 0.15f, 0.1f, 0.05f });
			Scenes.SetField(multiplier, "color", new Color[10]);
			PerfectController perfect = Add<PerfectController>(hud.PerfectCombo);
			Field<GameObject>(perfect, "PerfectScoreLabel").AddComponent<UILabel>();
			foreach (string f in new[] { "PerfectLabel", "PerfectCombo", "PerfectScoreLabel", "PerfectGo" })
				Under(Field<GameObject>(perfect, "PerfectContainer"), Field<GameObject>(perfect, f));
			Under(hud.PerfectCombo, hud.PerfectScoreLabel);
			GreenComboController green = Add<GreenComboController>(hud.GreenCombo);
			Field<GameObject>(green, "GreenLabel1").AddComponent<UILabel>();
			Field<GameObject>(green, "GreenLabel2").AddComponent<UILabel>();
			Under(hud.GreenCombo, hud.GreenComboLabel);
			StuckMeterController meter = Add<StuckMeterController>(hud.StuckMeterBar);
			Scenes.SetField(meter, "coinPrefab", Resources.Load<GameObject>("Race/FlyCoin"));
			Under(Field<GameObject>(meter, "arrowObj"), Field<UILabel>(meter, "label"));
			Add<AnimateGameUI>(hud.PerfectStartUI);
			Add<TimeExtendedController>(hud.timeExtendedHolder);
			Text(Child(hud.LapObject, "LapCaption"), "LAP");
			Under(hud.LapObject, hud.LapLabel);
			hud.aheadAIGameObject.transform.localScale = Vector3.zero;
			hud.behindAIGameObject.transform.localScale = Vector3.zero;
			Under(hud.aheadAIGameObject, hud.aheadAILabel);
			Under(hud.behindAIGameObject, hud.behindAILabel);
			Under(hud.scoreToBeatObj, hud.ScoreToBeatLabel);
			hud.scoreToBeatObj.SetActive(false);
			hud.PassingUI.SetActive(false);

			// The two buttons NGUI presses.
			hud.AccelerateButton.name = "AccelerateButton";
			hud.BrakeButton.name = "BrakeButton";
			Add<AccelerateButtonController>(hud.AccelerateButton);
			Add<BrakeButtonController>(hud.BrakeButton);
			UnityEngine.Object.Destroy(hud.AccelerateButtonObj);
			UnityEngine.Object.Destroy(hud.BrakeButtonObj);
			hud.AccelerateButtonObj = hud.AccelerateButton;
			hud.BrakeButtonObj = hud.BrakeButton;

			// The result screen: shown by the finish line, a quit or the end of the continue countdown. Its buttons:
			// home (back to Main) and the coin-doubling video.
			GameObject post = hud.PostScreenHolder;
			post.name = "PostScreen";
			PostGameController postGame = Add<PostGameController>(post);
			Add<postgamescreenEnable>(post);
			RaceResultAdWatchController ad = Add<RaceResultAdWatchController>(post);
			Under(Field<GameObject>(ad, "adwatchObj"), Field<UILabel>(ad, "contentLabel"));
			Under(Field<GameObject>(ad, "adwatchObj"), Field<GameObject>(ad, "tribulObj"));
			Field<GameObject>(ad, "adwatchObj").SetActive(false);
			Field<GameObject>(ad, "blackObj").SetActive(false);
			GameObject buttons = Field<GameObject>(postGame, "belowButtons");
			Scenes.SetField(Child(buttons, "HomeButton", typeof(ChangeScene)).GetComponent<ChangeScene>(), "SceneName", "Main");
			post.SetActive(false);

			// The continue screen: its holder runs the countdown and the continue offer.
			GameUIContinueScreenController continueScreen = Add<GameUIContinueScreenController>(hud.ContinuePopupObject);
			UnityEngine.Object.Destroy(continueScreen.holder);
			GameObject holder = Child(hud.ContinuePopupObject, "ContinueScreen");
			continueScreen.holder = holder;
			UnityEngine.Object.Destroy(continueScreen.postScreenHolder);
			continueScreen.postScreenHolder = post;
			Add<Continuescreenenable>(holder);
			ContinueController continueController = Add<ContinueController>(holder);
			UnityEngine.Object.Destroy(Field<GameObject>(continueController, "postObj"));
			Scenes.SetField(continueController, "postObj", post);
			Scenes.SetField(continueController, "countMax", 5f);
			Text(Field<GameObject>(continueController, "TimeUpLabel"), "TIME UP");
			Text(Field<GameObject>(continueController, "ContinueLabel"), "CONTINUE?");
			Add<TimeUpController>(holder);
			holder.SetActive(false);
		}

		/// <summary>
		/// A scene's references stay within the scene: each null serialized field whose type is a game script
		/// present in the race scene gets that script (Scenes.Wire then makes the parts no object holds).
		/// </summary>
		static void WireWithin(GameObject root)
		{
			Component[] all = root.GetComponentsInChildren<Component>(true);
			foreach (MonoBehaviour mb in root.GetComponentsInChildren<MonoBehaviour>(true))
				for (Type t = mb.GetType(); t != null && t.Assembly == typeof(IxraLiaGameplay).Assembly; t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (!typeof(Component).IsAssignableFrom(f.FieldType) || f.FieldType.Assembly != t.Assembly) continue;
						if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true) || (f.GetValue(mb) as UnityEngine.Object) != null) continue;
						Component found = Array.Find(all, c => f.FieldType.IsInstanceOfType(c));
						if (found != null) f.SetValue(mb, found);
					}
		}

		/// <summary>The race screen's visible labels, as parent/label: text (for the host's screen command).</summary>
		public static string Describe(GameObject root)
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendLine("[race " + root.name + "]");
			foreach (UILabel label in root.GetComponentsInChildren<UILabel>(false))
				if (!string.IsNullOrEmpty(label.text) && Shown(label.transform))
					sb.AppendLine("  " + label.transform.parent.name + "/" + label.name + ": " + label.text);
			return sb.ToString();
		}

		// Hidden by scale or moved off screen, as the race scripts hide their parts.
		static bool Shown(Transform t)
		{
			Vector3 p = t.position;
			if (Mathf.Abs(p.x) >= 900f || Mathf.Abs(p.y) >= 900f) return false;
			for (; t != null; t = t.parent)
				if (t.localScale.x == 0f || t.localScale.y == 0f) return false;
			return true;
		}

		/// <summary>A popup of the race screen: its parts go under its view, which starts hidden.</summary>
		static void Popup(GameObject ui, string key, Type type)
		{
			GameObject popup = Child(ui, key, type);
			GameObject view = Field<GameObject>(popup.GetComponent(type), "animatorObject");
			foreach (Transform part in popup.transform)
				if (part.gameObject != view) Under(view, part.gameObject);
			view.SetActive(false);
		}

		static GameObject Child(GameObject parent, string name, params Type[] components)
		{
			GameObject go = new GameObject(name);
			go.transform.SetParent(parent.transform, false);
			foreach (Type t in components) go.AddComponent(t);
			return go;
		}

		static T Add<T>(GameObject go) where T : Component
		{
			return go.AddComponent<T>();
		}

		static void Under(GameObject parent, Component part)
		{
			part.transform.SetParent(parent.transform, false);
		}

		static void Under(GameObject parent, GameObject part)
		{
			part.transform.SetParent(parent.transform, false);
		}

		/// <summary>A label with the scene's text on the object.</summary>
		static GameObject Text(GameObject go, string text)
		{
			(go.GetComponent<UILabel>() ?? go.AddComponent<UILabel>()).text = text;
			return go;
		}

		static T Field<T>(object owner, string name)
		{
			for (Type t = owner.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
				if (f != null) return (T)f.GetValue(owner);
			}
			throw new MissingFieldException(owner.GetType().Name, name);
		}
	}
}

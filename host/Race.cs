// The start: builds the race scenes (the circuits) in code, as their scene files would have: the simulation and
// the rules, the riders, the camera, and the race screen with its HUD, start lights, tutorial panels, continue,
// pause, finish and result screens, wired to each other.
using System;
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

			// The simulation first, then the rules that read it.
			GameObject race = Child(root, "IxraLiaGame", typeof(IxraLiaGamePlugin), typeof(IxraLiaGameplay));
			for (int i = 1; i <= Mathf.Clamp(IxraLiaGamePlugin.gNumberOfPlayers, 1, IxraLiaGamePlugin.maxTrackVehicles); i++)
				Child(root, "vehicle" + i);
			GameObject camera = Child(root, "Main Camera", typeof(Camera), typeof(CarCamera));
			camera.tag = "MainCamera";
			Child(root, "SkyCamera", typeof(Camera));
			GameObject managers = Child(root, "Managers", typeof(GameSoundAndMusicManager), typeof(SceneLoader));
			Scenes.SetField(managers.GetComponent<SceneLoader>(), "guiStyle", new GUIStyle());

			GameObject ui = Child(root, "GameUI");
			GameplayHUDController hud = Child(ui, "GameplayHUD", typeof(GameplayHUDController)).GetComponent<GameplayHUDController>();
			// The HUD's parts, each the object its field names (blank children made when the controller was added).
			Scenes.SetField(Add<TimingController>(hud.TimingContainer), "color", new[] { Color.green, Color.white, Color.red });
			MultiplierCenter multiplier = Add<MultiplierCenter>(hud.MultiplierContainer);
			Scenes.SetField(multiplier, "speed", new[] { 0.5f, 0.45f, 0.4f, 0.35f, 0.3f, 0.25f, 0.2f, 0.15f, 0.1f, 0.05f });
			Scenes.SetField(multiplier, "color", new Color[10]);
			Label(Add<PerfectController>(hud.PerfectCombo), "PerfectScoreLabel");
			GreenComboController green = Add<GreenComboController>(hud.GreenCombo);
			Label(green, "GreenLabel1");
			Label(green, "GreenLabel2");
			StuckMeterController meter = Add<StuckMeterController>(hud.StuckMeterBar);
			Scenes.SetField(meter, "coinPrefab", Resources.Load<GameObject>("Race/FlyCoin"));
			Add<AnimateGameUI>(hud.PerfectStartUI);
			Add<TimeExtendedController>(hud.timeExtendedHolder);
			Child(hud.LapObject, "LapCaption", typeof(UILabel));
			hud.AccelerateButton.name = "AccelerateButton";
			hud.BrakeButton.name = "BrakeButton";
			Add<AccelerateButtonController>(hud.AccelerateButton);
			Add<BrakeButtonController>(hud.BrakeButton);
			UnityEngine.Object.Destroy(hud.AccelerateButtonObj);
			UnityEngine.Object.Destroy(hud.BrakeButtonObj);
			hud.AccelerateButtonObj = hud.AccelerateButton;
			hud.BrakeButtonObj = hud.BrakeButton;

			// Result screen: shown by the finish line, a quit or the end of the continue countdown.
			GameObject post = hud.PostScreenHolder;
			post.SetActive(false);
			PostGameController postGame = Add<PostGameController>(post);
			Add<postgamescreenEnable>(post);
			Add<RaceResultAdWatchController>(post);
			ChangeScene home = Child(post, "HomeButton", typeof(ChangeScene)).GetComponent<ChangeScene>();
			Scenes.SetField(home, "SceneName", "Main");

			// Continue screen: its holder runs the countdown and the continue offer.
			GameUIContinueScreenController continueScreen = Add<GameUIContinueScreenController>(hud.ContinuePopupObject);
			continueScreen.holder.SetActive(false);
			continueScreen.postScreenHolder = post;
			Add<Continuescreenenable>(continueScreen.holder);
			ContinueController continueController = Add<ContinueController>(continueScreen.holder);
			Scenes.SetField(continueController, "postObj", post);
			Scenes.SetField(continueController, "countMax", 5f);
			Add<TimeUpController>(continueScreen.holder);

			GameObject ftue = Child(ui, "FTUE", typeof(GamePlayFTUEController), typeof(FTUERaceStart), typeof(FTUEBrakeThrottle));
			Scenes.SetField(ftue.GetComponent<GamePlayFTUEController>(), "TextObj",
				new[] { Child(ftue, "HoldBrake"), Child(ftue, "ReleaseBrake"), Child(ftue, "HoldThrottle"), Child(ftue, "ReleaseThrottle") });
			GameObject tips = Child(ui, "Tips", typeof(ThrottleBrakeFTUEController));
			Scenes.SetField(tips.GetComponent<ThrottleBrakeFTUEController>(), "texture2d", new[] { new Texture2D(1, 1), new Texture2D(1, 1) });
			Child(ui, "StartRaceScreen", typeof(StartRaceController));
			FinishLineController finish = Child(ui, "FinishLine", typeof(FinishLineController)).GetComponent<FinishLineController>();
			UnityEngine.Object.Destroy(finish.postgameObj);
			finish.postgameObj = post;

			GameObject pause = Child(ui, "PauseScreen", typeof(GameUIPauseScreenController), typeof(PauseController), typeof(PostPauseController));
			pause.GetComponent<GameUIPauseScreenController>().holder.SetActive(false);
			Scenes.SetField(pause.GetComponent<PauseController>(), "postObj", post);

			Scenes.Wire(root);
			root.SetActive(true);
			return root;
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

		/// <summary>Puts a label on the object a GameObject field of the component holds.</summary>
		static void Label(Component owner, string field)
		{
			GameObject go = (GameObject)owner.GetType().GetField(field, System.Reflection.BindingFlags.Instance
				| System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).GetValue(owner);
			go.AddComponent<UILabel>();
		}
	}
}

using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// The game's side of the race simulation. Riders go round a closed track whose corners each carry a
/// brake marker and, further on, an accelerate marker. The player (vehicle index 0, "vehicle1")
/// speeds up, brakes or coasts as IxraLiaGameplay's input says, held back by the bike's upgrades;
/// the other riders keep their own pace. A bike that reaches an accelerate marker faster than the
/// corner allows runs wide and loses most of its speed. Each frame the positions, leans and engine
/// sounds are handed to the scene objects "vehicle1" to "vehicleN", created when missing.
/// </summary>
public class IxraLiaGamePlugin : MonoBehaviour
{
	public static IxraLiaGamePlugin Instance;

	public const int maxTrackVehicles = 24;

	public static int gNumberOfPlayers = 12;
	public static int numberOfVehicles = 0;
	public static IxraLiaVehicleState[] gVehicleState = new IxraLiaVehicleState[maxTrackVehicles];
	public static Vector3[] gVehiclePosition = new Vector3[maxTrackVehicles];

	public static bool gPauseSimulation = false;
	public static float gCameraFOVScale = 0.1f;
	public static float gSlider1Value = 0.5f;
	public static int gUsePluginCamera = 0;
	public static int gUsePersistentData = 0;
	public static int gEnableAudio = 1;
	public static int gEnableMusic = 1;
	public static int gEnableBikes = 1;
	public static int gEnableScene = 1;
	public static int gEnableSceneGrandstands = 1;
	public static int gEnableSceneTrees = 1;
	public static GameObject gSceneGameObject;
	public static GameObject gSceneGrandstands;
	public static GameObject gSceneTrees;
	public static bool showSplines = false;
	public static bool speedColor = false;

	/// <summary>
	/// Index of the vehicle the plugin camera follows; FollowNextRacer moves it on.
	/// </summary>
	static int gFollowedVehicle = 0;

	// Track: four corners on a closed loop of trackLength metres; the start line is at 0.
	public float trackLength = 2400f;
	public float[] brakeMarkers = new float[] { 450f, 1050f, 1650f, 2250f };
	public float[] accelMarkers = new float[] { 550f, 1150f, 1750f, 2350f };

	public const float kTopSpeed = 75f;		// m/s on the straights
	public const float kCornerSpeed = 25f;	// m/s allowed at a corner's accelerate marker
	const float kAccelRate = 8f;
	const float kBrakeRate = 20f;
	const float kCoastRate = 3f;
	const float kBrakeSpeed = 20f;
	const float kGridSpacing = 8f;

	/// <summary>Set by IxraLiaGameplay on the green light; until then the grid stands still.</summary>
	public bool raceStarted = false;
	public bool playerAccelerate = false;
	public bool playerBrake = false;
	/// <summary>Stat levels the player's acceleration and braking boosts add for this race (0.1 a level).</summary>
	public float accelBoost = 0f, brakingBoost = 0f;

	/// <summary>Distance covered since the start line, in metres.</summary>
	public float[] vehicleDistance = new float[maxTrackVehicles];
	public float[] vehicleSpeed = new float[maxTrackVehicles];
	float[] vehiclePace = new float[maxTrackVehicles];
	GameObject[] vehicleObject = new GameObject[maxTrackVehicles];

	/// <summary>Engine clips, at least EngineAudioManager.MAX_RPM_AUDIO_CLIPS of them; loaded from
	/// Resources/EngineAudio when the scene gives none.</summary>
	public AudioClip[] gEngineAudioClip;
	EngineAudioManager engineAudio;

	void Awake()
	{
		Instance = this;
		// A race left paused (time up, pause, tutorial) does not carry over into the next one.
		gPauseSimulation = false;
		numberOfVehicles = Mathf.Clamp(gNumberOfPlayers, 1, maxTrackVehicles);

		// The player starts at the back of the grid; rider i of the field has a pace of 86% to 97%
		// of a clean lap.
		PlaceOnGrid(numberOfVehicles - 1);
		for (int i = 0; i < maxTrackVehicles; i++)
		{
			vehicleSpeed[i] = 0f;
			vehiclePace[i] = 0.97f - 0.01f * ((i - 1) % 12);
			gVehicleState[i].rollAngle = 0f;
		}

		for (int i = 0; i < numberOfVehicles; i++)
		{
			string name = "vehicle" + (i + 1);
			vehicleObject[i] = GameObject.Find(name);
			if (vehicleObject[i] == null)
				vehicleObject[i] = new GameObject(name);
		}
		UpdateBikeTransform();
	}

	/// <summary>
	/// Lines the riders up on the grid, the player in slot playerSlot (0 is pole) and the others in
	/// order in the rest. The grid stands on the straight after the start line, clear of the last
	/// corner before it.
	/// </summary>
	public void PlaceOnGrid(int playerSlot)
	{
		playerSlot = Mathf.Clamp(playerSlot, 0, numberOfVehicles - 1);
		for (int i = 0; i < maxTrackVehicles; i++)
		{
			int gridSlot = (i == 0) ? playerSlot : (i - 1 < playerSlot ? i - 1 : i);
			vehicleDistance[i] = (numberOfVehicles - 1 - gridSlot) * kGridSpacing;
		}
	}

	void Start()
	{
		if (gEnableAudio == 1)
			SetupEngineAudio();
	}

	void OnDestroy()
	{
		if (Instance == this)
			Instance = null;
	}

	void Update()
	{
		if (!gPauseSimulation)
			UpdateTick();

		UpdateBikeTransform();

		if (engineAudio != null && gEnableAudio == 1 && !gPauseSimulation && Camera.main != null)
			engineAudio.UpdateAudio();
	}

	/// <summary>
	/// Advances every rider by one frame.
	/// </summary>
	public void UpdateTick()
	{
		if (!raceStarted)
			return;

		float dt = Time.deltaTime;
		for (int i = 0; i < numberOfVehicles; i++)
		{
			float speed = vehicleSpeed[i];
			bool inCorner = IsInBrakeZone(vehicleDistance[i]);

			if (i == 0)
			{
				// The brakes bring the bike down to corner pace (72 km/h), not to a stop.
				if (playerBrake)
					speed = Mathf.Min(speed, Mathf.Max(kBrakeSpeed, speed - kBrakeRate * (1f + 0.5f * (IxraLiaGameplay.gBrakingUpgrade + brakingBoost)) * dt));
				else if (playerAccelerate)
					speed += kAccelRate * (1f + 0.5f * (IxraLiaGameplay.gAccelUpgrade + accelBoost)) * dt;
				else
					speed -= kCoastRate * dt;
				speed = Mathf.Clamp(speed, 0f, kTopSpeed);
			}
			else
			{
				// Riders brake from their brake marker and ride at their own pace, eased by the AI
				// assist so that a clean player can reach them.
				float assist = 1f;
				if (IxraLiaGameplay.Instance)
					assist = 1f - 0.1f * IxraLiaGameplay.Instance.gDefaultAIAssist;
				float target = (inCorner ? kCornerSpeed : kTopSpeed) * vehiclePace[i] * assist;
				if (speed < target)
					speed = Mathf.Min(target, speed + kAccelRate * dt);
				else
					speed = Mathf.Max(target, speed - kBrakeRate * dt);
			}

			float before = vehicleDistance[i];
			vehicleDistance[i] += speed * dt;

			// Too fast at the accelerate marker: the bike runs wide.
			if (i == 0 && CrossedMarker(accelMarkers, before, vehicleDistance[i]) && speed > CornerLimit())
				speed = kCornerSpeed * 0.5f;

			vehicleSpeed[i] = speed;
		}
	}

	/// <summary>
	/// Puts every rider's position and lean into gVehiclePosition, gVehicleState and the vehicle
	/// objects.
	/// </summary>
	public void UpdateBikeTransform()
	{
		float radius = trackLength / (2f * Mathf.PI);
		for (int i = 0; i < numberOfVehicles; i++)
		{
			float angle = 2f * Mathf.PI * vehicleDistance[i] / trackLength;
			float lane = radius + ((i % 3) - 1) * 2f;
			gVehiclePosition[i] = new Vector3(lane * Mathf.Cos(angle), 0f, lane * Mathf.Sin(angle));

			float lean = 0f;
			if (IsInBrakeZone(vehicleDistance[i]))
				lean = -0.15f * GetSteerMultiplier() * vehicleSpeed[i] / kTopSpeed;
			gVehicleState[i].rollAngle = lean;

			if (vehicleObject[i] != null)
			{
				vehicleObject[i].transform.position = gVehiclePosition[i];
				vehicleObject[i].transform.rotation = Quaternion.Euler(0f, -angle * Mathf.Rad2Deg, lean * Mathf.Rad2Deg);
			}
		}
	}

	/// <summary>Where a rider is heading, as a unit vector along the track.</summary>
	public Vector3 GetVehicleDirection(int i)
	{
		float angle = 2f * Mathf.PI * vehicleDistance[i] / trackLength;
		return new Vector3(-Mathf.Sin(angle), 0f, Mathf.Cos(angle));
	}

	/// <summary>Corner speed at the accelerate marker, raised by the handling upgrade.</summary>
	public float CornerLimit()
	{
		return kCornerSpeed * (1f + 0.3f * IxraLiaGameplay.gHandlingUpgrade);
	}

	/// <summary>True between a corner's brake marker and its accelerate marker.</summary>
	public bool IsInBrakeZone(float distance)
	{
		float s = Wrap(distance);
		for (int c = 0; c < brakeMarkers.Length; c++)
		{
			if (s >= brakeMarkers[c] && s < accelMarkers[c])
				return true;
		}
		return false;
	}

	/// <summary>Where a distance falls within the lap, 0 to trackLength.</summary>
	public float Wrap(float distance)
	{
		float s = distance % trackLength;
		return (s < 0f) ? s + trackLength : s;
	}

	/// <summary>Metres from a distance to the next marker of the list ahead.</summary>
	public float DistanceToNext(float[] markers, float distance)
	{
		float s = Wrap(distance);
		float best = float.MaxValue;
		for (int c = 0; c < markers.Length; c++)
		{
			float d = markers[c] - s;
			if (d < 0f)
				d += trackLength;
			best = Mathf.Min(best, d);
		}
		return best;
	}

	/// <summary>True when a marker of the list lies in (from, to].</summary>
	public bool CrossedMarker(float[] markers, float from, float to)
	{
		return to > from && DistanceToNext(markers, from) <= to - from && DistanceToNext(markers, from) > 0f;
	}

	float GetSteerMultiplier()
	{
		return IxraLiaGameplay.Instance ? IxraLiaGameplay.Instance.gSteerMultiplier : 3.5f;
	}

	void SetupEngineAudio()
	{
		int count = EngineAudioManager.MAX_RPM_AUDIO_CLIPS;
		if (gEngineAudioClip == null || gEngineAudioClip.Length < count)
		{
			gEngineAudioClip = new AudioClip[count];
			for (int j = 0; j < count; j++)
				gEngineAudioClip[j] = Resources.Load<AudioClip>("EngineAudio/engine" + j);
		}
		EngineAudioManager audio = new EngineAudioManager();
		audio.SetupAudio(gEngineAudioClip);
		engineAudio = audio;
	}

	/// <summary>
	/// The plugin camera moves on to the next rider, back to the first after the last.
	/// </summary>
	public static void FollowNextRacer()
	{
		gFollowedVehicle = (numberOfVehicles > 0) ? (gFollowedVehicle + 1) % numberOfVehicles : 0;
	}

	public static int GetFollowedVehicle()
	{
		return Mathf.Clamp(gFollowedVehicle, 0, Mathf.Max(0, numberOfVehicles - 1));
	}

	/// <summary>
	/// Three-letter code of the rider on vehicle index aiIndex (1 and up), from the "Pro Team" rows
	/// of the bike catalogue in order; the player (0) and unknown indices give an empty string.
	/// </summary>
	public string lookupRiderAbbreviation(int aiIndex)
	{
		if (riderAbbreviations == null)
		{
			riderAbbreviations = new List<string>();
			foreach (BikeInfoTable row in BikeTables.items)
			{
				if (row.category == "Pro Team" && !string.IsNullOrEmpty(row.abbreviation))
					riderAbbreviations.Add(row.abbreviation.ToUpper());
			}
		}
		if (aiIndex < 1 || riderAbbreviations.Count == 0)
			return string.Empty;
		return riderAbbreviations[(aiIndex - 1) % riderAbbreviations.Count];
	}
	List<string> riderAbbreviations;

	/// <summary>
	/// Shows or hides a rider's bike and body. The rider keeps racing either way.
	/// </summary>
	public void SetBikeRiderActive(int index, bool active)
	{
		if (index >= 0 && index < numberOfVehicles && vehicleObject[index] != null)
			vehicleObject[index].SetActive(active);
	}

	/// <summary>
	/// Debug line of the player's simulation values, cut to fit a buffer of capacity characters.
	/// </summary>
	public static void FillFloatString(StringBuilder sb, int capacity)
	{
		sb.Length = 0;
		if (Instance == null)
			return;
		string s = string.Format("s {0:F1} v {1:F1} lean {2:F2} lap {3:F0}", Instance.vehicleDistance[0], Instance.vehicleSpeed[0],
			gVehicleState[0].rollAngle, Mathf.Floor(Mathf.Max(0f, Instance.vehicleDistance[0]) / Instance.trackLength) + 1);
		sb.Append(s.Length < capacity ? s : s.Substring(0, capacity - 1));
	}

	/// <summary>
	/// Lets go of the race before the scene is left: engine sounds stop and the simulation stops
	/// ticking.
	/// </summary>
	public void Release()
	{
		if (engineAudio != null)
			engineAudio.DisableAudio();
		engineAudio = null;
		raceStarted = false;
		gPauseSimulation = false;
		if (Instance == this)
			Instance = null;
	}
}

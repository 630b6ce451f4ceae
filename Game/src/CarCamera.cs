/*
 * Places the camera each frame to follow one vehicle, chosen by a static 1-based ID, either by
 * copying a pose supplied by the plugin or by building a chase pose from the vehicle's smoothed
 * horizontal direction of travel. Update turns any pending switch request into a new target and
 * measures the target's velocity. LateUpdate then picks a view mode from
 * IxraLiaGamePlugin.gCameraFOVScale, smooths height, side offset and velocity through static
 * low-pass filters, and moves this camera and an optional "SkyCamera" object to the same pose.
 * Start must run first, because it finds the target and resets the shared filters.
 */
using UnityEngine;

[RequireComponent (typeof(Camera))]

public class CarCamera : MonoBehaviour {

	/// <summary>
	/// Found in Start and SwitchCar as the object named "vehicle" plus gCurrCarID; LateUpdate
	/// places the camera around its position.
	/// </summary>
	public Transform target;       
	public int MaxCars;
    /// <summary>
    /// One-based: it is the suffix of the vehicle object's name and, minus one, the index into
    /// IxraLiaGamePlugin.gVehicleState. Being static, it is shared by every CarCamera and keeps its
    /// value across scene reloads.
    /// </summary>
    public static int gCurrCarID = 1;
    /// <summary>
    /// Request flag set by On_ButtonUp or by DebugUIControl.OnSwitchBikeToggle and cleared by the
    /// next Update, which then calls SwitchCar once.
    /// </summary>
    public static bool switchCarBool = false;
	public float height = 1.5f;	
	public float positionDamping = 3.0f;	
	/// <summary>
	/// Fraction of the gap to the rigidbody velocity closed per second; at 3 and a 1/60 s frame the
	/// Lerp moves about 5% of the way each frame.
	/// </summary>
	public float velocityDamping = 3.0f;	
	/// <summary>
	/// LateUpdate overwrites this with each view mode's own distance, so the Inspector value has no
	/// lasting effect.
	/// </summary>
	public float distance = 4.0f;	
	/// <summary>
	/// The default of -1 sets every bit, meaning every layer is ignored.
	/// </summary>
	public LayerMask ignoreLayers = -1;	
	public bool useFollowCamera = true;
	/// <summary>
	/// Velocity from the previous frame, used as the start point of the Lerp in Update.
	/// </summary>
	Vector3 prevVelocity = Vector3.zero;	
	LayerMask raycastLayers = -1;	
	/// <summary>
	/// Side offset requested by the current view mode; offsetDistance eases toward it.
	/// </summary>
	float targetOffsetDistance;
	float offsetDistance;
	Vector3 currentVelocity = Vector3.zero;
    /// <summary>
    /// These filters are static, so all CarCamera instances share their state; Start resets them to
    /// zero.
    /// </summary>
    public static LowPassFilter offsetFilter = new LowPassFilter();
    public static LowPassFilter heightFilter = new LowPassFilter();
    public static LowPassFilter velocityXFilter = new LowPassFilter();
    public static LowPassFilter velocityYFilter = new LowPassFilter();
    public static LowPassFilter velocityZFilter = new LowPassFilter();
    /// <summary>
    /// Optional second camera that LateUpdate gives the same position and look target.
    /// </summary>
    private static GameObject skyCamera;
    public static bool usePluginCamera = true;
    private Vector3 lastTargetPosition = Vector3.zero;

    /// <summary>
    /// Largest step per LateUpdate that offsetDistance takes toward targetOffsetDistance, on top of
    /// the filter.
    /// </summary>
    public float gDeltaOffsetDistance = 0.05f;
	void Start () {

        // Inverting the mask keeps every layer not listed in ignoreLayers.
        raycastLayers = ~ignoreLayers;

        GameObject obj;
        obj = GameObject.Find("vehicle" + gCurrCarID);
        if (obj) {
            target = obj.transform;
        }

        // Seeding the last position stops the first position-based velocity from being measured
        // from the world origin.
        if (target)
            lastTargetPosition = target.position;

        MaxCars = IxraLiaGamePlugin.maxTrackVehicles;

        height = 1.5f;
        distance = 3.0f;
        // The filters are static, so they are reset here to drop state left by an earlier scene.
        offsetFilter.Reset(0f);
        heightFilter.Reset(0f);
        velocityXFilter.Reset(0f);
        velocityYFilter.Reset(0f);
        velocityZFilter.Reset(0f);
        // The velocity filters react ten times faster than the offset and height filters.
        offsetFilter.SetTimeConstant(0.5f);
        heightFilter.SetTimeConstant(0.5f);
        velocityXFilter.SetTimeConstant(0.05f);
        velocityYFilter.SetTimeConstant(0.05f);
        velocityZFilter.SetTimeConstant(0.05f);

        skyCamera = GameObject.Find("SkyCamera");
      
    }

    public Transform GetTargetTransform()
    {
        return target;
    }

	void OnEnable () {
	}
	
	void OnDisable () {
	}
    
	void OnDestroy () {
	}
	
	void On_ButtonPress (string buttonName) {
	}

	void On_ButtonUp (string buttonName) {

       // Only the release of the "switchbike" button queues a switch.
       if (string.Compare(buttonName, "switchbike") == 0) {
          switchCarBool = true;
       }
    }

	/// <summary>
	/// Moves to the next vehicle ID, wrapping past IxraLiaGamePlugin.numberOfVehicles back to 1;
	/// with three vehicles, ID 3 becomes 4 and then 1.
	/// </summary>
	void SwitchCar () {
        gCurrCarID= gCurrCarID + 1;
        // The plugin is told to follow the next racer before the wrap test, so it is called on
        // every switch, including the one that wraps.
        IxraLiaGamePlugin.FollowNextRacer();
        if (gCurrCarID> IxraLiaGamePlugin.numberOfVehicles)
           gCurrCarID = 1;

        GameObject obj;
        obj = GameObject.Find("vehicle" + gCurrCarID);
        target = obj.transform;    
    }

	void Update () {

       if (switchCarBool)
       {
         switchCarBool = false;
          SwitchCar();
        }
 
        // With a rigidbody on the root object, velocity is eased toward its physics velocity;
        // without one, it is taken from the change in position.
        if (target.root.GetComponent<Rigidbody>() != null)
        {
            // Calculate the current velocity for the hover car
            currentVelocity = Vector3.Lerp(prevVelocity, target.root.GetComponent<Rigidbody>().velocity, velocityDamping * Time.deltaTime);
        }
        else
        {
            // NOTE: The target doesn't have Rigidbody component. Animation-only movement need to calculate velocity by target position
            if (Vector3.Distance(target.position, lastTargetPosition) > 0.5f)
            {
                // Velocity is the raw displacement since the last sample, refreshed only after the
                // target has moved more than 0.5 units; LateUpdate normalizes it, so only its
                // direction matters.
                currentVelocity = target.position - lastTargetPosition;
                lastTargetPosition = target.position;
            }           
        }
		currentVelocity.y = 0;						// Ignore vertical movement
		prevVelocity = currentVelocity;				// Cache the velocity for the next frame
	}

	// In late update, we move the camera to follow the target
	void LateUpdate (){

        float targetHeight;
        float currentHeight;
        // Vehicle state is zero-based, hence the minus one; the roll is in radians, since it feeds
        // Sin and Cos.
        float rollAngle = IxraLiaGamePlugin.gVehicleState[gCurrCarID - 1].rollAngle;
        bool useHardCamera = false;
        bool useFPVCamera = false;

        // Plugin mode copies the plugin's camera state directly and skips the chase logic below.
        if (IxraLiaGamePlugin.gUsePluginCamera == 1)
        {
            // In case in in plugin mode
            IxraLiaGameplay.Instance.UpdateCameraState();

            Vector4 lCameraPos = IxraLiaGameplay.Instance.gCameraState.mCameraPosition;
            // The plugin field of view is in radians; Unity expects degrees.
            this.GetComponent<Camera>().fieldOfView = IxraLiaGameplay.Instance.gCameraState.mCameraFOV * 180.0f / Mathf.PI;

            Vector3 lCameraPosition = new Vector3();
            lCameraPosition.x = lCameraPos[0];
            lCameraPosition.y = lCameraPos[1];
            lCameraPosition.z = lCameraPos[2];
            this.transform.position = lCameraPosition;

            Vector4 lCameraLookAt = IxraLiaGameplay.Instance.gCameraState.mCameraLookAt;
            Vector3 lCameraLook = new Vector3();
            lCameraLook.x = lCameraLookAt[0];
            lCameraLook.y = lCameraLookAt[1];
            lCameraLook.z = lCameraLookAt[2];
            this.transform.LookAt(lCameraLook);

            // after LookAt, apply roll
            Vector3 lRoll = new Vector3(0f, 0f, IxraLiaGameplay.Instance.gCameraState.mCameraRoll * 180.0f / Mathf.PI);
            // LookAt sets the full rotation, so the roll must be applied afterwards, about the
            // camera's own forward axis.
            this.transform.Rotate(lRoll, Space.Self);

            this.GetComponent<Camera>().nearClipPlane = IxraLiaGameplay.Instance.gCameraState.mCameraNearPlane;

            // Returning here also stops the smoothing filters from advancing while plugin mode is
            // on.
            return;
        }

        // Thresholds run from the highest down: for example, 0.8 picks the bumper view and 0.3 the
        // rider view, while 0.09 or less falls through to the car view.
        if (IxraLiaGamePlugin.gCameraFOVScale > 0.85f)
        {
            // Top-down view             
            targetHeight = 50.0f;
            this.GetComponent<Camera>().fieldOfView = 20.0f;
            distance = 50.0f;
            currentHeight = 50;
            targetOffsetDistance = 0.0f;
            useFPVCamera = true;
        }
        else if (IxraLiaGamePlugin.gCameraFOVScale > 0.75f)
        {
            // Use Bumper Camera             
            targetHeight = 200.0f;
            currentHeight = 1.3f;
            this.GetComponent<Camera>().fieldOfView = 80.0f;
            distance = 1.6f;
            // The height drops as the vehicle rolls: at zero roll it is 1.3 − 0.4 = 0.9.
            currentHeight = currentHeight * (float)System.Math.Cos(rollAngle) - 0.4f;
            targetOffsetDistance = 0.0f;
            useHardCamera = true;
        }
        else if (IxraLiaGamePlugin.gCameraFOVScale > 0.5f)
        {
            // Use SemiHard Camera             
            targetHeight = 200.0f;
            currentHeight = 0.8f;
            this.GetComponent<Camera>().fieldOfView = 100.0f;
            distance = 1.1f;
            // The side offset follows the roll: a roll of 0.5 rad gives −0.3 × sin(0.5) ≈ −0.14.
            targetOffsetDistance = -0.3f * (float)System.Math.Sin(rollAngle);
        }
        else if (IxraLiaGamePlugin.gCameraFOVScale > 0.25f)
        {
            // Use Rider Camera             
            targetHeight = 200.0f;
            currentHeight = 0.2f;
            this.GetComponent<Camera>().fieldOfView = 80.0f;
            distance = 2.0f;
            targetOffsetDistance = -0.6f * (float)System.Math.Sin(rollAngle);
        }
        else if (IxraLiaGamePlugin.gCameraFOVScale > 0.09f)
        {
            // Use Soft Camera             
            targetHeight = 200.0f;
            currentHeight = 1.3f;
            this.GetComponent<Camera>().fieldOfView = 80.0f;
            distance = 1.6f;
            currentHeight = currentHeight * (float)System.Math.Cos(rollAngle) - 0.4f;
            targetOffsetDistance = -0.7f * (float)System.Math.Sin(rollAngle);
        }
        else
        {           
            // Car Camera                     
            float kRollAngleMax = 0.08726666f;
            targetHeight = 200.0f;
            currentHeight = 0.2f;
            this.GetComponent<Camera>().fieldOfView = 80.0f;
            distance = 1.4f;
            // The car view does not scale with roll; a roll beyond ±kRollAngleMax snaps the target
            // offset to 1.2 of the opposite sign.
            if (IxraLiaGamePlugin.gVehicleState[gCurrCarID-1].rollAngle < -kRollAngleMax)
            {
                targetOffsetDistance = 1.2f;
            }
            else if (IxraLiaGamePlugin.gVehicleState[gCurrCarID-1].rollAngle > kRollAngleMax)
            {
                targetOffsetDistance = -1.2f;
            }
            else
            {
                targetOffsetDistance = 0.0f;
            }
        }

        // The filters advance by a fixed 1/60 s step each frame, whatever the real frame time.
        offsetDistance = offsetFilter.UpdateFilter(0.0166667f, targetOffsetDistance);
        currentHeight = heightFilter.UpdateFilter(0.0166667f, currentHeight);

        // This step moves the offset up to gDeltaOffsetDistance further toward the target, clamped
        // so it never overshoots. For example, a filtered 0.2 with a target of 1.2 becomes 0.25.
        if (offsetDistance < targetOffsetDistance) {
            offsetDistance = offsetDistance + gDeltaOffsetDistance;
            if (offsetDistance > targetOffsetDistance)
                offsetDistance = targetOffsetDistance;
        }
        if (offsetDistance > targetOffsetDistance) {
            offsetDistance = offsetDistance - gDeltaOffsetDistance;
            if (offsetDistance < targetOffsetDistance)
                offsetDistance = targetOffsetDistance;
        }

        currentVelocity.x = velocityXFilter.UpdateFilter(0.0166667f, currentVelocity.x);
        currentVelocity.y = velocityYFilter.UpdateFilter(0.0166667f, currentVelocity.y);
        currentVelocity.z = velocityZFilter.UpdateFilter(0.0166667f, currentVelocity.z);
        // Only direction is kept. Unity returns a zero vector for a near-zero velocity, and the
        // camera then sits at the look point itself.
        currentVelocity = currentVelocity.normalized;

        Vector3 desiredForwardVelocity;
        if (useHardCamera)
        {
            // Maps (x, y, z) to (−z, y, x), a 90° turn about the vertical axis, so the camera sits
            // beside the direction of travel instead of behind it.
            desiredForwardVelocity.x = -currentVelocity.z;
            desiredForwardVelocity.y = currentVelocity.y;
            desiredForwardVelocity.z = currentVelocity.x;
        }
        else if (useFPVCamera)
        {
            // A straight-down direction places the camera above the target, looking down
            // targetHeight units (50 in the top-down mode).
            desiredForwardVelocity.x = 0.0f;
            desiredForwardVelocity.y = -1.0f;
            desiredForwardVelocity.z = 0.0f;
        }
        else
        {
            desiredForwardVelocity.x = currentVelocity.x;
            desiredForwardVelocity.y = currentVelocity.y;
            desiredForwardVelocity.z = currentVelocity.z;
        }

        // Calculate the position where the camera looks at

		Vector3 lookAtPosition = target.position + Vector3.up * currentHeight;
        // The camera position is distance units back along the travel direction from a point
        // currentHeight above the target.
        Vector3 lookAtPositionGRF = lookAtPosition - desiredForwardVelocity * distance;
        // Restoring the height cancels any vertical part of the direction, so in the top-down mode
        // the height comes from currentHeight alone.
        lookAtPositionGRF.y = lookAtPosition.y;
        // The look target lies targetHeight units ahead, far enough that the view stays almost
        // level along the direction of travel.
        Vector3 lookAtPosition2GRF = lookAtPositionGRF + desiredForwardVelocity * targetHeight;

        // Calculate the position where the camera is

		Vector3 offsetVector = currentVelocity * offsetDistance;

		// The offset is applied at right angles to travel: with velocity (0, 0, 1) and an offset
		// of 1.2, x falls by 1.2.
		lookAtPositionGRF.x = lookAtPositionGRF.x - offsetVector.z;
        lookAtPositionGRF.z = lookAtPositionGRF.z + offsetVector.x;

        Vector3 lookAtVector = lookAtPositionGRF - lookAtPosition2GRF;                

        // When not following, only x and z track the target; the height and rotation stay as they
        // are.
        if (useFollowCamera) {
            this.transform.position = lookAtPositionGRF;
            this.transform.LookAt(lookAtPosition2GRF);
        } else {
            Vector3 lookConstantPosition = lookAtPositionGRF;
            lookConstantPosition.y = this.transform.position.y;
            this.transform.position = lookConstantPosition;
        }

        // The sky camera mirrors the chase pose only; the plugin-mode path returns before reaching
        // this.
        if (skyCamera) {
            skyCamera.transform.position = lookAtPositionGRF;
            skyCamera.transform.LookAt(lookAtPosition2GRF);
        }
	}
}

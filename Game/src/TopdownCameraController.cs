/*
 * Drives a top-down camera with mouse and touch input: the scroll wheel and pinch gestures zoom,
 * while mouse drags and one-finger swipes pan with a velocity that decays each frame. The
 * orthographic size also follows arenaBounds, rescaled from the size the camera had at Start.
 */
using UnityEngine;

public class TopdownCameraController : MonoBehaviour
{
	public enum MouseButton
	{
		Left = 0,
		Right = 1,
		Middle = 2,
		None = 3
	}
	
	public float perspectiveZoomSpeed = 0.5f;	// The rate of change of the field of view in perspective mode.
	public float orthoZoomSpeed = 0.5f;		// The rate of change of the orthographic size in orthographic mode.
	
	public float orthographicSizeMin;
	public float orthographicSizeMax;
	public float translationScale;
	public float baseVelocity = 20f;
	public float velocityDrag = 0.1f;
	
	private float _cameraVelocity = 0f;
	public float translateX = 0f;
	public float translateY = 0f;
	
	public float arenaBounds = 15f;
	private float _baseOrthoSize = 5f;
	
	private float _baseArenaBounds = 15f;
	private float _lastArenaBounds = 15f;
	
	public void SetArenaBounds(float boundsX, float boundsY)
	{
		// Takes the larger extent and scales the base size against base bounds of 15: bounds of 30
		// with a base size of 5 give 10.
		arenaBounds = Mathf.Max (boundsX, boundsY);
		Camera.main.orthographicSize = (arenaBounds * _baseOrthoSize) / _baseArenaBounds;
		_lastArenaBounds = arenaBounds;
	}
	
	public float GetBaseOrthoSize()
	{
		return _baseOrthoSize;
	}
	// Use this for initialization
	private void Start () 
	{
		// These assignments replace any Inspector values. The base size must be read from the
		// camera before SetArenaBounds runs, since that call scales from it.
		orthographicSizeMin 	= 2.5f;
		orthographicSizeMax		= 200f;
		translationScale 		= 20f;
		
		// Initialization from the camera.
		_baseOrthoSize			= Camera.main.orthographicSize;
		
		// Boundaries
		SetArenaBounds(arenaBounds, arenaBounds);
	}

	// Update is called once per frame
	private void Update () 
	{
		// A change to the public arenaBounds rescales the camera once, after which
		// _lastArenaBounds matches it.
		if (arenaBounds != _lastArenaBounds)
		{
			Camera.main.orthographicSize = (arenaBounds * _baseOrthoSize) / _baseArenaBounds;			
			_lastArenaBounds = arenaBounds;
		}
		
		// Zoom in using the mouse scroll wheel.
		if (Input.GetAxis("Mouse ScrollWheel") > 0)
		{
			Camera.main.orthographicSize -=1f;
		}
		
		if (Input.GetAxis ("Mouse ScrollWheel") < 0)
		{
			Camera.main.orthographicSize += 1f;
		}
		
		// The clamp follows both the bounds rescale and the wheel step, keeping either result
		// within 2.5 to 200.
		Camera.main.orthographicSize = Mathf.Clamp(Camera.main.orthographicSize, orthographicSizeMin, orthographicSizeMax);
		
		if (Input.GetMouseButton((int)MouseButton.Left))
		{
			translateY = -1f * Input.GetAxis("Mouse Y")*translationScale;
			_cameraVelocity = baseVelocity;
		}
		
		if (Input.GetMouseButton((int)MouseButton.Left))
		{
			translateX = -1f * Input.GetAxis("Mouse X")*translationScale;
			_cameraVelocity = baseVelocity;
		}		
        // With the defaults, a mouse delta of 0.5 gives a translate of -10 and, at velocity 20,
        // -200 units per second.
        transform.Translate( (translateX * _cameraVelocity) * Time.deltaTime, 0, 0 );
        transform.Translate( 0, (translateY * _cameraVelocity) * Time.deltaTime, 0 );
				
		// Drag is subtracted per frame, not scaled by time, so after a drag ends the last
		// translate keeps the camera coasting for 20 / 0.1 = 200 frames.
		_cameraVelocity -= velocityDrag;
			
		if (_cameraVelocity < 0)
			_cameraVelocity = 0;

		if (Input.touchCount == 1)
		{
			Touch myTouch = Input.GetTouch(0);
			Vector2 deltaPosition = new Vector2(0,0);

			if (Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				deltaPosition = -1f*Input.GetTouch(0).deltaPosition;
				
				translateX = deltaPosition.x;
				translateY = deltaPosition.y;
				
				_cameraVelocity = baseVelocity*0.1f;
				
			}

			// This pan adds to the one applied above in the same frame, and drag is subtracted
			// again.
			transform.Translate( (translateX * _cameraVelocity) * Time.deltaTime, 0, 0 );
			transform.Translate( 0, (translateY * _cameraVelocity) * Time.deltaTime, 0 );
			
			_cameraVelocity -= velocityDrag;
			
			if (_cameraVelocity < 0)
				_cameraVelocity = 0;
		}

		// Pinch-to-zoom.
		if( Input.touchCount == 2 )
		{
			Touch touchZero = Input.GetTouch(0);
			Touch touchOne = Input.GetTouch(1);
				
			
			// Find the position in the previous frame of each touch.
			Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
			Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
			
			// Determine how much they moved between touches.
			float prevTouchDeltaMag = ( touchZeroPrevPos - touchOnePrevPos ).magnitude;
			float touchDeltaMag = ( touchZero.position - touchOne.position ).magnitude;
			
			// The difference between touches.
			float deltaMagDiff = prevTouchDeltaMag - touchDeltaMag;
			
			// Ortho cam should zoom if it's orthographic.
			if (GetComponent<Camera>().orthographic)
			{
				// Fingers moving together make deltaMagDiff positive and enlarge the size, zooming
				// out; only a 0.1 floor applies here, while the 2.5 to 200 clamp acts on
				// Camera.main.
				GetComponent<Camera>().orthographicSize += deltaMagDiff * orthoZoomSpeed;
				GetComponent<Camera>().orthographicSize = Mathf.Max(GetComponent<Camera>().orthographicSize, 0.1f);
			}
			else
			{
				GetComponent<Camera>().fieldOfView += deltaMagDiff * perspectiveZoomSpeed;
				GetComponent<Camera>().fieldOfView = Mathf.Clamp(GetComponent<Camera>().fieldOfView, 0.1f, 179.9f);
			}
			
		}
	}
}

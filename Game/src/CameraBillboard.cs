using UnityEngine;
// Associate this script with 3D objects that need to be faced (sprites) towards the camera
// generally, this is UI Objects that need to be displayed in 3D world space relative to other 3D world objects.
public class CameraBillboard : MonoBehaviour {

	public Vector3 objectInitialOrientation = Vector3.back;
	private int _totalContainers;
	private GameObject[] myContainer;
	
	public Camera facingCamera;
	public float billboardCutoffDistance;
	
	public float _maxElapseTime;
	private float _elapsedTime;
	
	/// <summary>
	/// Wraps each child in a new "rot_" object placed at its renderer bounds centre, or at its
	/// position without a Renderer, so rotation turns about the visual centre.
	/// </summary>
	private void Start()
	{
		billboardCutoffDistance = 500;
		
		_maxElapseTime = 0.1f;
		_elapsedTime = 0f;
		
		if (facingCamera == null)
			facingCamera = Camera.main;
		
		
		// Containerize my children
		int curTotalContainers = 0;
		int childCount = this.transform.childCount;
		
		// container in the form of gameobject, and necessary variables to store
		myContainer = new GameObject[this.transform.childCount];
		Transform[] tmpArrayStoringOriginallyMyChild = new Transform[childCount];
		
		// stop once the number of containers reaches the child count
		for(int i = 0;i<childCount;i++)
		{
			if (curTotalContainers >= childCount)
			{
				Debug.Log("exceeded child count, break");
				break;
			}
			
			Transform targetContainerChild = this.transform.GetChild(i);
			// save the child in the array
			tmpArrayStoringOriginallyMyChild[i] = targetContainerChild;
			
			// create a container
			myContainer[curTotalContainers] = new GameObject();
			myContainer[curTotalContainers].name = "rot_"+targetContainerChild.gameObject.name;
			
			// dependency on renderer
			if (targetContainerChild.GetComponent<Renderer>())
				myContainer[curTotalContainers].transform.position = targetContainerChild.GetComponent<Renderer>().bounds.center;
			else
				myContainer[curTotalContainers].transform.position = targetContainerChild.transform.position;
			
			// New containers join this transform after the original children, so GetChild(i) for i
			// below childCount still returns an original.
			myContainer[curTotalContainers].transform.parent = targetContainerChild.parent;
			curTotalContainers++;
		}
		
		// Reparenting happens in a second pass. Moving children inside the first loop would shift
		// the indices GetChild relies on.
		for(int i = 0;i<childCount;i++)
		{
			tmpArrayStoringOriginallyMyChild[i].parent = myContainer[i].transform;
		}
		
		// Cache total amount of containers (to remove excess)
		_totalContainers = curTotalContainers;
	}
	
	
	
	/// <summary>
	/// Orientation refreshes every _maxElapseTime (0.1 s), not every frame.
	/// </summary>
	private void Update()
	{
		if (_elapsedTime < _maxElapseTime)
		{
			_elapsedTime += Time.deltaTime;
		}
		else 
		{
			_elapsedTime = 0f;
			for(int i = 0;i<_totalContainers;i++)
			{
				// Each container copies the camera's rotation applied to objectInitialOrientation.
				// All billboards share one facing rather than pointing at the camera's position.
				myContainer[i].transform.LookAt(myContainer[i].transform.position + facingCamera.transform.rotation * objectInitialOrientation, facingCamera.transform.rotation * Vector3.up);
			}
		}
	}
}

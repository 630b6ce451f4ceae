/*
 * Replaces the halo meshes under this object with clones of the scene object named HaloObject and
 * culls them by camera distance. Start hides each child's first mesh and parents a clone beside
 * it. On every tenth frame, Update deactivates any child whose first mesh is more than 800 units
 * from the main camera.
 */
using UnityEngine;

public class LightHalos : MonoBehaviour {
	
	float gCullDistance = 800;
	
	int frameCount = 0;
	
	bool updateDistanceCulling = false;
	
	// Use this for initialization
	void Start () {
	
		int numChild = this.transform.childCount;
		
		frameCount = 0;
		updateDistanceCulling = true;
		
		GameObject tblueprint = GameObject.Find("HaloObject");
		
		for(int i = 0; i < numChild;i++)
		{
			Transform findplane = this.transform.GetChild(i);
			Transform mesh = findplane.GetChild(0);
			
			GameObject halomesh = mesh.gameObject;
			
			if(halomesh)
			{
				MeshRenderer meshren = halomesh.GetComponent<MeshRenderer>();
				meshren.enabled = false;
			}
			
			if(tblueprint)
			{
				GameObject tobj = Instantiate(tblueprint) as GameObject;
				tobj.transform.position = halomesh.transform.position;
				// The clone is appended after the original mesh, so GetChild(0) in Update still
				// finds the original.
				tobj.transform.parent = findplane;
			}
		}
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		int numChild = this.transform.childCount;
		int i;
		
		if(frameCount++%10 == 0)
		{
			updateDistanceCulling = true;
		}
		
		Camera maincam = Camera.main;
		
		if(updateDistanceCulling == false)
			return;
		
		if(maincam == null) return;
		
		
		for(i = 0; i < numChild;i++)
		{
			Transform findplane = this.transform.GetChild(i);
			Transform mesh = findplane.GetChild(0);
			
			GameObject halomesh = mesh.gameObject;
			
			if(halomesh)
			{
				float dist = Vector3.Distance(halomesh.transform.position,maincam.transform.position);
				
				if(dist > gCullDistance)
				{
					findplane.gameObject.SetActive(false);
				}
				else
				{
					findplane.gameObject.SetActive(true);
				}
			}
		}
		
			updateDistanceCulling = false;
	}
}

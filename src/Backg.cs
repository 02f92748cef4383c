/*
 * Slides this background sideways as the camera tagged Mcam moves, recomputing only when the
 * camera's position changes.
 */
using UnityEngine;

public class Backg : MonoBehaviour {
	
	float x;	
	float z=1;
	Camera cam;
	float nz;
	
	/* change background position with Camera position */ 
	/*------------- Change when camera position changed--------*/
	
	//Camera information
void Start () {
	cam = GameObject.FindGameObjectWithTag("Mcam").camera;
	x=cam.transform.position.x;
	nz = cam.orthographicSize;
}

	Vector3 oldCamPos;
void Update () {
	if(oldCamPos != cam.transform.position)
	{
		oldCamPos = cam.transform.position;
		nz = cam.orthographicSize;
		if(nz-GameMain.camzMin==0)
		{
			z=1;
		}else
		{
			// z falls from 1 at camzMin to 0 at camzMax, for example 0.5 at size 7.5 between 5 and
			// 10.
			z = 1-((nz-GameMain.camzMin)/(GameMain.camzMax-GameMain.camzMin));
		}
		transform.position=new Vector3((x+cam.transform.position.x)/1.5f
		+z*3,transform.position.y,transform.position.z);
	}
}
}

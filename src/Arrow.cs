/*
 * Keeps separately spawned head and tail objects attached to this arrow. Start creates them at the
 * headPos and tailPos markers. Update copies the arrow's rotation and the marker positions onto
 * them. EnabledF and EnabledT hide or show the arrow body together with the named child renderers
 * of both parts.
 */
using UnityEngine;

public class Arrow : MonoBehaviour {
	
	public Transform headPos;
	public Transform tailPos;
	public GameObject headObj;
	public GameObject tailObj;
	
	private GameObject objHead;
	private GameObject objTail;
	private Quaternion oldRote;
	private Vector3 oldSc;
	
void Start () {
	objHead = Instantiate(headObj, new Vector3(headPos.position.x, headPos.position.y, headPos.position.z),Quaternion.identity) as GameObject;
	objTail = Instantiate(tailObj, new Vector3(tailPos.position.x, tailPos.position.y, tailPos.position.z),Quaternion.identity) as GameObject;
}

void Update () {
	// The first frame compares against default values, so it normally syncs; after that, work is
	// skipped while rotation and scale are unchanged.
	if(oldRote != transform.gameObject.transform.rotation || oldSc != transform.gameObject.transform.localScale)
	{
		oldRote = transform.gameObject.transform.rotation;
		oldSc = transform.gameObject.transform.localScale;
		objHead.transform.rotation = transform.gameObject.transform.rotation;
		objTail.transform.rotation = transform.gameObject.transform.rotation;
		objHead.transform.position = headPos.position;
		objTail.transform.position = tailPos.position;
	}
}

//Arrow invisible
void EnabledF () {
	gameObject.renderer.enabled = false;
	if(objHead != null)
	{
		objHead.transform.FindChild("arrowc").renderer.enabled = false;
		objTail.transform.FindChild("tailc").renderer.enabled = false;
	}
}
//Arrow visible
void EnabledT () {
	gameObject.renderer.enabled = true;
	if(objHead != null)
	{
		objHead.transform.FindChild("arrowc").renderer.enabled = true;
		objTail.transform.FindChild("tailc").renderer.enabled = true;
	}
}
}

/*
 * Any collision spawns the particle effect and flags the bomb, and hitting a Player-tagged object
 * also sends Fired to the User object. The next Update destroys the bomb and sends IsStartEnd.
 * OnDestroy then notifies the GameManager with Crash if one exists.
 */
using UnityEngine;

public class eBomb1 :MonoBehaviour {
	
	public GameObject particlePrefab;
	bool explo;
	void OnCollisionEnter(Collision hit)
	{
		if(hit.gameObject.tag =="Player")
		{
			GameObject.FindGameObjectWithTag("User").SendMessage("Fired");
			explo =true;
			Instantiate (particlePrefab,transform.position, Quaternion.identity);
			
		}
		else
		{
			explo =true;
			Instantiate (particlePrefab,transform.position, Quaternion.identity);
		}
	}
	void OnDestroy()
	{
		if(GameObject.FindGameObjectWithTag("GameManager")!=null)
		GameObject.FindGameObjectWithTag("GameManager").SendMessage("Crash");
	}
	// Update is called once per frame
	void Update () {
		if(explo)
		{
			Destroy(gameObject);
			GameObject.FindGameObjectWithTag("User").SendMessage("IsStartEnd");
		}
	}
}

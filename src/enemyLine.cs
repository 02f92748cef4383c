/*
 * Leaves a dotted trail. Whenever the object has moved at least 0.1 from the last marker and has
 * not yet collided, it spawns a lineObj marker while |z| is under 0.4. It passes itself to the
 * marker through Setf and turns to face away from the previous marker. The first collision ends
 * the trail for good.
 */
using UnityEngine;

public class enemyLine : MonoBehaviour {
	
	
	public GameObject lineObj;
	
	float dis;
	
	Vector3 ballLinePos;
	GameObject lobj;
	bool lineTrue =true;
	
	Quaternion targetRotation;
	// Use this for initialization
	void Start () {
		dis = GameMain.dotdis;
	}
	
	void OnCollisionEnter(Collision hit)
	{
		lineTrue = false;
	}
	
	void FixedUpdate () {
		
		// LookRotation needs a non-zero direction, so the previous target is kept while the object
		// is still.
		if ((transform.position - ballLinePos) != Vector3.zero)
		{
			targetRotation = Quaternion.LookRotation (transform.position - ballLinePos, Vector3.forward);
		}
		if (dis >= 0.1f &&lineTrue)
		{
			
			ballLinePos = transform.position;
			if(gameObject.transform.position.z<0.4)
			{if(gameObject.transform.position.z>-0.4)
			{
				lobj =  (GameObject)Instantiate (lineObj ,ballLinePos  , gameObject.transform.rotation );
				lobj.SendMessage("Setf" ,gameObject);
			}
			}
			
			
			
			transform.rotation  = targetRotation;
		}
		dis = Vector3.Distance(transform.position, ballLinePos);
		
	}
}

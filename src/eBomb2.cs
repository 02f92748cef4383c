/*
 * Enemy bomb that, after a random delay, bucks: it shrinks, turns 80 degrees about Y when near
 * either z edge, and gets pushed forward. For about a second afterwards it keeps nudging itself.
 * Collisions work as in the simpler bomb. The eb2exp and buck flags are static and shared by all
 * instances, so each new bomb's Start resets them for every bomb.
 */
using UnityEngine;

public class eBomb2 :MonoBehaviour {

	public GameObject particlePrefab;
	bool explo;
	
	public static bool eb2 =true;
	public static bool eb2exp;
	float btime;
	float time;
	public static bool buck;
	bool bend;
	float posTime =1;
	void OnCollisionEnter(Collision hit)
	{
		eb2exp =true;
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
	
	// Use this for initialization
	void Start () {
	buck =false;
		eb2exp =false;

		// The int overload excludes the maximum, so btime is 1, 2 or 3 and the delay is 0.5, 1 or
		// 1.5 seconds.
		btime = Random.Range(1,4);
		time =  btime*0.5f;
	}
	
	void FixedUpdate () {
		
		// Exact float equality: the bomb is removed only when its z is exactly 0.5 in magnitude
		// after some collision and before any buck.
		if(Mathf.Abs(gameObject.transform.position.z) ==0.5f&&eb2exp&&!buck)
		{
			Destroy(gameObject);
		}
		if(time>0)
		{
			time -= Time.deltaTime;
		}
		else if(time<=0)
		{
			buck =true;
		}
		// bend makes the buck happen once; later frames take the nudging branch instead.
		if(buck&&!bend)
		{
			transform.localScale = new Vector3(0.5f,0.5f,0.5f);
			
			if(gameObject.transform.position.z>=0.4)
			{
				gameObject.transform.Rotate(0,80,0);
				gameObject.transform.position = new Vector3(transform.position.x,transform.position.y,0.25f);
			}
			else if(gameObject.transform.position.z<=-0.4)
			{
				gameObject.transform.Rotate(0,-80,0);
				gameObject.transform.position = new Vector3(transform.position.x,transform.position.y,-0.25f);
			}
			gameObject.rigidbody.AddForce(gameObject.transform.forward*100);
			
			Instantiate (particlePrefab,transform.position, Quaternion.identity);
			bend=true;
		}
		else if(bend)
		{
			// posTime starts at 1, so the extra small push lasts about one second and only while z
			// is at or below -0.24.
			posTime-=Time.deltaTime;
			if(gameObject.transform.position.z<=-0.24&&posTime>=0)		gameObject.rigidbody.AddForce(gameObject.transform.forward*5);
		}
		
		
		if(explo)
		{
			Destroy(gameObject);
			GameObject.FindGameObjectWithTag("User").SendMessage("IsStartEnd");
		}
	}
}

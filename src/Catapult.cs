/*
 * Runs a catapult launcher driven by the static Joystick values. Start turns the launcher once
 * toward zAxis2 and spawns a dummy ball. After TouchDown sets firedown, each Update swings the arm
 * toward zAxis1 and holds the dummy at dumypos. Past a threshold it swaps the dummy for a real
 * ball through Atack, once per swing. Further on, firedel sends the arm back toward zAxis2, and
 * arriving there clears all three flags and spawns a fresh dummy.
 */
using UnityEngine;
//투석구
public class Catapult : MonoBehaviour { 
	
	Quaternion zAxis1 = Quaternion.Euler(0 , 0, -140);
	Quaternion zAxis2 = Quaternion.Euler(0 , 0, 30);
	
	public GameObject luncher; //발사대
	
	public GameObject ball; //공
	public Transform ballPos;
	
	public GameObject dumyball;
	public Transform dumypos;
	
	GameObject nowBall;
	GameObject nowdumy;
	
	bool firedown;
	bool firedel;
	bool fireone;
	
	float smooth;
	float ballrote;
	float ballpower;
	
	Vector3 ballangle;
	
	
	// Use this for initialization
	void Start () { 
	luncher.transform.rotation = Quaternion.Slerp(luncher.transform.rotation , zAxis2 , Time.deltaTime*1.5f);
	nowdumy = (GameObject)Instantiate(dumyball ,dumypos.position, Quaternion.identity);
	}
	
	// Update is called once per frame
	void Update ()
	{
		ballrote = Joystick.rote.x- 270;
		ballpower =  Joystick.power;
		// Swing speed grows with both pull angle and power; e.g. rote.x 310 and power 3 give 40/40
		// + 3/1.5 = 3.
		smooth = ballrote/40+Joystick.power/1.5f;
		ballangle = Joystick.rote;
		
		if(firedown)
		{
			if(firedel)
			{
				luncher.transform.rotation = Quaternion.Slerp(luncher.transform.rotation , zAxis2 , Time.deltaTime*smooth*0.8f);
				// These thresholds test the quaternion's z component, not an Euler angle.
				if(luncher.transform.rotation.z >=0.25)
				{
					firedel =false;
					firedown=false;
					fireone =false;
					nowdumy = (GameObject)Instantiate(dumyball ,dumypos.position, Quaternion.identity);
				}
				
			}
			else
			{
				luncher.transform.rotation = Quaternion.Slerp(luncher.transform.rotation , zAxis1 , Time.deltaTime*smooth);
				if(!fireone)
				{
					
					nowdumy.transform.position =dumypos.transform.position ;
					
				}
			}
			
			if(luncher.transform.rotation.z <=-0.64f)
			{
				// fireone keeps the ball from being fired again on later frames while the arm
				// stays past the threshold.
				if(!fireone)
				{
					Destroy(nowdumy);
					Atack();
					fireone= true;
				}
				if(luncher.transform.rotation.z<=-0.9f)
				{
					firedel =true;
				}
			}
		}
	}
	void TouchDown()
	{
		firedown =true;	
		
	}
	void Atack()
	{
		nowBall = (GameObject)Instantiate(ball ,ballPos.position , Quaternion.identity);
		nowBall.transform.eulerAngles =ballangle;
		nowBall.transform.Rotate(0,90,0);
		// The ball's forward comes from the joystick rotation plus the 90-degree Y turn, scaled by
		// power times 100.
		nowBall.rigidbody.AddForce(nowBall.transform.forward*ballpower*100);
		
	}
}

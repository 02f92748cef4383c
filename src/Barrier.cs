/*
 * Runs a shield that absorbs objects tagged eball. Start sets its hit count (3 to 5) and scale
 * from the saved purchase and stage progress. OnTriggerEnter spawns smoke, destroys the ball and
 * notifies the User and GameManager objects. BarrierC then fades the shield by remaining hits, and
 * BarrierB turns indicators e5 down to e1 red. The static barrier, Bredy and barY expose shield
 * state; once count reaches 0 the shield hides and stops reacting.
 */
using UnityEngine;

public class Barrier : MonoBehaviour {
	public static bool barrier = true;
	public static bool Bredy = true;
	public static float barY;
	/// <summary>
	/// count is the hits remaining and mcount the starting maximum; adds enlarges the scale.
	/// </summary>
	int count;
	int mcount=3;
	float adds;
	public GameObject smoke;
	
	float c5;
	float c4;
	float c3;
	float c2;
	float c1;
	public GameObject e1;
	public GameObject e2;
	public GameObject e3;
	public GameObject e4;
	public GameObject e5;
	public Texture blue;
	public Texture red;
	
	/*-----------------------------------------*/
	/* increase barrier scale at stage 5, 15 */
	/* and barrier count at stage 10, 20 */
	/*-----------------------------------------*/
	void Start () {
		barrier = true;
		Bredy = true;
		barY = transform.position.y;
		// With the barrier purchase saved, the shield gets 5 hits and scale 6 whatever the stage.
		if(PlayerPrefs.GetString("barbuy") == "ok")
		{
			mcount =5;
			gameObject.transform.localScale = new Vector3(6,6,3);
		}else
		{
			if(GameOption.addOnType ==0)
			{
				// Example: stage 12 gives adds 1 and mcount 4, so scale (5,5,3) and four hits. An
				// addOnType other than 0 or 1 keeps 3 hits and the current scale.
				if(PlayerPrefs.GetInt("stage")>=5)
				{
					adds++;
				}
				if(PlayerPrefs.GetInt("stage")>=10)
				{
					mcount++;
				}
				if(PlayerPrefs.GetInt("stage")>=15)
				{
					adds++;
				}
				if(PlayerPrefs.GetInt("stage")>=20)
				{
					mcount++;
				}
				gameObject.transform.localScale = new Vector3(4+adds,4+adds,3);
			}else	if(GameOption.addOnType ==1)
			{
				if(PlayerPrefs.GetInt("ad1_stage")>=5)
				{
					adds++;
				}
				if(PlayerPrefs.GetInt("ad1_stage") >=10)
				{
					mcount++;
				}
				if(PlayerPrefs.GetInt("ad1_stage")>=15)
				{
					adds++;
				}
				if(PlayerPrefs.GetInt("ad1_stage") >=20)
				{
					mcount++;
				}
				gameObject.transform.localScale = new Vector3(4+adds,4+adds,3);
			}
		}
		count = mcount;
		
		/*-----------------------------------------*/
		/* set alpha per barrier count and hide */
		/* unused count indicators */
		/*-----------------------------------------*/
		if(mcount ==5)
		{
			// Alpha per remaining hit: a smaller maximum stays fully opaque for longer, and
			// indicators above mcount are hidden.
			c5=1;
			c4=0.8f;
			c3=0.6f;
			c2=0.4f;
			c1=0.2f;
		}else if(mcount ==4)
		{
			c5=1;
			c4=1;
			c3=0.8f;
			c2=0.5f;
			c1=0.2f;
			e5.renderer.enabled = false;
		}else if(mcount ==3)
		{
			c5=1;
			c4=1;
			c3=1;
			c2=0.6f;
			c1=0.3f;
			e5.renderer.enabled = false;
			e4.renderer.enabled = false;
		}
		
	}
	
	/*-----------------------------------------*/
	/*change barrier condition*/
	/* Max 5, when the count is 0, barrier is dead */
	/*-----------------------------------------*/
	void BarrierC()
	{
		
		// A count of 0 or above 5 leaves the color unchanged.
		if(count ==5)
		{
			gameObject.renderer.material.color = new Color(1,1,1,c5);
		}else if(count ==4)
		{
			gameObject.renderer.material.color = new Color(1,1,1,c4);
		}else if(count ==3)
		{
			gameObject.renderer.material.color = new Color(1,1,1,c3);
		}else if(count ==2)
		{
			gameObject.renderer.material.color = new Color(1,1,1,c2);
		}else if(count==1)
		{
			gameObject.renderer.material.color = new Color(1,1,1,c1);
		}
	}
	/*-----------------------------------------*/
	/*change barrier texture. count decrease */
	/* It depend on method OnTriggerEnter */
	/*-----------------------------------------*/
	void BarrierB()
	{
		// The thresholds are cumulative, so count 2 reddens e5, e4 and e3.
		if(count <=4)
		{
			e5.renderer.material.mainTexture = red; 
		}
		if(count <=3)
		{
			e4.renderer.material.mainTexture = red; 
		}
		if(count <=2)
		{
			e3.renderer.material.mainTexture = red; 
		}
		if(count <=1)
		{
			e2.renderer.material.mainTexture = red; 
		}
		if(count ==0)
		{
			e1.renderer.material.mainTexture = red; 
		}
	}
	
	/// <summary>
	/// Rerunning Start resets the statics, count and scale; then the shield and all five indicators
	/// are shown again in blue.
	/// </summary>
	void BuyBarrier()
	{
		Start();
		BarrierC();
		gameObject.renderer.enabled = true;
		foreach(GameObject e in new GameObject[]{e1,e2,e3,e4,e5})
		{
			e.renderer.enabled = true;
			e.renderer.material.mainTexture = blue;
		}
	}
	
	/*-----------------------------------------*/
	/* check eball crash this or not, if, barrier count, tex change */
	/*-----------------------------------------*/
	void OnTriggerEnter(Collider other) {
		if(other.tag == "eball" && barrier)
		{
			GameObject.FindGameObjectWithTag("User").SendMessage("IsStartEnd");
			Instantiate(smoke,other.transform.position, Quaternion.identity);
			Destroy(other.gameObject);
			GameObject.FindGameObjectWithTag("GameManager").SendMessage("Crash");
			// Without the purchase, a hit lowers count only while Bredy is true, and Bredy is
			// cleared straight after; with the purchase, count is not lowered here.
			if(PlayerPrefs.GetString("barbuy") != "ok")
			{
				if(Bredy)
				{
					count --;
					Bredy =false;
				}
				BarrierC();
				BarrierB();
			}
			BarrierC();
			BarrierB();
		}
		// This runs for every trigger, not only eball ones.
		if(count ==0)
		{
			barrier = false;
			gameObject.renderer.enabled = false;
		}
	}
}

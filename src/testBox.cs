/*
 * Destructible block or character with hit points. Awake registers it with the User object as an
 * enemy or an obstacle. It ignores hits for its first second. Each later hit subtracts ten times
 * the impact magnitude. At zero it is destroyed and the User is notified.
 */
using UnityEngine;
public class testBox : MonoBehaviour {
	float maxHp;
	bool redy;
	public bool isCharacter;
	
	public GameObject obj;
	public Texture hp30txt;
	public Texture hp70txt;
	
	float hp70;
	float hp30;
	
	public float hp =150;
	
	
	float redyTime =1;
	void Awake()
	{
		if(isCharacter)GameObject.FindGameObjectWithTag("User").SendMessage("EnemyCount");
		else GameObject.FindGameObjectWithTag("User").SendMessage("ObstacleNum");
	}
	// Use this for initialization
	void Start () {
	
		maxHp = hp;
		// With hp 150, hp70 is 45 and hp30 is 105. Because hp70 is tested first, hp 100 shows
		// hp30txt and hp 40 shows hp70txt.
		hp70 = maxHp-maxHp*0.7f;
		hp30 = maxHp-maxHp*0.3f;
	}
	
	// Update is called once per frame
	void Update () {
		if(!redy)
		{
			redyTime-=Time.deltaTime;	
			
		}
		if(redyTime<=0 && !redy)
		{
			redy = true;	
		}
	}
	
	void OnCollisionEnter(Collision collision)
	{
		if(redy)
		{
			
		// A single strong impact can drive hp well below zero; any value at or under zero counts
		// as destroyed.
		hp -= collision.impactForceSum.magnitude*10;
		if(hp <=0)
		{
			Destroy(gameObject);
			if(isCharacter) GameObject.FindGameObjectWithTag("User").SendMessage("EnemyDestroy", 0);
			else GameObject.FindGameObjectWithTag("User").SendMessage("ObstacleDis", 0);
		}
		else if(hp<=hp70 && hp70txt!=null)
		{
			obj.renderer.material.mainTexture =hp70txt;
		}
		else if(hp<=hp30 && hp30txt!=null)
		{
			obj.renderer.material.mainTexture =hp30txt;
		}
		}
	}
}

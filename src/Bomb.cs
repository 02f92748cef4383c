/*
 * Handles a thrown bomb's collisions. A wall removes the bomb silently, and an eball removes it
 * with a particle burst. Other bodies receive one Damage message if they carry CheckHp, and they
 * start a countdown after which Update removes the bomb. Every removal sets Joystick.isBombExp,
 * and any collision clears Joystick.isAction.
 */
using UnityEngine;

public class Bomb : MonoBehaviour {
	
	public float damage = 50.0f;
	float limitTime;
	public GameObject particlePrefab;
	bool explo;
	
	/// <summary>
	/// damed limits a bomb to one Damage message even across repeated collisions.
	/// </summary>
	bool damed;
	void OnCollisionEnter(Collision hit) {
		
		Joystick.isAction = false;
		
		/*-----------------------------------------*/
		/*collision detection: wall, eball, other objects*/
		/*-----------------------------------------*/
		if(hit.gameObject.tag =="wall")
		{
			Destroy(gameObject);
			Joystick.isBombExp = true;
		}else if(hit.gameObject.tag == "eball")
		{
			Destroy(gameObject);
			Instantiate(particlePrefab, transform.position, Quaternion.identity);
			Joystick.isBombExp = true;
		}else 
		{
			if(!damed && hit.transform.GetComponent<CheckHp>() != null)
			{
				hit.gameObject.SendMessage("Damage", damage);
				damed = true;
			}
			explo = true;
			Instantiate(particlePrefab, transform.position, Quaternion.identity);
		}
	}
	void Start () {
		limitTime = GameMain.limitTime1;
	}
/*------------limit time----*/
void Update () {
	if(explo)
	{
		limitTime -= Time.deltaTime;
		if(limitTime <= 0){
			
			Destroy(gameObject);
			Instantiate(particlePrefab, transform.position, Quaternion.identity);
			Joystick.isBombExp = true;
		}
	}
}
}

/*
 * Runs a steerable spinning bomb. A companion object is spawned from booVector in Start and moved
 * onto the bomb every physics step. Before a tap the bomb spins ever faster. A tap cuts its speed
 * to a third and tells the companion click. From then on the bomb is pushed along the companion's
 * forward direction until it hits something. Both objects are destroyed together.
 */
using UnityEngine;

public class Bomb5 : MonoBehaviour {
	public LayerMask layer;
	private float limitTime; //시간제한
	public GameObject particlePrefab;
	private bool explo;
	private float roteTime; //회전속도
	private bool click; //터치했는지체크
	public GameObject booVector;
	private GameObject boovector;
	private Quaternion targetRotation;//회전값
	private bool damed;
	public float damage = 60;//데미지 변수

	bool	c = true;
	float	ct = 1;
	

	void OnCollisionEnter(Collision hit){
		// Setting click here stops the idle spin and ignores later taps. Gravity is turned on so
		// the bomb drops after the hit.
		click = true;
		Joystick.isAction = false;
		rigidbody.useGravity = true;

		if(hit.gameObject.tag == "wall")
		{
			Destroy(this.gameObject);
			Destroy(boovector);
			Joystick.isBombExp = true;
		}
		else if(hit.gameObject.tag == "eball")
		{
			Instantiate(particlePrefab,this.transform.position,Quaternion.identity);
			Destroy(this.gameObject);
			Destroy(boovector);
			Joystick.isBombExp = true;
		}
		else
		{
			if(!damed && hit.transform.GetComponent<CheckHp>() != null){
				hit.gameObject.SendMessage("Damage",damage);//데미지 메시지를 보냄
				damed = true;
			}
			explo = true;
			Instantiate(particlePrefab,this.transform.position,Quaternion.identity);
		}
	}

	// Use this for initialization
	void Start () {
		limitTime = GameMain.limitTime5;

		boovector = Instantiate(booVector,transform.position,Quaternion.identity) as GameObject;
	}

	void FixedUpdate () {

		if(c){
			if(Application.loadedLevel <= 9){
				ct -= Time.deltaTime;
				
				if(ct < 0){
					VelneDex.cho = true;
					c = false;
				}
			}
		}

		boovector.transform.position = transform.position;//폭탄과 벡터의 위치가 겹침
		
		if(!click)
		{
			// roteTime starts at 0 and keeps falling, so the turn per step grows. With a 0.02 s
			// step it reaches -10 degrees per step after one second.
			roteTime -= Time.deltaTime * 10;
			transform.Rotate(0,0,roteTime);//회전
		}
		
		if(Input.GetMouseButton(0) && !click)//터치되었는지 체크
		{
			
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			if(Physics.Raycast(ray, Mathf.Infinity, layer)){
				
			}
			else if(!Joystick.isRay){
				rigidbody.velocity = rigidbody.velocity / 3;//터치되었을 때 속력 줄이기
				boovector.SendMessage("click");//백터에 터치 되었다고 알림
				click = true;
			}
		}
		
		if(click && !explo)//터치 후
		{
			// The force scales with Joystick.power's share of GameMain.maxRange. Power 5 of range
			// 10, with atp5 at 100 and a 0.02 s step, gives 0.5 × 100 × 0.02 × 2 = 2 per step.
			rigidbody.AddForce(boovector.transform.forward * (Joystick.power/GameMain.maxRange) * GameMain.atp5 * Time.deltaTime * 2);//터치한 방향으로 날라감
			roteTime -= Time.deltaTime * 20;
			transform.Rotate(0,0,roteTime);//회전
		}
		
		//폭발
		if(explo) {
			limitTime -= Time.deltaTime;
			
			if (limitTime <= 0)
			{
				Destroy(this.gameObject);
				Destroy(boovector);
				Instantiate(particlePrefab, this.transform.position, Quaternion.identity);
				Joystick.isBombExp = true;
			}
		}
	}
}

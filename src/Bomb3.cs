/*
 * Runs a thrust bomb. The game plays at 0.8 speed from spawn until the player taps. The tap
 * restores normal speed, tells the burner object Gasock and starts a rising push. On collision a
 * wall removes the bomb silently and an eball removes it with a particle. Anything else gets one
 * damage message if it has CheckHp, then a countdown from GameMain.limitTime3 ends in a particle
 * and Joystick.isBombExp.
 */
using UnityEngine;

public class Bomb3 : MonoBehaviour {
	public LayerMask layer;
	private float limitTime; //시간제한
	public GameObject particlePrefab;
	public GameObject particlePrefab2;
	public float damage = 60;//데미지 변수
	private bool explo;
	private bool touch;
	private float gasock = 0; //초기 발사력
	private bool damed;
	public GameObject burner;
	private Vector3 v;

	bool	c = true;
	float	ct = 0.5f;
	
	
	void OnCollisionEnter(Collision hit){
		
		// Collision also restores normal speed, so the slow motion ends even if no tap came.
		Time.timeScale = 1;
		
		Joystick.isAction = false;
		
		Destroy(burner);//폭탄 체크기 destroy
		if(hit.gameObject.tag == "wall")
		{
			Destroy(this.gameObject);
			Joystick.isBombExp = true;
		}
		else if(hit.gameObject.tag == "eball")
		{
			Destroy(this.gameObject);
			Instantiate(particlePrefab,this.transform.position,Quaternion.identity);
			Joystick.isBombExp = true;
		}
		else
		{
			if(!damed && hit.transform.GetComponent<CheckHp>() != null){
				hit.gameObject.SendMessage("Damage",damage);//데미지 메시지 전송
				damed = true;
			}
			explo = true;
			Instantiate(particlePrefab,this.transform.position,Quaternion.identity);
		}
	}

	// Use this for initialization
	void Start () {
		limitTime = GameMain.limitTime3; 

		Time.timeScale = 0.8f;//시간 조절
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
		if(Input.GetMouseButton(0) && !touch && !explo)//터치 했을 경우 효과
		{
			
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			// A tap whose ray hits anything in layer does nothing.
			if(Physics.Raycast(ray, Mathf.Infinity, layer)){
				
			}
			else if(!Joystick.isRay){
				Time.timeScale = 1;//원래 속도
				burner.SendMessage("Gasock");//체크기 켜기
				Instantiate(particlePrefab2,this.transform.position,Quaternion.identity);
				gasock = 1;
				touch = true;//터치됨
			}
		}

		// gasock is set to 1 by the tap and grows by elapsed time, and the push runs only while it
		// is at most 1.3. The force therefore rises from 75 to about 97.5 over roughly 0.3 s and
		// then stops.
		if(gasock != 0 && !explo){
			if(gasock <= 1.3f){
				gameObject.rigidbody.AddForce(transform.forward * 75 * gasock);//초기 힘
			}

			gasock += Time.deltaTime;
		}
		
		//폭발
		if(explo) {
			limitTime -= Time.deltaTime;
			
			if (limitTime <= 0)
			{
				Destroy(this.gameObject);
				Instantiate(particlePrefab, this.transform.position, Quaternion.identity);
				Joystick.isBombExp = true;
			}
		}
	}
}

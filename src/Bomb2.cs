using UnityEngine;

/// <summary>
/// Bomb that, when the screen is tapped mid-flight, relaunches with a sideways turn whose direction
/// depends on its depth, then damages and explodes on impact.
/// </summary>
public class Bomb2 : MonoBehaviour {
	public LayerMask layer;//무시
	private float limitTime;//시간제한 변수
	public GameObject particlePrefab;
	private bool explo;
	private bool touch;
	private bool b2exp;
	public float damage = 20;//데미지 변수
	private float posTime = 1;//포스에 적용되는 시간
	private bool isHigh;
	private bool damed;
	bool	c = true;
	float	ct = 0.5f;

	void OnCollisionEnter(Collision hit){
		b2exp = true;
		Joystick.isAction = false;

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
			// The damed flag limits direct damage to one target per bomb, even if several
			// collisions arrive before it is destroyed.
			if(!damed && hit.transform.GetComponent<CheckHp>() != null){
				hit.gameObject.SendMessage("Damage",damage);//오브젝트에 데미지 준다는 메시지 보냄
				damed = true;
			}
			explo = true;
			Instantiate(particlePrefab,this.transform.position,Quaternion.identity);
		}
	}

	// Use this for initialization
	void Start () {
		b2exp = false;
		limitTime = GameMain.limitTime2;

		//이 스크립트가 적용되는 오브젝트가 벽 뒤에 있을 경우 오브젝트의 크기 감소
		if(transform.position.z > 0.1f)
			transform.localScale = new Vector3(0.5f,0.5f,0.5f);
	}
	
	// Update is called once per frame
	void Update () {

		if(c){
			if(Application.loadedLevel <= 9){
				ct -= Time.deltaTime;

				if(ct < 0){
					VelneDex.cho = true;
					c = false;
				}
			}
		}

		//땅에 닿았는지 체크
		if(Mathf.Abs(Mathf.Abs(gameObject.transform.position.z) - 0.5f) < 0.01f && b2exp && !touch)
		{
			Destroy(this.gameObject);
		}
		
		//초기 발사각
		if (Input.GetMouseButton(0) && !touch && !explo)
		{	
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			// A tap that hits an object on the ignored layer mask (such as UI) is swallowed, so it
			// never triggers the launch.
			if(Physics.Raycast(ray, Mathf.Infinity, layer)){ //레이어 무시 설정
				
			}

			else if(!Joystick.isRay){ //조이스틱에 돌아가 있는지 체크
				transform.localScale = new Vector3(0.5f,0.5f,0.5f);
				// Bombs at z ≥ 0.4 turn +80° and snap to z 0.25; at z ≤ -0.4 they turn -80° and
				// snap to -0.25; in between they launch straight.
				if(gameObject.transform.position.z >= 0.4)//위치에 따른 발사각 설정
				{
					gameObject.transform.Rotate(0,80,0);
					gameObject.transform.position = new Vector3(transform.position.x,transform.position.y,0.25f);
					// rotation.x is a quaternion component, not an angle in degrees, so -0.4
					// compares against the raw quaternion value.
					if(gameObject.transform.rotation.x <= -0.4f){
						isHigh = true;
					}
				}

				else if(gameObject.transform.position.z <= -0.4)//위치에 따른 발사각 설정
				{
					gameObject.transform.Rotate(0,-80,0);
					gameObject.transform.position = new Vector3(transform.position.x,transform.position.y,-0.25f);
				}
				gameObject.rigidbody.AddForce(gameObject.transform.forward * 20 * Joystick.power);//힘을 가함
				Instantiate(particlePrefab,this.transform.position,Quaternion.identity);
				touch = true;//터치된 상태로 바꿈
			}
		}	

		//터치 바운스 방지
		if (touch)
		{
			// For the first second after the tap, a small extra push (0.85 × power per frame)
			// keeps the bomb moving away from the wall side unless isHigh was set.
			posTime -= Time.deltaTime;
			if(gameObject.transform.position.z >= 0.24 && posTime >= 0 && !isHigh){
				gameObject.rigidbody.AddForce(gameObject.transform.forward * 0.85f * Joystick.power);
			}
		}

		//폭발
		if(explo) {
			// After impact the bomb waits GameMain.limitTime2 seconds before the final blast and
			// is then removed.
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

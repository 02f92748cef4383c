/*
 * Runs a launched kite bomb from flight to blast. Its collider starts off and Update turns it on
 * once the linked Bomb6 reports kiteMove or isBomb, or at once with no line linked. A collision
 * removes the kite on wall or eball, or otherwise arms the fuse. A mouse press after bc has run
 * out detonates it at once. When limitTime runs out, Exp pushes and damages rigidbodies within
 * BombMaxRange that a ray reaches directly, and the kite is destroyed half a second later.
 */
using UnityEngine;

public class KiteBomb : MonoBehaviour 
{
	public float explosionPower = 300;
	public float explosionRadius = 50;
	public float damage = 60f;
	float limitTime;
	public float bc = 0.5f;
	
	public GameObject particlePrefab1; // 충돌 시
	public GameObject particlePrefab2;
	public GameObject particlePrefab3;
	[HideInInspector]
	public GameObject line;
	public Transform b4paricle;
	bool explo;
	bool exSound;
	bool exped;
	bool damed;
	GameObject p3;
	bool tuch;
	
	/// <summary>
	/// Message handler that links the Bomb6 object whose isBomb and kiteMove flags drive this kite.
	/// </summary>
	void Bomb6(GameObject obj)
	{
		line = obj;
	}
	
	void Start()
	{
		limitTime = GameMain.limitTime4;
		transform.Rotate(0,0,90);
		transform.collider.enabled = false;
	}
	
	void OnCollisionEnter(Collision hit)
	{
		// Any contact unparents the kite, restores gravity and clears Joystick.isAction, so CamPos
		// stops tracking the ball.
		rigidbody.useGravity = true;
		transform.parent = null;
		Joystick.isAction = false;
		if(hit.gameObject.tag == "wall")
		{
			Destroy(gameObject);
			Joystick.isBombExp = true;
		}
		else if(hit.gameObject.tag == "eball")
		{
			if(line != null)
			{
				line.GetComponent<Bomb6>().isBomb = true;
			}
			Instantiate(particlePrefab2, transform.position, Quaternion.identity);
			Destroy(gameObject);
			Joystick.isBombExp = true;
		}
		else
		{
			// 직접 충돌 시
			if(!damed)
			{
				if(hit.transform.GetComponent<CheckHp>() != null)
				{
					hit.gameObject.SendMessage("Damage", damage);
					damed = true;
				}
			}
			
			// ball에게 알림
			if(line != null)
			{
				line.GetComponent<Bomb6>().isBomb = true;
				transform.parent = null;
			}
			
			// 폭발 시작
			explo = true;
			Instantiate(particlePrefab1, transform.position, Quaternion.identity); // 파티클 생성
			// particlePrefab3 생성
			if(p3 == null)
			{
				p3 = Instantiate(particlePrefab3, b4paricle.position, Quaternion.identity) as GameObject;
				p3.transform.parent = transform;
			}
		}
	}
	
	// 폭발하기
	private void Exp()
	{
		if(!exSound)
		{
			GameObject.FindGameObjectWithTag("GameManager").SendMessage("Exp");
			exSound = true;
		}
		
		gameObject.renderer.enabled = false;
		gameObject.collider.enabled = false;
		
		// 폭팔 원 크기 구하기
		Vector3 explosionPos = transform.position;
		// Only the first call collects colliders; later calls get an empty array, so the blast
		// lands once.
		Collider[] colliders = exped ? new Collider[0] : Physics.OverlapSphere(explosionPos, GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameOption>().BombMaxRange);
		foreach(Collider hit in colliders)
		{
			// 폭발에 직접 충돌 시
			if(hit.gameObject.tag == "Player")
			{
				GameObject.FindGameObjectWithTag("User").SendMessage("Fired");
				explo = true;
			}
			
			if(hit != null)
			{
				if(hit.rigidbody != null)
				{
					// 공격 당하는 것 위치 중앙으로
					Vector3 ray;
					if(hit.transform.FindChild("center") != null)
					{
						ray = hit.transform.FindChild("center").transform.position - transform.position;
					}
					else
					{
						ray = hit.transform.position - transform.position;
					}
					// 나와의 사이에 방해물이 있는지 체크해야함
					int oldLayer = hit.transform.gameObject.layer;
					hit.transform.gameObject.layer = LayerMask.NameToLayer("lb");
					
					// 방해물 있을 시 hit가 가서 닿은 벽임
					RaycastHit ry;
					if(Physics.Raycast(transform.position, ray, out ry, Mathf.Infinity))
					{
						Debug.DrawRay(transform.position, ray, Color.red);
						
						if(ry.transform.gameObject == hit.transform.gameObject)
						{
							float dis = ry.distance;
							float d;
							// d falls off linearly with distance; with range 10 and a hit at 4,
							// d = 0.6, giving Expdam 150 and force 45.
							if(dis >= GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameOption>().BombMaxRange)
							{
								d = 0;
							}
							else if(dis <= 0)
							{
								d = 1;
							}
							else
							{
								d = 1 - dis/GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameOption>().BombMaxRange;
							}
							
							if(hit.transform.GetComponent<CheckHp>() != null)
							{
								hit.SendMessage("Expdam", 250*d);
							}	
							
							hit.rigidbody.AddExplosionForce(75f*d, explosionPos, 1f, 1f);
						}
					}
					
					hit.transform.gameObject.layer = oldLayer;
				}
			}
		}
		
		if(!exped)
		{
			Instantiate(particlePrefab2, transform.position, Quaternion.identity);
			exped = true;
		}
	}
	
	void Update()
	{
		if(line != null && line.GetComponent<Bomb6>().isBomb)
		{
			bc -= Time.deltaTime;
		}
		else if(line == null && explo == true)
		{
			bc -= Time.deltaTime;
		}
		
		if(line != null)
		{
			if(line.GetComponent<Bomb6>().kiteMove || line.GetComponent<Bomb6>().isBomb)
			{
				transform.collider.enabled = true;
			}
		}
		else
		{
			transform.collider.enabled = true;
		}
		
		// A press after bc runs out stops the kite and zeroes limitTime, so the fuse below expires
		// this frame; tuch blocks repeats.
		if(Input.GetMouseButton(0) && bc <= 0f && !tuch)
		{
			tuch = true;
			rigidbody.useGravity = false;
			rigidbody.velocity = Vector3.zero;
			Joystick.isAction = false;
			explo = true;
			limitTime = 0;
		}
	
		if(explo)
		{
			limitTime -= Time.deltaTime;
			if(limitTime <= 0)
			{
				if(!exSound)
				{
					GameObject.FindGameObjectWithTag("GameManager").SendMessage("Exp");
					exSound = true;
				}
				Joystick.isBombExp = true;
				Exp();
				// Exp runs every frame until the fuse reaches −0.5 s, keeping the kite hidden; only
				// its first call blasts.
				if(limitTime <= -0.5f)
				{
					Destroy(gameObject);
				}
			}
		}
	}
}

/*
 * Runs a remote-detonated bomb. From half a second after spawn, a tap stops it and detonates it at
 * once. A wall removes it, and an eball removes it with a particle. Anything else gets one damage
 * message and starts a countdown from GameMain.limitTime4, with a particle riding on the bomb.
 * Once the countdown passes zero, Update calls Exp, which hides the bomb. On its first call only,
 * Exp hurts and pushes rigidbodies in sight within GameOption.BombMaxRange, scaled down linearly
 * with distance.
 */
using UnityEngine;

public class Bomb4 : MonoBehaviour {
	public LayerMask layer;
	private float limitTime; //시간제한
	public GameObject particlePrefab1;
	public GameObject particlePrefab2;
	public GameObject particlePrefab3;
	public Transform b4paricle;
	private bool explo;
	private bool exSound;
	private bool exped;
	private bool damed;
	public GameObject test;
	private GameObject p3;
	private bool tuch;

	
	public float explosionPower = 300; //폭발력
	public float explosionRadius = 2; //폭발반경
	public float damage = 60;
	public float expdam = 150;
	private float bc = 0.5f;

	bool	c = true;
	

	// Use this for initialization
	void Start () {
		limitTime = GameMain.limitTime4;
		transform.Rotate(0,0,90);
	}

	void OnCollisionEnter(Collision hit){
		
		Joystick.isAction = false;
		
		if(hit.gameObject.tag == "wall")
		{
			Destroy(this.gameObject);
			Joystick.isBombExp = true;
			
		}
		else if(hit.gameObject.tag == "eball")
		{
			Instantiate(particlePrefab2,this.transform.position,Quaternion.identity);
			Destroy(this.gameObject);
			Joystick.isBombExp = true;
		}
		else
		{
			if(!damed && hit.transform.GetComponent<CheckHp>() != null){
				hit.gameObject.SendMessage("Damage",damage);//데미지 메시지 전송
				damed = true;
			}
			explo = true;
			Instantiate(particlePrefab1,this.transform.position,Quaternion.identity);

			// The null check stops repeated contacts during the countdown from attaching more than
			// one particle. Parenting makes it follow the bomb.
			if(p3 == null){
				p3 = Instantiate(particlePrefab3,b4paricle.position,Quaternion.identity) as GameObject;
				p3.transform.parent = this.transform;
			}
		}
	}
		
	
	/// <summary>
	/// Called every frame once limitTime hits zero until destroyed half a second later; the sound,
	/// the damage and force, and the blast particle are guarded to happen once.
	/// </summary>
	void Exp() {

		if(!exSound){
			GameObject.FindGameObjectWithTag("GameManager").SendMessage("Exp");
			exSound = true;
		}

		gameObject.renderer.enabled = false;
		gameObject.collider.enabled = false;
		rigidbody.useGravity = false;

		Vector3 explosionPos = transform.position;
		
		// After the first call exped is true, so later calls get an empty array and deal no damage
		// or force.
		Collider[] colliders = exped ? new Collider[0] : Physics.OverlapSphere(explosionPos, GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameOption>().BombMaxRange);
		foreach(Collider hit in colliders){
			// Any Player collider in range sends Fired to the User object, even one without a
			// rigidbody or line of sight.
			if(hit.gameObject.tag == "Player"){
				GameObject.FindGameObjectWithTag("User").SendMessage("Fired");
			}
			if(hit != null && hit.rigidbody != null){

				Vector3 center;

				// Aims at a child named center when there is one, else at the target's own
				// position.
				if(hit.transform.FindChild("center") != null){
					center = hit.transform.FindChild("center").transform.position - transform.position;
				}
				else{
					center = hit.transform.position - transform.position;
				}

				// The target is moved temporarily to layer "lb" for the line-of-sight ray, then
				// set back to the layer it had before.
				int oldLayer = hit.transform.gameObject.layer;
				hit.transform.gameObject.layer = LayerMask.NameToLayer("lb");

				RaycastHit rh;
				if(Physics.Raycast(transform.position, center, out rh, Mathf.Infinity)){
					Debug.DrawRay(transform.position, center, Color.red);

					// Damage and force apply only if the first thing the ray meets is the target
					// itself, so anything in between shields it.
					if(rh.transform.gameObject == hit.transform.gameObject){
						
						float dis = rh.distance; 
						float per;

						// per falls from 1 at the bomb to 0 at BombMaxRange. With a range of 4 and
						// a distance of 1, per is 0.75, giving 187.5 damage and a force of 56.25.
						if(dis >= GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameOption>().BombMaxRange){
							per = 0;
						}
						else if(dis <= 0){
							per = 1;
						}
						else{
							per = 1 - dis / GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameOption>().BombMaxRange;
						}

						if(hit.transform.GetComponent<CheckHp>() != null){
							hit.SendMessage("Expdam",250*per/*특정범위 내 데미지 부여*/);
						}

						hit.rigidbody.AddExplosionForce(75 * per, explosionPos, 1, 1);
					}
				}
				hit.transform.gameObject.layer = oldLayer;
			}
		} 

		if(!exped){
			Instantiate(particlePrefab2,this.transform.position,Quaternion.identity);	
			exped = true;
		}
	}

	void Update () {
		
		if(bc > 0){
			bc -= Time.deltaTime;
		}
		else if(bc <= 0 && !explo && c){
			if(Application.loadedLevel <= 9){
				VelneDex.cho = true;
				c = false;
			}
		}

		// Setting limitTime to 0 lets the countdown below go negative in this same frame, so Exp
		// starts at once. tuch keeps later taps from repeating it.
		if(Input.GetMouseButton(0) && bc <= 0 && !tuch)
		{
			
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			if(Physics.Raycast(ray, Mathf.Infinity, layer)){
				
			}
			else if(!Joystick.isRay){
				tuch = true;
				
				Joystick.isAction = false;
				
				rigidbody.velocity = Vector3.zero;
				explo = true;
				limitTime = 0;
				
				Joystick.isBombExp = true;
			}
			
		}	
		if(explo) {
			limitTime -= Time.deltaTime;
			
			if (limitTime <= 0)
			{
				Exp();
				
				Joystick.isBombExp = true;
				
				// The object survives until limitTime reaches -0.5, so Exp runs for about half a
				// second of frames; only the first blasts.
				if(limitTime <= -0.5f){
					Destroy(this.gameObject);
				}
			}
		}
	}
}

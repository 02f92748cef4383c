/*
 * Tracks hit points for a destructible scene object and turns damage into visual, physical and
 * scoring effects. Awake registers the object with the "User"-tagged object. When targetObj is
 * set, Awake also hangs this object on a hinge to targetObj and sends targetObj a Bough message so
 * it remembers what hangs from it. Damage arrives from collisions after a one-second grace period
 * and through the Damage and Expdam messages, which exploding neighbours send. Update applies
 * delayed blast damage, swaps damage textures, frees levitating and hanging objects once hp falls
 * to 90 percent, and removes the object at zero hp, explosives after a blast. OnDestroy then
 * reports a score by Type.
 */
using UnityEngine;
using System;

public class CheckHp : MonoBehaviour {

	public Type type;

	private float maxHp;

	//Start
	private bool redy=false;
	private float redyTime = 1f;
	//SignForSoldier
	public bool isCharacter=false;
	public GameObject character;
	
	//SignForBoom
	public bool isExplosive=false;
	
	//SignForLevitation
	public bool isLevitation=false;
	
	//Signforbough
	public GameObject targetObj;
	private GameObject boughedObj;
	private bool isbough=false;
	
	//health shower
	public float hp = 150;
	public Texture dis2txt;
	public Texture dis3txt;
	public GameObject txtObj;

	//death particle
	public GameObject bombParticle;
	public GameObject deathParticle;
	public GameObject paParticle; //particle above
	
	//explosion
	public float explosionPower;
	private bool exSound = false;
	private bool exped = false;//exp Damadged
	private float expt = 0.8f;//timer
	private float expdam;
	private float hp90; 
	private float hp40;
	[HideInInspector]public Vector3 center;
	public Vector3 oldPos;
	private bool exping;
	public float explosionRadius = 1f;

	private void Awake ()
	{
		// Sets z to 0 before the x position is reported, so the object sits on the z = 0 plane.
		transform.position = new Vector3(transform.position.x, transform.position.y,0);
		GameObject.FindGameObjectWithTag("User").SendMessage("Xpos", this.gameObject.transform.position.x);
		// Characters and obstacles are counted separately by the User object; each object adds
		// itself once here.
		if (isCharacter){
			GameObject.FindGameObjectWithTag ("User").SendMessage ("EnemyCount");
		}else{
			GameObject.FindGameObjectWithTag ("User").SendMessage ("ObstacleNum");
		}
		// Turning gravity off lets the object hang from targetObj. targetObj stores this object as
		// boughedObj, so damage to either side can destroy this joint.
		if (targetObj!=null){
			rigidbody.useGravity = false;
			isbough = true;
			gameObject.AddComponent("HingeJoint");
			hingeJoint.connectedBody = targetObj.transform.rigidbody;
			targetObj.SendMessage("Bough", gameObject);
		}
	}

	private void OnMouseDown()
	{
		// A click only triggers Mansae and War while no war clip is playing (GameBGM.warS), and
		// never for the object named ch_smasherwe.
		if (!GameBGM.warS && isCharacter && gameObject.name != "ch_smasherwe") {
			Ani();
			GameObject.FindGameObjectWithTag ("GameManager").SendMessage ("War");
		}
	}

	void Ani()
	{
		character.SendMessage ("Mansae");
	}

	void Bough(GameObject obj){
		boughedObj = obj;
	}

	void Damage(float dam){
		hp-=dam;
	}
	/// <summary>
	/// Blast damage lands at once only at hp 50 or less; otherwise it waits 0.8 s in Update. A
	/// second blast inside that window overwrites expdam instead of adding to it. Example: hp 150
	/// and dam 100 leave hp at 150 until the timer ends, then 50.
	/// </summary>
	void Expdam(float dam){
		if (hp <= 50) {
			hp -= dam;
		}else {
			exped = true;
			expdam = dam;
		}
	}
	// Use this for initialization
	void Start () {
		// A levitating object is frozen in place and rotation with gravity off until its hp
		// reaches hp90.
		if (isLevitation){
			rigidbody.useGravity=false;
			rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ;


		}
		// Thresholds come from the starting hp: with hp 150, hp90 is 135 and hp40 is 60.
		maxHp=hp;
		hp90 = maxHp*0.9f;
		hp40 = maxHp*0.4f;
	}
	
	// Update is called once per frame
	void Update () {
		//AniOption
		if (GameOption.aniOn && isCharacter && gameObject.name != "ch_smasherwe") {
			Ani();
		}

		//Center Check
		if ( oldPos != transform.position){
			oldPos = transform.position;
		
			if (gameObject.transform.FindChild("center") != null){
				center = gameObject.transform.FindChild("center").transform.position;
			}else{
				center = transform.position;
			}
		}
		//health txt.

		if (hp <= hp40 && dis3txt!=null && txtObj.renderer.material.mainTexture != dis3txt) {
			txtObj.renderer.material.mainTexture = dis3txt;
		} else if (hp <= hp90 && dis2txt != null && txtObj.renderer.material.mainTexture != dis2txt && txtObj.renderer.material.mainTexture != dis3txt) {
			txtObj.renderer.material.mainTexture = dis2txt;
		} 





		//======check just created=======
		if(!redy){
			// Until redyTime (1 s) runs out, collisions in OnCollisionEnter deal no damage, so
			// spawn-time contacts cost nothing.
			redyTime -= Time.deltaTime;
			if (redyTime <= 0 && !redy){
				redy =true;
				redyTime=0;
			}
		}
		
		//check exped
		if (exped){
			// Applies the deferred Expdam once 0.8 s have passed and rearms the timer for the next
			// blast.
			expt -= Time.deltaTime;
			if (expt <= 0){
				hp-=expdam;
				exped=false;
				expt = 0.8f;
			}
		}



		//check liv
		if (isLevitation && rigidbody.velocity != Vector3.zero ){
			rigidbody.velocity = Vector3.zero;
		}

		//Hp not point
		if (hp <= 0){
			//Expplosion
			if (isExplosive){
				if (exSound == false){
					GameObject.FindGameObjectWithTag("GameManager").SendMessage("Exp");
					exSound = true;
				}
				// Disabling the collider first keeps OverlapSphere from returning this object
				// itself. The object needs a child named obj_bombdrum.
				gameObject.collider.enabled = false;
				rigidbody.velocity = Vector3.zero;

				transform.FindChild("obj_bombdrum").renderer.enabled = false;
				rigidbody.useGravity = false;
				// The blast reaches its neighbours on the first frame only; exping is set after it.
				Collider[] c = exping ? new Collider[0] : Physics.OverlapSphere(center, GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameOption>().BombMaxRange);


				// A ray goes from center toward each body's centre, or toward its position if it
				// has no centre child. Only if the first thing hit is that body does it take
				// damage and force, so bodies behind others are shielded.
				foreach (Collider col in c) {
					if (col != null && col.rigidbody != null) {
						float dis;
						RaycastHit hit;
						Vector3 dir;
						if (col.transform.FindChild("center") != null){
							dir = col.transform.FindChild("center").transform.position - center;
						}else{
							dir= col.transform.position - center;
						}
						// The target is moved to layer lb only while it is being tested and is put
						// back on its own layer afterwards.
						int oldLayer = col.transform.gameObject.layer;
						col.transform.gameObject.layer = LayerMask.NameToLayer("lb");
						if (Physics.Raycast (center, dir, out hit, Mathf.Infinity)) {
							Debug.DrawRay(transform.position, dir, Color.red);
							if (hit.transform.gameObject == col.transform.gameObject){
								
								dis = hit.distance;
								float forcePer;
								// forcePer falls linearly with distance. With BombMaxRange 5 and a
								// hit at 2, forcePer is 0.6, giving Expdam of 150 and explosion
								// force 30.
								if (dis >= GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameOption>().BombMaxRange){
									forcePer=0;
								}else if (dis <= 0) {
									forcePer=1;
								}else {
									forcePer=1 - dis/GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameOption>().BombMaxRange;
								}
								if (col.transform.GetComponent<CheckHp>() != null) {
									col.SendMessage("Expdam", 250f*forcePer);
								}
								col.rigidbody.AddExplosionForce(50f*forcePer, center, 1f, 1f);
							}
						}
						col.transform.gameObject.layer = oldLayer;
					}

				}
				if (!exping) {
					Instantiate (bombParticle, center, Quaternion.identity);
					exping = true;
				}
				// The explosive stays alive for 0.5 s after redyTime passes 0; exSound and exping
				// keep the sound, the blast and its particle to a single play.
				redyTime -= Time.deltaTime;
				// redyTime keeps counting from wherever it stands. An explosive killed 0.3 s after
				// spawning (redyTime 0.7) therefore lingers 1.2 s.
				if (redyTime <= -0.5){
					Destroy(gameObject);
				}
			}else{
				// Non-explosive objects spawn their particles at center and are destroyed in the
				// same frame; paParticle is offset by -2 on z.
				if (paParticle != null) {
					Instantiate (paParticle, new Vector3(center.x, center.y, center.z - 2), Quaternion.identity);
				}
				Instantiate(deathParticle,center, Quaternion.identity);
				Destroy (gameObject);
			}

		}
		//change health; remove sign
		if (hp <= hp90) {
			// Restores gravity and loosens the frozen axes to leave only z position and x/y
			// rotation locked. The flags make these steps act once. Hinges on either side are
			// destroyed so hanging objects drop.
			if (isLevitation) {
				rigidbody.useGravity = true;
				isLevitation = false;
				rigidbody.constraints = RigidbodyConstraints.None;
				rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | 
									RigidbodyConstraints.FreezeRotationX |
									RigidbodyConstraints.FreezeRotationY;
			}

			if (isbough){
				rigidbody.useGravity = true;
				Destroy(gameObject.hingeJoint);
				isbough=false;
			}

			if (boughedObj != null){
				Destroy(boughedObj.hingeJoint);
				boughedObj.rigidbody.useGravity = true;
			}



			
		}
		
	}

	void OnDestroy(){
		// Nothing is reported during a scene change or without a User object. Soldier gives 500,
		// General 1000, Wood 100, Rock 150, Iron 200; other Type values report nothing.
		if (!GameOption.sceneChange && GameObject.FindGameObjectWithTag("User")!=null) {
			switch(type) {
			case Type.Soldier:
				GameObject.FindGameObjectWithTag("User").SendMessage("EnemyDestroy",500);
				break;
			case Type.General:
				GameObject.FindGameObjectWithTag("User").SendMessage("EnemyDestroy",1000);
				break;
			case Type.Wood:
				GameObject.FindGameObjectWithTag("User").SendMessage("ObstacleDis", 100);
				break;
			case Type.Rock:
				GameObject.FindGameObjectWithTag("User").SendMessage("ObstacleDis", 150);
				break;
			case Type.Iron:
				GameObject.FindGameObjectWithTag("User").SendMessage("ObstacleDis", 200);
				break;


			}
		}
		 
	}
	
	// Cuz the more force, the more damaged.
	void OnCollisionEnter(Collision collision){
		if (redy){
			// Damage is ten times the summed impact magnitude, so an impact of 3 costs 30 hp.
			hp -= collision.impactForceSum.magnitude*10;
			
			// Same release as in Update, done on the hit itself; levitation only gets gravity back
			// here, and Update loosens the constraints.
			if (hp <= hp90) {
				if (isLevitation) {
					rigidbody.useGravity = true;
					isLevitation = false;
				}

				if (isbough){
					rigidbody.useGravity = true;
					Destroy(gameObject.hingeJoint);
					isbough=false;
				}
				if (boughedObj != null){
					Destroy(boughedObj.hingeJoint);
					boughedObj.rigidbody.useGravity = true;
				}
			}
		}
		

	}
	

}

/*
 * Runs a kite bomb. Start spawns a kite, hands it this bomb through Seting, and each physics step
 * pins the kite to the bomb's x and y with z at 0. The bomb is destroyed if the kite is gone or it
 * passes x 40 or y -1. Once it is 5 units from its start, KiteMove drives it through alternating
 * flight patterns. When isBomb is set, a constant up-and-right force takes over instead.
 */
using UnityEngine;

public class Bomb6 : MonoBehaviour {
	private float limitTime; //시간제한
	public GameObject kite;
	private GameObject objKite;
	[HideInInspector]public bool isBomb; //터치되었는지 체크
	[HideInInspector]public bool kiteMove;//무빙 시작
	public GameObject particlePrefab;
	private float stime = 0.5f;
	
	private Vector3 startPos;
	
	private int random;
	
	private float time;
	private float count;
	private float y;
	private float f;
	bool	c = true;
	float	ct = 3;
	

	// Use this for initialization
	void Start () {
		isBomb = false;
		kiteMove = false;
		objKite = Instantiate(kite,new Vector3(transform.position.x,transform.position.y, 0),Quaternion.identity) as GameObject;//카이트 생성
		objKite.SendMessage("Seting",this.gameObject);//카이트 세팅
		
		startPos = transform.position;
		random = Random.Range(0, 2);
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
		
		if(gameObject.transform.position.x > 40 || gameObject.transform.position.y < -1)//이탈넘어가면 destroy
		{
			Destroy(this.gameObject);
		}
		
		if(objKite == null)
		{
			Destroy(this.gameObject);
		}
		else
			objKite.transform.position = new Vector3(transform.position.x, transform.position.y, 0);//카이트를 폭탄 위치에다 위치시킴
		
		// While the bomb stays 5 or more units away this holds every step, so velocity and
		// rotation are zeroed each step before the new force.
		if(Vector3.Distance(startPos, transform.position) >= 5){//시작 위치에서 5만큼 이동하면 카이트 무브 On
			rigidbody.velocity = Vector3.zero;
			transform.eulerAngles = Vector3.zero;
			kiteMove = true;
		}
		
		if(kiteMove && !isBomb){
			KiteMove();
		}
		
		if(isBomb){
			rigidbody.AddForce(new Vector3(100,100,0));//터치되었을 시 날라감
		}
	}
	
	/// <summary>
	/// Each pattern runs five timed stages of stime each. y is the vertical shift added every step
	/// and f is the sideways force. In pattern 0, y goes -dt, -dt/2, 0, +dt/2, +dt while f goes 40,
	/// 60, 80, 60, 40. With a 0.02 s step, the first stage lowers the bomb 0.5 units over 25 steps.
	/// </summary>
	void KiteMove(){
		if(random == 0)//등속 가속
		{		
			if(count == 0){
				y = 0;
				count = 1;
				time = stime;
				y -= Time.deltaTime;
				f = 40;
			}
			if(count == 1){
				time -= Time.deltaTime;
				
				if(time <= 0){
					y =0;
					count = 2;
					time = stime;
					y -= Time.deltaTime/2;
					f = 60;
				}
			}
			
			if(count == 2){
				time -= Time.deltaTime;
				
				if(time <= 0){
					y =0;
					count = 3;
					time = stime;
					
					f = 80;
				}
			}
			
			if(count == 3){
				time -= Time.deltaTime;
				
				if(time <= 0){
					y =0;
					count = 4;
					time = stime;
					y += Time.deltaTime/2;
					f = 60;
				}
			}
			
			if(count == 4){
				time -= Time.deltaTime;
				
				if(time <= 0){
					y =0;
					count = 5;
					time = stime;
					y += Time.deltaTime;
					f = 40;
				}
			}
			
			if(count == 5){
				time -= Time.deltaTime;
				
				if(time <= 0){
					y =0;
					count = 0;
					// Switching to pattern 1 here makes its block below run in this same call, so
					// it starts at once and f becomes 60.
					random = 1;
					time = stime;
					f = 80;
				}
			}
			
		}
		
		if(random == 1)//가속 감속
		{		
			if(count == 0){
				y = 0;
				count = 1;
				time = stime;
				y -= Time.deltaTime;
				f = 60;
			}
			if(count == 1){
				time -= Time.deltaTime;
				
				if(time <= 0){
					y =0;
					count = 2;
					time = stime;
					y -= Time.deltaTime/2;
					f = 90;
				}
			}
			
			if(count == 2){
				time -= Time.deltaTime;
				
				if(time <= 0){
					y =0;
					count = 3;
					time = stime;
					
					f = 120;
				}
			}
			
			if(count == 3){
				time -= Time.deltaTime;
				
				if(time <= 0){
					y =0;
					count = 4;
					time = stime;
					y += Time.deltaTime/2;
					f = 90;
				}
			}
			
			if(count == 4){
				time -= Time.deltaTime;
				
				if(time <= 0){
					y =0;
					count = 5;
					time = stime;
					y += Time.deltaTime;
					f = 60;
				}
			}
			
			if(count == 5){
				time -= Time.deltaTime;
				
				if(time <= 0){
					y =0;
					count = 0;
					// Pattern 0's block has already run in this call, so it restarts next step.
					// The f of 120 applies for this one step only.
					random = 0;
					time = stime;
					f = 120;
				}
			}
			
		}
		
		
		transform.position = new Vector3 (transform.position.x,transform.position.y + y,transform.position.z);
		rigidbody.AddForce(new Vector3(f,0,0));
	}
}

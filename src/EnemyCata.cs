/*
 * Drives an enemy catapult that fires on a timer with random aim and power once GameOption.isStart
 * is false. Update calls StartFire once, which repeats Fire every AtackDelay seconds after
 * StartTime. Fire picks a ball type and plays the "atack" animation. Update then watches the
 * spoon's rotation, launching the shot near the top of the swing and stopping the animation on the
 * way back. Atack tilts Angle, spawns one ball or three along it, then tilts Angle back.
 */
using UnityEngine;

public class EnemyCata : MonoBehaviour {
    
    
    private float rote;
   
    
    public GameObject spoon;
    public GameObject dumyBall;
    public GameObject ball;
    public GameObject ball2;
    
    public Transform ballPos;

    private int sb;
    //rota
    private float power;
    
    //Angle holder
    public GameObject Angle;
    
    //BOMB




    private GameObject fBall;
    private GameObject nowBall;

    //Fire
    public float StartTime = 2f;
    public float AtackDelay = 10f;
    public float MinPower = 600;
    public float MaxPower = 800;
    public float MinRotate = 65;
    public float MaxRotate = 75 ;

    private bool isfired;
    private bool st;
    // Use this for initialization
    void Start () {
      
    }

    void Fire(){
        // While the shop is open the shot is skipped, but the repeating invoke keeps its schedule.
        if (!GameOption.shop_Open) {
            dumyBall.transform.renderer.enabled = true;
            SetBall();
            gameObject.animation.Play("atack");
            GameObject.FindGameObjectWithTag("GameManager").SendMessage("Shoot");
        }
    }

    void SetBall(){
        // Integer Random.Range excludes the upper bound, so sb is 0 or 1 with equal odds; Atack
        // reads sb again to pick the launch pattern.
        sb = Random.Range(0, 2);
        if (sb == 0){
            fBall = ball;
        }else if(sb == 1){
            fBall = ball2;
        }
    }

    void Atack(){
        Barrier.Bredy = true;
        //Random rote and power.
        rote = Random.Range(MinRotate, MaxRotate + 1);
        Angle.transform.Rotate(-rote, 0, 0);
        power = Random.Range(MinPower, MaxPower + 1);
        // sb 1 fires three copies 0.5 units apart on z, each at 80 percent of the power.
        if (sb == 0){
            nowBall = Instantiate(fBall, ballPos.position, Quaternion.identity) as GameObject;
            nowBall.transform.eulerAngles = Angle.transform.eulerAngles;
            nowBall.rigidbody.AddForce(nowBall.transform.forward * power);
        }else if(sb == 1){
            nowBall = Instantiate(fBall, ballPos.position, Quaternion.identity) as GameObject;
            nowBall.transform.eulerAngles = Angle.transform.eulerAngles;
            nowBall.rigidbody.AddForce(nowBall.transform.forward * power*0.8f);
            nowBall = Instantiate(fBall, new Vector3(ballPos.position.x, ballPos.position.y, ballPos.position.z + 0.5f), Quaternion.identity) as GameObject;
            nowBall.transform.eulerAngles = Angle.transform.eulerAngles;
            nowBall.rigidbody.AddForce(nowBall.transform.forward * power*0.8f);
            nowBall = Instantiate(fBall, new Vector3(ballPos.position.x, ballPos.position.y, ballPos.position.z - 0.5f), Quaternion.identity) as GameObject;
            nowBall.transform.eulerAngles = Angle.transform.eulerAngles;
            nowBall.rigidbody.AddForce(nowBall.transform.forward * power*0.8f);
        }
        
        
		// Rotating back by the same rote returns Angle to its rest tilt for the next shot.
		Angle.transform.Rotate (rote, 0, 0);
    }

    void StartFire()
    {
        st = true;
        InvokeRepeating("Fire", StartTime, AtackDelay);
    }

	// Update is called once per frame
	void Update () {
        //Ready to fire
		if (!GameOption.isStart && !st) {
            StartFire();
		} 

        //Imflict Damage
        if (spoon.transform.rotation.z >= 0.145f )
        {
            
            // rotation.z is the quaternion's z component, not degrees. At 0.145 or more the shot
            // fires once; isfired blocks repeats until it drops to -0.055 or less.
            if (!isfired){
                dumyBall.transform.renderer.enabled = false;
                Atack();

            }
            isfired = true;    
        }

        if (spoon.transform.rotation.z <= -0.055 && isfired){
            gameObject.animation.Stop("atack");
            isfired = false;
        }
	}

}

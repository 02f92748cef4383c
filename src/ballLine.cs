/*
 * Runs on each thrown projectile and destroys it once it leaves the play area. Until the
 * projectile collides, it drops a trail dot prefab each time the projectile has moved at least 0.1
 * units, handing each dot its owner through Setf. It also records when the projectile starts to
 * fall and turns the plain balls to face their direction of travel. For the kite, it stops the
 * trail once the kite's bomb has gone off.
 */
using UnityEngine;

public class ballLine : MonoBehaviour
{
    [HideInInspector]
    public bool ballDown;
    public GameObject lineObj;
    float dis;
    Vector3 ballLinePos;
    GameObject dot;
    Quaternion targetRotation;
    bool lineTrue = true;

    void Start()
    {
        ballDown = false;
        // Starting dis at GameMain.dotdis lets the first physics step drop a dot straight away
        // when dotdis is 0.1 or more.
        dis = GameMain.dotdis;
    }
    void OnCollisionEnter(Collision hit)
    {
        if (this.gameObject.name != "weapon_kite(Clone)")
        {
            GameObject.FindGameObjectWithTag("GameManager").SendMessage("Crash");
        }

        // Any collision ends the trail for good, since nothing here sets lineTrue back to true.
        lineTrue = false;
    }
    void FixedUpdate()
    {
        if (this.gameObject.transform.position.x > 40 || this.gameObject.transform.position.y < -1)
        {
            Destroy(this.gameObject);
        }
        if (this.transform.position - ballLinePos != Vector3.zero)
        {
            // Skipped when the position has not changed, since LookRotation needs a non-zero
            // direction.
            targetRotation = Quaternion.LookRotation(this.transform.position - ballLinePos, Vector3.forward);
        }
        if (dis >= .1f && lineTrue)
        {
            if (!ballDown)
            {
                if (this.transform.position.y < ballLinePos.y)
                {
                    ballDown = true;
                }
            }
            ballLinePos = this.transform.position;

            // Dots are dropped only while z stays strictly between -0.4 and 0.4.
            if (!(this.gameObject.transform.position.z >= .4))
            {
                if (!(this.gameObject.transform.position.z <= -.4))
                {
                    if (this.gameObject.name != "obj_ball6_bomb")
                    {
                        if (this.gameObject.name == "weapon_kite(Clone)")
                        {
                            if (!this.gameObject.GetComponent<kite>().line.GetComponent<Bomb6>().isBomb)
                            {
                                dot = (GameObject)Instantiate(lineObj, ballLinePos, this.gameObject.transform.rotation);
                                dot.SendMessage("Setf", this.gameObject);
                            }
                        }
                        else
                        {
                            dot = (GameObject)Instantiate(lineObj, ballLinePos, this.gameObject.transform.rotation);
                            dot.SendMessage("Setf", this.gameObject);
                        }
                    }
                    else if (this.gameObject.GetComponent<KiteBomb>().line == null)
                    {
                        dot = (GameObject)Instantiate(lineObj, ballLinePos, this.gameObject.transform.rotation);
                        dot.SendMessage("Setf", this.gameObject);
                    }
                    else if (this.gameObject.GetComponent<KiteBomb>().line.GetComponent<Bomb6>().isBomb)
                    {
                        dot = (GameObject)Instantiate(lineObj, ballLinePos, this.gameObject.transform.rotation);
                        dot.SendMessage("Setf", this.gameObject);
                    }
                }
            }



            if (lineTrue && this.gameObject.name == "weapon_ball1(Clone)" || this.gameObject.name == "weapon_ball2(Clone)" || this.gameObject.name == "weapon_ball3(Clone)")
            {
                this.transform.rotation = targetRotation;
            }
            if (this.gameObject.name == "weapon_kite(Clone)" && this.gameObject.GetComponent<kite>().line.GetComponent<Bomb6>().isBomb)
            {
                lineTrue = false;

            }

        }
        // Measured after ballLinePos may have just been reset, so right after a dot this is 0. The
        // next check then sees only the distance moved from the step after, which keeps dots at
        // least 0.1 units apart.
        dis = Vector3.Distance(this.transform.position, ballLinePos);
    }
}

/*
 * Drives the catapult's throw. While idle it keeps a dummy projectile, matching
 * GameOption.WeaponStyle, parented at dumyPos. Once fireKeydown is set it plays the attack
 * animation and watches the spoon's rotation. When the spoon swings past the release angle it
 * removes the dummy and calls Atack, which spawns the real projectile or projectiles with force
 * taken from the joystick and charges the selected item. When the spoon swings back the flags
 * reset, and the next frame re-creates the dummy. The static fields setBall, viewBall, lineDestroy
 * and ballrote are shared with other scripts; ballLineDestroy, for one, compares its owner against
 * viewBall.
 */
using UnityEngine;

public class ThrowStone : MonoBehaviour
{
    /// <summary>
    /// Raised on each idle frame and consumed by Update, which rebuilds the dummy through SetDMB on
    /// the next frame.
    /// </summary>
    public static bool setBall = false;
    public GameObject catapult; //투석기
    public GameObject spoon; //스푼
    GameObject ballDumy = null;
    public GameObject dumyPos;
    GameObject objdmb;
    public GameObject ball;
    public GameObject ball2;
    public GameObject ball3;
    public GameObject ball4;
    public GameObject ball5;
    public GameObject ball6;

    public GameObject dmb1;
    public GameObject dmb3;
    public GameObject dmb4;
    public GameObject dmb5;
    public GameObject dmb6;

    public Transform ballPos; //충전될 공의 위치
    GameObject nowBall; //충전되어있는 공
    /// <summary>
    /// The last thrown projectile; for t2 only the first of the three spawned balls is stored here.
    /// </summary>
    public static GameObject viewBall;
    [HideInInspector]
    public bool fireKeydown; //발사 상태 체크
    /// <summary>
    /// Latches once the projectile has been released in the current swing, so Atack runs a single
    /// time per throw.
    /// </summary>
    bool isfired; //발사 상태 체크
    public static bool lineDestroy;
    public static Vector3 ballrote;
    float ballpower;
    /// <summary>
    /// Makes the Shoot message go out once per throw rather than on every frame of the swing.
    /// </summary>
    bool stSnd;


    void Start()
    {
        setBall = false;
        SetDMB();
    }

    /// <summary>
    /// Replaces the dummy, destroying the old instance first so repeated calls never stack copies.
    /// t1 and t2 share dmb1, and any other style leaves no dummy.
    /// </summary>
    void SetDMB()
    {
        if (objdmb != null)
        {
            Destroy(objdmb);
        }
        switch (GameOption.WeaponStyle)
        {
            case "t1":
                ballDumy = dmb1;
                break;
            case "t2":
                ballDumy = dmb1;
                break;
            case "t3":
                ballDumy = dmb3;
                break;
            case "t4":
                ballDumy = dmb4;
                break;
            case "t5":
                ballDumy = dmb5;
                break;
            case "t6":
                ballDumy = dmb6;
                break;
            default:
                ballDumy = null;
                break;
        }

        if (ballDumy != null)
        {
            objdmb = (GameObject)Instantiate(ballDumy, dumyPos.transform.position, Quaternion.identity);
            objdmb.transform.parent = dumyPos.transform;
        }

        setBall = false;
    }
    void TouchDown()
    {
        fireKeydown = true;
    }
    void Update()
    {
        if (setBall)
        {
            SetDMB();
        }
        // While no throw is running, setBall is raised every frame, so the dummy is destroyed and
        // re-created each frame and follows a change of weapon style at once.
        if (fireKeydown == false)
        {
            setBall = true;
        }
        ballrote = Joystick.rote;
        // Maps joystick power to a force scale: power equal to GameMain.maxRange gives (1 + 0.5) /
        // 1.5 = 1, and power 0 gives 0.5 / 1.5, about 0.33.
        ballpower = (Joystick.power / GameMain.maxRange + 0.5f) / 1.5f;
        if (fireKeydown)
        {
            if (!stSnd)
            {
                GameObject.FindGameObjectWithTag("GameManager").SendMessage("Shoot");
                stSnd = true;
            }
            catapult.animation.Play("atack");

            // rotation.z is the quaternion's z component, not an angle in degrees. Requiring
            // isfired means the reset happens only on the return swing after the release.
            if (spoon.transform.rotation.z >= .25 && isfired == true)
            {
                catapult.animation.Stop("atack");
                isfired = false;
                fireKeydown = false;
                stSnd = false;
            }

            // The release point of the swing. isfired stays true for the rest of the swing, so
            // Atack and the dummy removal happen once.
            if (spoon.transform.rotation.z <= -.64f)
            {
                if (!isfired)
                {
                    Destroy(objdmb);
                    lineDestroy = false;
                    Atack();
                }
                isfired = true;
            }
        }
    }
    /// <summary>
    /// Spawns the projectile for the current weapon style at ballPos and aims it with the joystick
    /// rotation. It applies ballpower times that style's GameMain.atp value, then charges the
    /// selected item button.
    /// </summary>
    void Atack()
    {
        switch (GameOption.WeaponStyle)
        {
            case "t1":
                nowBall = (GameObject)Instantiate(ball, ballPos.position, Quaternion.identity);
                nowBall.transform.eulerAngles = ballrote;
                // The extra 90 degree turn about y lines up the prefab's forward axis with the
                // throw direction before the forward force is applied.
                nowBall.transform.Rotate(0, 90, 0);
                nowBall.rigidbody.AddForce(nowBall.transform.forward * ballpower * GameMain.atp1);
                viewBall = nowBall;
                break;
            case "t2":
                nowBall = (GameObject)Instantiate(ball2, ballPos.position, Quaternion.identity);
                nowBall.transform.eulerAngles = ballrote;
                nowBall.transform.Rotate(0, 90, 0);
                nowBall.rigidbody.AddForce(nowBall.transform.forward * ballpower * GameMain.atp2);
                viewBall = nowBall;

                // t2 adds two more balls, 0.5 units to either side along z, with the same rotation
                // and force.
                nowBall = (GameObject)Instantiate(ball2, new Vector3(ballPos.position.x, ballPos.position.y, ballPos.position.z + .5f), Quaternion.identity);
                nowBall.transform.eulerAngles = ballrote;
                nowBall.transform.Rotate(0, 90, 0);
                nowBall.rigidbody.AddForce(nowBall.transform.forward * ballpower * GameMain.atp2);
                nowBall = (GameObject)Instantiate(ball2, new Vector3(ballPos.position.x, ballPos.position.y, ballPos.position.z - .5f), Quaternion.identity);
                nowBall.transform.eulerAngles = ballrote;
                nowBall.transform.Rotate(0, 90, 0);
                nowBall.rigidbody.AddForce(nowBall.transform.forward * ballpower * GameMain.atp2);
                break;
            case "t3":
                nowBall = (GameObject)Instantiate(ball3, ballPos.position, Quaternion.identity);
                nowBall.transform.eulerAngles = ballrote;
                nowBall.transform.Rotate(0, 90, 0);
                nowBall.rigidbody.AddForce(nowBall.transform.forward * ballpower * GameMain.atp3);
                viewBall = nowBall;
                break;
            case "t4":
                nowBall = (GameObject)Instantiate(ball4, ballPos.position, Quaternion.identity);
                nowBall.transform.eulerAngles = ballrote;
                nowBall.transform.Rotate(0, 90, 0);
                nowBall.rigidbody.AddForce(nowBall.transform.forward * ballpower * GameMain.atp4);
                viewBall = nowBall;
                break;
            case "t5":
                nowBall = (GameObject)Instantiate(ball5, ballPos.position, Quaternion.identity);
                nowBall.transform.eulerAngles = ballrote;
                // t5 is pushed along its right axis and skips the 90 degree turn.
                nowBall.rigidbody.AddForce(nowBall.transform.right * ballpower * GameMain.atp5);
                viewBall = nowBall;
                break;
            case "t6":
                // t6 spawns at z = 1, and its force leaves out ballpower, so joystick power does
                // not scale it.
                nowBall = (GameObject)Instantiate(ball6, new Vector3(ballPos.position.x, ballPos.transform.position.y, 1), Quaternion.identity);
                nowBall.transform.eulerAngles = ballrote;
                nowBall.transform.Rotate(0, 90, 0);
                nowBall.rigidbody.AddForce(nowBall.transform.forward * GameMain.atp6);
                viewBall = nowBall;
                break;
        }

        // Item buttons i1 to i6 take one use from the PlayerPrefs counts iBtnN0 to iBtnN5 and set
        // GameMain.useShopTem. Buttons b1 to b3 take one from GameOption.bBtnN and count the use
        // in GameMain.bWaeponUsed.
        if (GameOption.useBtn == "i1")
        {
            PlayerPrefs.SetInt("iBtnN0", PlayerPrefs.GetInt("iBtnN0") - 1);
            GameMain.useShopTem = true;
        }
        else if (GameOption.useBtn == "i2")
        {
            PlayerPrefs.SetInt("iBtnN1", PlayerPrefs.GetInt("iBtnN1") - 1);
            GameMain.useShopTem = true;
        }
        else if (GameOption.useBtn == "i3")
        {
            PlayerPrefs.SetInt("iBtnN2", PlayerPrefs.GetInt("iBtnN2") - 1);
            GameMain.useShopTem = true;
        }
        else if (GameOption.useBtn == "i4")
        {
            PlayerPrefs.SetInt("iBtnN3", PlayerPrefs.GetInt("iBtnN3") - 1);
            GameMain.useShopTem = true;
        }
        else if (GameOption.useBtn == "i5")
        {
            PlayerPrefs.SetInt("iBtnN4", PlayerPrefs.GetInt("iBtnN4") - 1);
            GameMain.useShopTem = true;
        }
        else if (GameOption.useBtn == "i6")
        {
            PlayerPrefs.SetInt("iBtnN5", PlayerPrefs.GetInt("iBtnN5") - 1);
            GameMain.useShopTem = true;
        }
        else if (GameOption.useBtn == "b1")
        {
            GameMain.bWaeponUsed += 1;
            GameOption.bBtnN[0] -= 1;
        }
        else if (GameOption.useBtn == "b2")
        {

            GameMain.bWaeponUsed += 1;
            GameOption.bBtnN[1] -= 1;
        }
        else if (GameOption.useBtn == "b3")
        {


            GameMain.bWaeponUsed += 1;
            GameOption.bBtnN[2] -= 1;
        }

    }
}

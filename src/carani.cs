/*
 * Animates a character sprite by swapping its texture every 0.5 seconds between idle1 and a second
 * frame. That second frame is the win texture while a Mansae celebration runs or GameMain.lose is
 * set, and idle2 otherwise.
 */
using UnityEngine;

public class carani : MonoBehaviour
{
    public Texture2D idle1;
    public Texture2D idle2;
    public Texture2D win;
    bool ani;
    float delay = 0.5f;
    bool mansae;
    int mc = 3;
    void Start()
    {

    }

    void Mansae()
    {
        mansae = true;
    }
    void Update()
    {
        delay -= Time.deltaTime;
        if (delay <= 0)
        {
            if (ani)
            {
                ani = false;
                if (mansae || GameMain.lose)
                {
                    this.gameObject.GetComponent<Sprite>().texture2D = win;
                }
                else
                {
                    this.gameObject.GetComponent<Sprite>().texture2D = idle2;
                }
                this.gameObject.SendMessage("Awake");
                // mc counts win frames. With mc = 3 the celebration shows win three times, about 3
                // seconds at 0.5 seconds per frame, before it reverts to idle2.
                if (mansae)
                {
                    mc -= 1;
                    if (mc == 0)
                    {
                        mansae = false;
                        mc = 3;
                    }

                }
            }
            else
            {
                ani = true;
                this.gameObject.GetComponent<Sprite>().texture2D = idle1;
                this.gameObject.SendMessage("Awake");
            }
            delay = 0.5f;
        }
    }
}

/*
 * Removes a trail dot based on the projectile it was given through Setf and on ThrowStone's shared
 * viewBall and lineDestroy.
 */
using UnityEngine;

public class ballLineDestroy : MonoBehaviour
{
    GameObject fobj;
    bool scd;
    void Setf(GameObject obj)
    {
        fobj = obj;
    }


    void Update()
    {
        if (this.gameObject.tag == "eballLine" || scd)
        {
            if (fobj == null)
            {
                Destroy(this.gameObject);
            }
        }
        else if (fobj == null && ThrowStone.lineDestroy )
        {
            Destroy(this.gameObject);
        }
        else if (fobj != null && ThrowStone.viewBall != fobj)
        {
            if (fobj.name == "weapon_kite(Clone)")
            {
                if (fobj.GetComponent<kite>().bomb == null)
                {
                    Destroy(this.gameObject);
                }
            }
            else
            {
                // Latches once a newer projectile has replaced this owner, so from then on the dot
                // lasts only as long as its owner.
                scd = true;
            }

        }
    }
}

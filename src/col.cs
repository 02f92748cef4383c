/*
 * Destroys any obstacle that collides with this object while it is above Barrier.barY.
 */
using UnityEngine;

public class col : MonoBehaviour
{
    void OnCollisionEnter(Collision hit)
    {
        if (hit.transform.tag == "obstacle")
        {
            if (hit.transform.position.y > Barrier.barY)
            {
                Destroy(hit.gameObject);
            }
        }

    }
}

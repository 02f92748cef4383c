using UnityEngine;

/// <summary>
/// The boomerang's direction object. Bomb5 keeps it on the boomerang and, on a tap, sends it click;
/// it then faces the point under the pointer, in the plane of play, and Bomb5 pushes the boomerang
/// along its forward.
/// </summary>
public class booVector : MonoBehaviour {

	void click () {
		// The world is seen through the game camera; the plane of play is the one the object is in.
		Ray ray = GameObject.FindGameObjectWithTag("Mcam").camera.ScreenPointToRay(Input.mousePosition);
		Vector3 point = ray.GetPoint((transform.position.z - ray.origin.z) / ray.direction.z);
		Vector3 dir = new Vector3(point.x - transform.position.x, point.y - transform.position.y, 0);
		if(dir != Vector3.zero)
		{
			transform.rotation = Quaternion.LookRotation(dir, Vector3.forward);
		}
	}
}

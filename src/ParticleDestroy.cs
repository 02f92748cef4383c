/*
 * Destroys its object btime seconds after it wakes.
 */
using UnityEngine;

public class ParticleDestroy : MonoBehaviour {
	
	public float btime =1;
	//Time parctile Destroy about
	void Awake ()
	{
		Invoke("ParticleDes",btime);
	}
	
	void ParticleDes()
	{
		Destroy(gameObject);
	}
}

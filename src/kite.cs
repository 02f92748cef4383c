/*
 * A swinging kite that carries a bomb. Seting stores the line object and forwards it to the bomb
 * as Bomb6. A click that misses the layer mask while Joystick.isRay is off releases the bomb:
 * gravity on, unparented, and the line's Bomb6 isBomb set. An extra push is added when kiteMove is
 * true and the swing is not falling. A collision releases the bomb if needed and destroys the
 * kite.
 */
using UnityEngine;

public class kite : MonoBehaviour {

	public LayerMask layer;	
	public GameObject bombRote;
	public GameObject bomb;
	[HideInInspector]
	public GameObject line;
	
	float rote;
	float oldr;
	
	bool start;
	bool low;
	
	int x =1;
	
	void Seting(GameObject obj)
	{
		line =obj;
		bomb.SendMessage("Bomb6",obj);
	}
	// Use this for initialization
	void Start () {
		transform.Rotate(-45,-52,144);
		
		oldr = bombRote.transform.rotation.z;
		
	}
	
	void FixedUpdate () {
	
		// rote climbs or falls by deltaTime and flips direction at magnitude 1.5, so the per-step
		// turn oscillates and the bomb swings back and forth.
		rote += Time.deltaTime*x;
		bombRote.transform.Rotate(0,0,rote);
		if(Mathf.Abs(rote)>=1.5f)
		{
			x = x*-1;
		}
		
		// low is true while the swing's |z| shrinks; equal values leave it unchanged.
		if(Mathf.Abs(bombRote.transform.rotation.z)-Mathf.Abs(oldr) <0)
		{
			low =true;	
		}
		else if(Mathf.Abs(bombRote.transform.rotation.z)-Mathf.Abs(oldr) >0)
		{
			low = false;	
		}
		
		oldr  = bombRote.transform.rotation.z;
	
		// Losing the line removes the kite.
		if(line ==null)
		{
			Destroy(gameObject);
			return;
		}
		if(Input.GetMouseButton(0) && !start)
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			
			
			if(Physics.Raycast(ray ,Mathf.Infinity, layer))
			{
			
			}
			else if(!Joystick.isRay)
			{
				start =true;
				bomb.rigidbody.useGravity =true;
				
				bomb.transform.parent =null;
				if(line.GetComponent<Bomb6>().kiteMove&& !low)
				{
				bomb.rigidbody.AddForce(bomb.transform.forward*-100);
				bomb.rigidbody.AddForce(Vector3.right*100);
				}
				line.GetComponent<Bomb6>().isBomb =true;
				
			}
		}
	}
	void OnCollisionEnter(Collision hit)
	{
		if(!start)
		{
			bomb.rigidbody.useGravity =true;
			bomb.rigidbody.AddForce(Vector3.right*20);
			bomb.transform.parent =null;
			line.GetComponent<Bomb6>().isBomb =true;
		}
		Destroy(gameObject); 
	}
}

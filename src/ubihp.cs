/*
 * Tracks the player's three hit points in a static field reset by Start. It forwards single
 * touches to whatever object they hit. Clicking this object triggers the Mansae and War messages
 * unless GameBGM.warS is on. Enemy balls cost one point each and turn the matching icon red.
 */
using UnityEngine;

public class ubihp : MonoBehaviour {
	
	public LayerMask layer;
	
	public GameObject hp1;
	
	public GameObject hp2;
	public GameObject hp3;
	
	public static int hp =3;
	public Texture red;
	
	
	public Camera cam;
	
	void OnMouseDown()
	{
		if(!GameBGM.warS)
		{
			GameObject.FindGameObjectWithTag("ubi").SendMessage("Mansae");
			GameObject.FindGameObjectWithTag("GameManager").SendMessage("War");
		}
	}
	
	void Update()
	{
		// Raycasting a single touch with no layer mask sends OnMouseDown to whatever is hit,
		// including this object.
		if (Input.touchCount == 1)
		{
			RaycastHit hitInfo =new RaycastHit();
			Ray ray = cam.ScreenPointToRay(Input.GetTouch(0).position);
			bool hit = Physics.Raycast(ray, out hitInfo);
			if(hit)
			{
				hitInfo.transform.SendMessage("OnMouseDown");
			}
		}
		
		
		
		// This is checked every frame, so at zero hp lose stays set and the weapon style is
		// cleared repeatedly.
		if(hp ==0)
		{
			GameMain.lose =true;
			GameOption.WeaponStyle = string.Empty;
		}
	}
	
	void OnCollisionEnter (Collision hit)
	{
		if(hit.transform.tag =="obstacle")
		{
			// Only obstacles above Barrier.barY are removed on contact; lower ones stay.
			if(hit.transform.position.y>Barrier.barY)
			{
				Destroy(hit.gameObject);
			}	
		}
		
		if(!Barrier.barrier)
		{
			if (hit.transform.tag == "eball")
			{
				if (Barrier.Bredy)
				{
					// Icons go red from hp3 down to hp1, and hits at zero change nothing.
					if (hp == 3)
					{
						hp = 2;
						hp3.renderer.material.mainTexture = red;
						
					}
					else if (hp == 2)
					{
						hp = 1;
						hp2.renderer.material.mainTexture = red;
					}
					else if (hp == 1)
					{
						hp = 0;
						hp1.renderer.material.mainTexture = red;
					}
				}
			}
			
			
			
		}
		
		
	}
	
	// Use this for initialization
	void Start () {
		hp =3;
		
		
	}
	
	
	
}

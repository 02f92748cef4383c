/*
 * Drives the character sprite. While Joystick.isRay is on it shows attack1, and on release it
 * switches to attack2. After that it alternates every 0.5 seconds between idle1 and a second
 * frame. That frame is win when Mansae was received or GameMain.win is set, else idle2. Awake is
 * resent after each texture change.
 */
using UnityEngine;

public class ubiani : MonoBehaviour {

	
	public Texture2D idle1;
	public Texture2D idle2;
	public Texture2D win;
	public Texture2D attack1;
	public Texture2D attack2;
	
	bool ani;
	bool mansae;
	
	float delay =0.5f;
	
	int mc =3;
	// Use this for initialization
	void Start () {
		
		
	}
	void Mansae()
	{
		mansae =true;	
	}
	// Update is called once per frame
	void Update () {
		if(Joystick.isRay)
		{
			if(gameObject.GetComponent<Sprite>().texture2D!=attack1)
			{
				gameObject.GetComponent<Sprite>().texture2D=attack1;
				gameObject.SendMessage("Awake");
			}
		}
		else if(!Joystick.isRay)
		{
			
			if(gameObject.GetComponent<Sprite>().texture2D==attack1)
			{
				gameObject.GetComponent<Sprite>().texture2D=attack2;
				gameObject.SendMessage("Awake");
			}
			
			
			delay -=Time.deltaTime;
			if(delay<=0)
			{
				if(ani)
				{
					ani =false;	
					if(mansae ||GameMain.win)
					{
					gameObject.GetComponent<Sprite>().texture2D=win;
					}
					else
					{
						gameObject.GetComponent<Sprite>().texture2D=idle2;
					}
					gameObject.SendMessage("Awake");
					
					// mc counts the win frames: after three of them mansae clears and the counter
					// resets to 3 for the next Mansae.
					if(mansae)
					{
						mc--;
						if(mc==0)
						{
							mansae =false;
							mc=3;
						}
					}
				}
				else
				{
					ani =true;	
					
					gameObject.GetComponent<Sprite>().texture2D=idle1;
					gameObject.SendMessage("Awake");
				}
				delay =0.5f;	
			}	
		}
	}
}

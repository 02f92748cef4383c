/*
 * Animates a burner sprite by cycling m01, m02, m03, m04 and back to m01. The first change comes
 * after 0.1 seconds and later changes every 0.5 seconds. Awake is sent after each change. Gasock
 * stops the cycle, enlarges the scale and resends Awake if the sprite is on m01. If the texture is
 * none of the four, it stays unchanged, but Awake is still sent.
 */
using UnityEngine;

public class missleburner : MonoBehaviour {

	public Texture2D m01;
	public Texture2D m02;
	public Texture2D m03;
	public Texture2D m04;

	bool g;

	float delay =0.1f;
	// Use this for initialization
	void Start () {
			
	}
	
	void Gasock() 
	{
			transform.localScale = new Vector3(7,8,1);
			g = true;
			if(gameObject.GetComponent<Sprite>().texture2D==m01)
			{
				gameObject.SendMessage("Awake");
			}
	}
	
	
	
	
	void Update () 
	{
		if(!g)
		{
			delay -=Time.deltaTime;
			if(delay<=0)
			{
				if(gameObject.GetComponent<Sprite>().texture2D==m01)
				{
					gameObject.GetComponent<Sprite>().texture2D=m02;
					
				}
				else if(gameObject.GetComponent<Sprite>().texture2D==m02)
				{
					gameObject.GetComponent<Sprite>().texture2D=m03;
					
				}
				else if(gameObject.GetComponent<Sprite>().texture2D==m03)
				{
					gameObject.GetComponent<Sprite>().texture2D=m04;
					
				}
				else if(gameObject.GetComponent<Sprite>().texture2D==m04)
				{
					gameObject.GetComponent<Sprite>().texture2D=m01;
					
				}
				
				gameObject.SendMessage("Awake");
				delay =0.5f;	
			}	
		}
	}
}

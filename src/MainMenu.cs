/*
 * Draws the animated title screen. Update advances a rotation angle, swings a scale between
 * mainBackScale and 1, and toggles a blink every half second. OnGUI layers three full-screen
 * backdrops, rotating and scaling only the middle one. It shows the tap prompt on alternate
 * blinks, places link and action buttons, and draws a full-screen button that loads the Select
 * scene.
 */
using UnityEngine;

/*-------------UI Button to touch Start----------*/
/* On MainMenu scene, touch any point then you  */
/* can move to StageSelect scene.               */
/*----------------------------------------------*/

public class MainMenu : MonoBehaviour 
{
	
	GUIStyle backgroundStyle1 = new GUIStyle();
	GUIStyle backgroundStyle2 = new GUIStyle();
	GUIStyle backgroundStyle3 = new GUIStyle();
	GUIStyle clickStyle = new GUIStyle();
	GUIStyle buttonst = new GUIStyle();
	GUIStyle kakaos = new GUIStyle();
	GUIStyle freeCharges = new GUIStyle();
	
	public Texture2D backdrop1;
	public Texture2D backdrop2;
	public Texture2D backdrop3;
	public Texture2D kakao;
	public Texture2D freeCharge;
	bool alpha;
	/// <summary>
	/// Seconds left until the prompt's visibility toggles.
	/// </summary>
	float alphaT =0.5f;
	public Texture2D click;
	float backRote;
	public float mainBackScale = 0.7f;
	/// <summary>
	/// backT scales the middle backdrop; backS is true while it is shrinking.
	/// </summary>
	float backT =1;
	bool backS =true;
	public float mainBackSpeed = 0.5f;
	public bool isRote = true;
	public float roteSpeed = 10f;
	public float touchScrX =0.3f;
	public float touchScrY =0.1f;
	public float touchScrPosY =0.2f;
	/*-----------------------------------------*/
	/* Get Texture file and change to GUIStyle */
	/*-----------------------------------------*/
	void Start ()
	{
		backgroundStyle1.normal.background = backdrop1;
		backgroundStyle2.normal.background = backdrop2;
		backgroundStyle3.normal.background = backdrop3;
		clickStyle.normal.background = click;
		kakaos.normal.background = kakao;
		freeCharges.normal.background = freeCharge;
	}
	/*-----------------------------------------*/
	/* The background motion function          */
	/*-----------------------------------------*/
	void Update()
	{
		if(isRote)
		{
			backRote += Time.deltaTime * roteSpeed;
		}
		alphaT -= Time.deltaTime;
		if(backS)
		{
			backT -= Time.deltaTime * mainBackSpeed;
			// Example: at speed 0.5 and scale 0.7, shrinking from 1 takes 0.6 s and growing back
			// takes another 0.6 s.
			if(backT <= mainBackScale)
			{
				backS =false;
			}
		}
		else if(!backS)
		{
			backT += Time.deltaTime * mainBackSpeed;
			if(backT >= 1)
			{
				backS=true;
			}
		}
		
		if(alphaT <= 0)
		{
			if(alpha)
			{
				alpha = false;
			}else
			{
				alpha = true;
			}
			alphaT = 0.5f;
		}
	}
	
	/*----------Main Menu UI Buttons-----------*/
		void OnGUI()
		{
		
			// Nothing is drawn while the logo flag is set.
			if(RentanixLogo.isLogo)
				return;
			
		GUI.depth =1;
		GUI.Label(new Rect(0, 0, Screen.width, Screen.height), "", backgroundStyle1);
		// Rotating by -backRote and then back by +backRote confines the rotation to the middle
		// backdrop label.
		GUIUtility.RotateAroundPivot(-backRote, new Vector2(Screen.width/2, Screen.height/2));
		// The rect stays centred: at backT 0.8 it covers 80% of each dimension, inset 10% on each
		// side.
		GUI.Label(new Rect(Screen.width/2-Screen.width/2*backT, Screen.height/2-Screen.height/2*backT, Screen.width*backT, Screen.height*backT), "", backgroundStyle2);
		GUIUtility.RotateAroundPivot(backRote, new Vector2(Screen.width/2, Screen.height/2));
		GUI.Label(new Rect(0, 0, Screen.width, Screen.height), "", backgroundStyle3);
		if(!alpha)
		{
			// The prompt is touchScrX of the width, centred, with its top touchScrPosY of the
			// height above the bottom edge.
			GUI.Label(new Rect(Screen.width/2-Screen.width*touchScrX/2f, Screen.height-Screen.height*touchScrPosY, Screen.width*touchScrX, Screen.height*touchScrY),"", clickStyle);
		}
		
		// Square buttons, each 15% of the screen height, are stacked at the left edge and forward
		// by method name to the GameManager object.
		if(GUI.Button(new Rect(0,0,0.15f*Screen.height,0.15f*Screen.height), "",kakaos))
		{
			GameObject.FindGameObjectWithTag("GameManager").SendMessage("Kakao");
		}
		if(GUI.Button(new Rect(0,0.15f*Screen.height,0.15f*Screen.height,0.15f*Screen.height),"",freeCharges))
		{
			GameObject.FindGameObjectWithTag("GameManager").SendMessage("FreeCharges");
		}
		
		if(GUI.Button(new Rect(Screen.width*0.79f,Screen.height*0.6f,Screen.width/6,Screen.height/10)
			  , "", buttonst))
		{
			Application.OpenURL("http://www.developer.example/index.asp");
		}
		if(GUI.Button(new Rect(Screen.width*0.79f,Screen.height*0.75f,Screen.width/6,Screen.height/10)
			  , "", buttonst))
		{
			Application.OpenURL("http://www.publisher.example");
		}
		// Covers the whole screen. The GameOption statics are set before LoadLevel so the Select
		// scene sees them.
		if(GUI.Button(new Rect(0,0, Screen.width, Screen.height), "", buttonst))
		{
			GameOption.option_open = false;
			GameOption.sceneChange =true;
			Application.LoadLevel("Select");
		}
	}
}

using UnityEngine;

/*-------------Logo scene----------------------*/
/* Shows the logo for a moment when the game    */
/* starts, then clears isLogo and moves to the  */
/* MainMenu scene.                              */
/*----------------------------------------------*/

public class RentanixLogo : MonoBehaviour 
{
	// True until the logo has been shown once.
	public static bool isLogo = true;
	
	GUIStyle logoStyle = new GUIStyle();
	public Texture2D logo;
	public float logoTime = 2f;
	
	void Start ()
	{
		logoStyle.normal.background = logo;
	}
	
	void Update ()
	{
		logoTime -= Time.deltaTime;
		if(logoTime <= 0 && isLogo)
		{
			isLogo = false;
			Application.LoadLevel("MainMenu");
		}
	}
	
	void OnGUI ()
	{
		GUI.Label(new Rect(0, 0, Screen.width, Screen.height), "", logoStyle);
	}
}

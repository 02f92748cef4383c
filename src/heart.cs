/*
 * Keeps a heart count in PlayerPrefs. On first run it saves today's date as a yyMMdd integer, 20
 * hearts and Hour -1. Below 20 hearts, a later date refills to 20. When an Hour is stored and
 * hearts are under 10, a later hour of the day refills to 10. OnGUI draws the icon and count only
 * when the GameManager's VelneDex has heartsys on and the loaded level index is above 1.
 */
using UnityEngine;

public class heart : MonoBehaviour {
	
	public Texture2D ht;	
	public GUIStyle heartfont;
	
	void Update()
	{
		if(!PlayerPrefs.HasKey("Date"))
		{
			// yyMMdd puts year, month and day digits in order, so a later day gives a larger
			// integer.
			PlayerPrefs.SetInt("Date", int.Parse(System.DateTime.Now.ToString("yyMMdd")));
			PlayerPrefs.SetInt("ht", 20);
			PlayerPrefs.SetInt("Hour",-1);
			
		}
		if(PlayerPrefs.GetInt("ht")<20)
		{	
			if(PlayerPrefs.GetInt("Date")<int.Parse(System.DateTime.Now.ToString("yyMMdd")))
			{
				PlayerPrefs.SetInt("Hour",-1);
				PlayerPrefs.SetInt("ht", 20);
				PlayerPrefs.SetInt("Date", int.Parse(System.DateTime.Now.ToString("yyMMdd")));
			}
		}
		
		if(PlayerPrefs.GetInt("Hour") > -1 && PlayerPrefs.GetInt("ht")<10)
			{
				
				// HH yields 00 to 23, so this refill compares hours within the day only.
				if(PlayerPrefs.GetInt("Hour") < int.Parse(System.DateTime.Now.ToString("HH")))
				{
					PlayerPrefs.SetInt("Hour", -1);
					PlayerPrefs.SetInt("ht", 10);
				}
			}
	
	}
	
	
	void OnGUI()
	{
		GUIStyle ht = new GUIStyle();
		ht.normal.background = this.ht;
		
		
		if(GameObject.FindGameObjectWithTag("GameManager").GetComponent<VelneDex>().heartsys && Application.loadedLevel > 1)
		{
		
			GUI.Label(new Rect(Screen.width*0.03f,Screen.height*0.15f,Screen.width*0.05f,Screen.width*0.05f),  string.Empty, ht);
			GUI.Label(new Rect(Screen.width*0.03f +Screen.width*0.05f,Screen.height*0.15f,Screen.width*0.1f,Screen.width*0.05f), PlayerPrefs.GetInt("ht").ToString(), heartfont);
		}
	
	}
}

using UnityEngine;
using System.Collections;

public class AdGUI : MonoBehaviour {
	WWW www;
	Texture2D txt;
	public string url = "http://www.publisher.example/index.html";
	public string txtUrl = "http://www.publisher.example/images/top.jpg";
	
	IEnumerator Start ()
	{
		// The banner texture is fetched only while the paid flag is not "ok"; paid players make no
		// request.
		if(PlayerPrefs.GetString("buyed") != "ok")
		{
			www = new WWW(txtUrl);
			yield return www;
			txt = www.texture;
			// Assumes an object tagged GameManager carrying VelneDex already exists when the
			// download finishes.
			GameObject.FindGameObjectWithTag("GameManager").GetComponent<VelneDex>().adst.normal.background = txt;
			GameObject.FindGameObjectWithTag("GameManager").GetComponent<VelneDex>().url = url;
		}	
	}
}

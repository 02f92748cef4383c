/*
 * Sets this object's material texture at wake-up from the name of the texture on the bg object's
 * Sprite component, so each of the six named backgrounds gets its own ground texture.
 */
using UnityEngine;

public class Ground : MonoBehaviour {
	
	public Texture f1;
	public Texture f2;
	public Texture f3;
	public Texture f4;
	public Texture f5;
	public Texture f6;
	public GameObject bg;
	string bgn;
	
	void Awake () {
		bgn = bg.GetComponent<Sprite>().texture2D.name;
		// A name outside the six cases leaves the material's current texture in place.
		switch(bgn)
		{
			case "img_bg01":
				gameObject.renderer.material.mainTexture = f1;
				break;
			case "img_bg02":
				gameObject.renderer.material.mainTexture = f2;
				break;
			case "img_bg03":
				gameObject.renderer.material.mainTexture = f3;
				break;
			case "img_bg04":
				gameObject.renderer.material.mainTexture = f4;
				break;
			case "img_bg05":
				gameObject.renderer.material.mainTexture = f5;
				break;
			case "img_bg06":
				gameObject.renderer.material.mainTexture = f6;
				break;
		}
	}
}

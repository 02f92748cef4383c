using UnityEngine;

/// <summary>
/// Shows one texture on the object's renderer. Scripts that change texture2D send Awake again to
/// put the new texture on.
/// </summary>
public class Sprite : MonoBehaviour {

	public Texture2D texture2D;

	void Awake () {
		renderer.material.mainTexture = texture2D;
	}
}

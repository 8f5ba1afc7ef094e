/*
 * Redraws the object's GUITexture through OnGUI at a configurable depth, using the pixel inset's
 * size and x, with y set to minus the height minus the inset y.
 */
using UnityEngine;

[System.Serializable]
public class GUIOnTop : MonoBehaviour {
	Texture2D tex;
	float hSbarValue;
	public int depth;
	
	// Use this for initialization
	public virtual void Start () 
	{
		// The texture is cached here, so a texture swapped in later is not drawn.
		tex = (Texture2D)transform.guiTexture.texture;
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
	}
	
	public virtual void OnGUI()
	{
		GUI.depth = depth;
		GUI.DrawTexture( new Rect( transform.guiTexture.pixelInset.x, -1*transform.guiTexture.pixelInset.height-transform.guiTexture.pixelInset.y, transform.guiTexture.pixelInset.width,transform.guiTexture.pixelInset.height ), tex );
	}
}

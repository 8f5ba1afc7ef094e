/*
 * Scales a GUIText's font size and pixel offset once at start from a 960x640 layout. The font
 * follows screen width only, so fontSize 50 on a 1920-wide screen becomes 100.
 */
using UnityEngine;

[System.Serializable]
public class GUITextManager : MonoBehaviour {
	public GUIText gui;
	public float factorX;
	public float factorY;
	public float offsetX;
	public float offsetY;
	public int fontSize = 50;
	
	private Rect newPosition;
	// Use this for initialization
	public virtual void Start () {
		// texture 960*640
		gui.fontSize = (int) Mathf.Round (fontSize * Screen.width/960f);
		Vector2 offset = gui.pixelOffset;
		offset.x = offset.x + offsetX*Screen.width/960f;
		offset.y = offset.y + offsetY*Screen.height/640f;
		gui.pixelOffset = offset;
		
	
	}
	
	public virtual void OnGUI () {
	}
}

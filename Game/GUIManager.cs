/*
 * Resizes and places a GUITexture once at start, scaling sizes authored for a 960x640 layout to
 * the current screen. With stretch, width and height scale separately; otherwise both follow
 * screen width, or screen height when stretchAccording2Height is set. OnGUI only sets GUI.depth to
 * 1.
 */
using UnityEngine;

[System.Serializable]
public class GUIManager : MonoBehaviour {
	public GUITexture gui;	
	public int textureWidth = 128;
	public int textureHeight = 128;
	public int maxWidth = 2000;
	public int maxHeight = 2000;
	public float factorX;
	public float factorY;
	public float offsetX;
	public float offsetY;
	public bool stretch = true;
	public bool stretchAccording2Height;
	public bool centerGUI = false;
	
	private Rect newPosition;
	// Use this for initialization
	public virtual void Start () {
		// texture 960*640
		//the ratio of 960/640 is 1.5; but 1920/1280 is also 1.5
		//http://forum.unity3d.com/threads/12970-How-to-adapt-GUI-for-different-resolutions-%28fonts%2C-buttons%2C-textures%2C-etc.%29-(SOLVED-%3D-Use-top-Down-approach)
		Rect inset = gui.pixelInset;
		if(stretch){
			// For example, on a 1920x1080 screen the 128 defaults give width 256 and height 216.
			inset.width = textureWidth*Screen.width/960f;
			inset.height = textureHeight*Screen.height/640f;
		} else if(!stretchAccording2Height){
	 		inset.width = textureWidth*Screen.width/960f;
			inset.height = textureHeight*Screen.width/960f;
		}else {
			inset.width = textureWidth*Screen.height/640f;
			inset.height = textureHeight*Screen.height/640f;
		}
		// Only width is tested, and when it exceeds maxWidth both sides are replaced by maxWidth
		// and maxHeight, whatever the height was.
		if(inset.width > maxWidth){
			inset.width = maxWidth;
			inset.height = maxHeight;
		}
		if(! centerGUI){
			inset.x = inset.x + offsetX*Screen.width/960f;
			inset.y = inset.y + offsetY*Screen.height/640f;
		} else {
			// Centered mode ignores the existing x and puts the left edge at half the screen
			// width, less half the scaled offsetX.
			inset.x = (Screen.width/2f-offsetX*Screen.width/960f/2);
			inset.y = inset.y + offsetY*Screen.height/640f;
		}
		gui.pixelInset = inset;
		newPosition = gui.pixelInset;
	}
	
	public virtual void OnGUI () {
		GUI.depth = 1;

	}
}

/*
 * Scales and offsets a GUITexture once at start from the 960x640 layout, without size caps or
 * centering. It then calls updatePostion on the Joystick component of the object named
 * RightJoystick.
 */
using UnityEngine;

[System.Serializable]
public class SetLeftJoyStickPosition : MonoBehaviour {
	public GUITexture gui;
	
	public int textureWidth = 128;
	public int textureHeight = 128;
	public  float factorX;
	public  float factorY;
	public float offsetX;
	public float offsetY;
	public bool stretch = true;
	
	// Use this for initialization
	public virtual void Start () {
		// texture 960*640
		//the ratio of 960/640 is 1.5; but 1920/1280 is also 1.5
		//http://forum.unity3d.com/threads/12970-How-to-adapt-GUI-for-different-resolutions-%28fonts%2C-buttons%2C-textures%2C-etc.%29-(SOLVED-%3D-Use-top-Down-approach)
		Rect inset = gui.pixelInset;
		if(stretch){
			inset.width = textureWidth*Screen.width/960f;
			inset.height = textureHeight*Screen.height/640f;
		} else{
	 		inset.width = textureWidth*Screen.width/960f;
			// Without stretch, both sides scale by width, which keeps the aspect; for example, 128
			// on a 1136-wide screen gives about 151.5 square.
			inset.height = textureHeight*Screen.width/960f;
		}
		
		inset.x = inset.x + offsetX*Screen.width/960f;
		inset.y = inset.y + offsetY*Screen.height/640f;
		gui.pixelInset = inset;
		
		// GameObject.Find matches by name, so without an active object named RightJoystick
		// carrying a Joystick component, this line throws.
		Joystick js1 = (Joystick)GameObject.Find("RightJoystick").GetComponent("Joystick");
		js1.updatePostion();
	}
}

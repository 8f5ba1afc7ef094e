/*
 * Draws img as a square, one screen-height wide, centred on the screen and placed behind GUI that
 * has a lower depth.
 */
using UnityEngine;

/// Draws the background image centered on the screen.

[System.Serializable]
public class ExampleDisplayBackgroundImg /* "example_3D_background.js" */ : MonoBehaviour {

	public Texture2D img;

	public virtual void OnGUI ()  {
		if (img) {
			GUI.depth = 100;
			var matAngle = Quaternion.identity;
			matAngle.eulerAngles = new Vector3 (0, 0, 0);
			var matPos = new Vector3 (Mathf.Round ((Screen.width * 0.5f)), Mathf.Round ((Screen.height * 0.5f)), 0);
			GUI.matrix = Matrix4x4.TRS (matPos, matAngle, Vector3.one);
			// The matrix puts the origin at screen centre, so a 600-pixel-high screen draws 600 by
			// 600 from -300.
			GUI.DrawTexture (new Rect ((-0.5f * Screen.height), (-0.5f * Screen.height), (Screen.height * 1), (Screen.height * 1)), img);
		}
	}
}

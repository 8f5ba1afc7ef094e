// Stand-in for the rotating image plug-in: draws a texture turned by matrixAngle around its centre.
using UnityEngine;

public class ImageDisplay : MonoBehaviour
{
	public Texture2D texture;
	public Rect rect = new Rect(0, 0, 128, 128);	// GUI coordinates, origin top left
	public float matrixAngle;

	public virtual void OnGUI ()
	{
		if (!texture) return;
		var centre = new Vector3(rect.x + rect.width * 0.5f, rect.y + rect.height * 0.5f, 0);
		GUI.matrix = Matrix4x4.TRS(centre, Quaternion.Euler(0, 0, matrixAngle), Vector3.one);
		GUI.DrawTexture(new Rect(-rect.width * 0.5f, -rect.height * 0.5f, rect.width, rect.height), texture);
		GUI.matrix = Matrix4x4.identity;
	}
}

/*
 * Follows one finger that began on the GUITexture and turns its offset from the texture's stored
 * screen centre into position, dividing each axis by half the rest width or height and clamping it
 * to -1..1, while sliding the texture's inset by the same amount. The rest inset and centre are
 * read at Start and must be read again through updatePostion after the texture moves. Once that
 * finger ends, is cancelled or disappears, ResetJoystick puts the texture and position back.
 */
using UnityEngine;

[System.Serializable]
public class Joystick : MonoBehaviour
{
	// -1..1 each way, from the centre of the joystick's rest place.
	public Vector2 position;
	
	private GUITexture gui;
	private Rect defaultRect;
	private Vector2 guiCenter;
	/// <summary>
	/// -1 means no finger is held, and a new finger is taken only while it is -1.
	/// </summary>
	private int lastFingerId = -1;
	
	public virtual void Start ()
	{
		updatePostion();
	}
	
	// Reads the rest place again, after the layout scripts moved the texture.
	public virtual void updatePostion ()
	{
		gui = (GUITexture)GetComponent(typeof(GUITexture));
		defaultRect = gui.pixelInset;
		guiCenter = gui.GetScreenRect().center;
	}
	
	public virtual void ResetJoystick ()
	{
		gui.pixelInset = defaultRect;
		lastFingerId = -1;
		position = Vector2.zero;
	}
	
	public virtual void Update ()
	{
		bool isHeld = false;
		for (int i = 0; i < Input.touchCount; i++) {
			Touch touch = Input.GetTouch(i);
			if (lastFingerId == -1 && touch.phase == TouchPhase.Began && gui.HitTest(touch.position))
				lastFingerId = touch.fingerId;
			if (touch.fingerId != lastFingerId)
				continue;
			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
				break;
			isHeld = true;
			float halfWidth = defaultRect.width / 2;
			float halfHeight = defaultRect.height / 2;
			// With a 100 px wide rest rect, halfWidth is 50: a touch 25 px right of centre gives
			// 0.5 and moves the inset 25 px, while 80 px right gives 1.6, clamped to 1, so the
			// inset stops 50 px over.
			position.x = Mathf.Clamp((touch.position.x - guiCenter.x) / halfWidth, -1, 1);
			position.y = Mathf.Clamp((touch.position.y - guiCenter.y) / halfHeight, -1, 1);
			Rect inset = defaultRect;
			inset.x += position.x * halfWidth;
			inset.y += position.y * halfHeight;
			gui.pixelInset = inset;
		}
		if (!isHeld && lastFingerId != -1)
			ResetJoystick();
	}
}

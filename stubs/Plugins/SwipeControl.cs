// Stand-in for the swipe control plug-in: a horizontal touch swipe inside a screen rect moves a value in whole steps.
using UnityEngine;

public class SwipeControl : MonoBehaviour
{
	public bool skipAutoSetup;
	public bool clickEdgeToSwitch = true;
	public float partWidth = 200;	// pixels swiped for one step
	public int maxValue = 3;
	public int startValue;
	public float currentValue, smoothValue;
	public float smoothSpeed = 10;
	public Rect mouseRect, leftEdgeRect, rightEdgeRect;	// GUI coordinates, origin top left

	int finger = -1;
	float touchStartX, valueAtTouch;
	bool moved;

	// The GUI matrix of the control: its origin at the screen centre.
	public Matrix4x4 matrix {
		get { return Matrix4x4.TRS(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0), Quaternion.identity, Vector3.one); }
	}

	public virtual void Start ()
	{
		if (!skipAutoSetup) Setup();
	}

	public void SetMouseRect (Rect rect) { mouseRect = rect; }

	public void CalculateEdgeRectsFromMouseRect ()
	{
		float w = mouseRect.width * 0.25f;
		leftEdgeRect = new Rect(mouseRect.x, mouseRect.y, w, mouseRect.height);
		rightEdgeRect = new Rect(mouseRect.x + mouseRect.width - w, mouseRect.y, w, mouseRect.height);
	}

	public void Setup ()
	{
		if (mouseRect.width <= 0 || mouseRect.height <= 0) mouseRect = new Rect(0, 0, Screen.width, Screen.height);
		CalculateEdgeRectsFromMouseRect();
		currentValue = smoothValue = startValue;
	}

	public virtual void Update ()
	{
		bool seen = false;
		for (int i = 0; i < Input.touchCount; i++) {
			var t = Input.GetTouch(i);
			var gui = new Vector2(t.position.x, Screen.height - t.position.y);
			if (finger < 0 && t.phase == TouchPhase.Began && mouseRect.Contains(gui)) {
				finger = t.fingerId;
				touchStartX = t.position.x;
				valueAtTouch = currentValue;
				moved = false;
			}
			if (t.fingerId != finger) continue;
			seen = true;
			if (t.phase == TouchPhase.Began) continue;
			moved |= t.phase == TouchPhase.Moved || t.position.x != touchStartX;
			// A swipe to the left brings the next step in.
			if (moved) currentValue = Mathf.Clamp(valueAtTouch - (t.position.x - touchStartX) / partWidth, 0, maxValue);
			if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) {
				finger = -1;
				if (moved) currentValue = Mathf.Round(currentValue);
				else if (clickEdgeToSwitch && leftEdgeRect.Contains(gui)) currentValue = Mathf.Max(0, Mathf.Round(currentValue) - 1);
				else if (clickEdgeToSwitch && rightEdgeRect.Contains(gui)) currentValue = Mathf.Min(maxValue, Mathf.Round(currentValue) + 1);
			}
		}
		if (finger >= 0 && !seen) { finger = -1; currentValue = Mathf.Round(currentValue); }
		smoothValue = Mathf.Abs(currentValue - smoothValue) < 0.001f ? currentValue : Mathf.Lerp(smoothValue, currentValue, Time.deltaTime * smoothSpeed);
	}
}

// The same control placed on a 3D object, which turns with its smoothValue.
public class SwipeControlFor3D : SwipeControl {}

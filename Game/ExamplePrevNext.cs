/*
 * Draws Previous and Next buttons that step the swipe control's currentValue by one, each disabled
 * at its end of the range.
 */
using UnityEngine;

/// This script shows how to create prev and next buttons

[System.Serializable]
public class ExamplePrevNext /* "swipe_control_prev_next.js" */ : MonoBehaviour {

	public SwipeControl swipeCtrl;

	public virtual void Awake ()  {
		if (!swipeCtrl)
			swipeCtrl = (SwipeControl)GetComponent ("SwipeControl");
	}

	public virtual void OnGUI ()  {
		// Button rectangles are in the control's matrix space, so they move and scale with it.
		GUI.matrix = swipeCtrl.matrix;
		if ((swipeCtrl.currentValue) == 0)
			GUI.enabled = false;
		if ((GUI.Button (new Rect (-150, 95, 80, 30), "Previous")))
			swipeCtrl.currentValue--;
		// Re-enables the GUI so the disabled state of Previous does not carry over to Next.
		GUI.enabled = true;
		if ((swipeCtrl.currentValue) == swipeCtrl.maxValue)
			GUI.enabled = false;
		if ((GUI.Button (new Rect (70, 95, 80, 30), "Next")))
			swipeCtrl.currentValue++;
		GUI.enabled = true;
	}
}

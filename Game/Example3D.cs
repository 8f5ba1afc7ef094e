/*
 * Builds one full-width screen rectangle per SwipeControl around where its object appears on
 * screen. After half a second, it hands each rectangle to its control. Each frame it then turns
 * each object about Y to follow its control's smoothed value.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Example3D /* "example_3D.js" */ : MonoBehaviour {

	public SwipeControl[] swipeCtrl;

	private Rect[] mouseRect;

	public virtual IEnumerator Start ()  {
		mouseRect = new Rect[swipeCtrl.Length];
		var i = 0;
		while (i < swipeCtrl.Length) {
			var screenPos = Camera.main.WorldToScreenPoint (swipeCtrl[i].transform.position);
			// GUI rectangles measure y from the top, so the projected y is flipped; for example,
			// height 600 and screen y 400 give 200.
			mouseRect[i] = new Rect (screenPos.x, (Screen.height - screenPos.y), 0, 0);
			++i;
		}
		for (i = 0; i < swipeCtrl.Length; ++i) {
			// Each band reaches to the next control's y, the last reuses the previous band's
			// height, and a lone control spans the whole screen.
			if (swipeCtrl.Length > (i + 1))
				mouseRect[i].height = mouseRect[i + 1].y - mouseRect[i].y;
			else if ((i - 1) >= 0)
				mouseRect[i].height = mouseRect[i - 1].height;
			else
				mouseRect[i].height = Screen.height;
			mouseRect[i].width = Screen.width;
		}

		yield return new WaitForSeconds (0.5f);

		for (i = 0; (i) < (swipeCtrl.Length); ++i) {
			// Moves the rectangle so its centre, not its corner, sits on the projected point.
			mouseRect[i].x = (mouseRect[i].x - (mouseRect[i].width * 0.5f));
			if (mouseRect[i].x < 0)
				mouseRect[i].x = 1;
			if (mouseRect[i].width > Screen.width)
				mouseRect[i].width = (Screen.width - 2);
			mouseRect[i].y = (mouseRect[i].y - (mouseRect[i].height * 0.5f));
			swipeCtrl[i].partWidth = (Screen.width * 0.3f);
			swipeCtrl[i].maxValue = 10;
			swipeCtrl[i].SetMouseRect (mouseRect[i]);
			swipeCtrl[i].CalculateEdgeRectsFromMouseRect ();
			swipeCtrl[i].Setup ();
		}
	}

	public virtual void Update ()  {
		for (var i = 0; (i) < (swipeCtrl.Length); ++i) {
			// One unit of smoothValue is a quarter turn; for example, 2.5 gives 225 degrees.
			var smoothRot = (swipeCtrl[i].smoothValue * 90f);
			var angleVec = swipeCtrl[i].transform.eulerAngles;
			angleVec.y = smoothRot;
			swipeCtrl[i].transform.eulerAngles = angleVec;
		}
	}
}

using UnityEngine;

[System.Serializable]
public class Example3D2 /* "example_3D_2.js" */ : MonoBehaviour {

	public SwipeControlFor3D swipeCtrl;

	public virtual void Update ()  {
		// get rotation from SwipeControl and apply to whole object
		var smoothRot = (swipeCtrl.smoothValue * 90f);
		// Only Y is replaced; X and Z keep their angles.
		var angleVec = transform.eulerAngles;
		angleVec.y = smoothRot;
		transform.eulerAngles = angleVec;
	}
}

using UnityEngine;

/// This example shows you how to handle the moving of multiple 3D objects with the SwipeControl.
/// Additionally the multiple 3D objects move in Y direction depending on their X Position.
/// I use the built in "add component" functionality to add the SwipeControl component at runtime.

[System.Serializable]
public class Example3DObjects /* "example_3D_objects.js" */ : MonoBehaviour {

	public SwipeControl swipeCtrl;
	public Transform[] obj = new Transform[0];
	public float minXPos;
	public float maxXPos = 115;
	private float xDist;
	private float xDistFactor;
	private float swipeSmoothFactor = 1.0f;
	private float rememberYPos;

	public virtual void Start ()  {
		xDist = (maxXPos - minXPos);
		xDistFactor = (1f / xDist);
		if (!swipeCtrl)
			swipeCtrl = (SwipeControl)gameObject.AddComponent (typeof(SwipeControl));
		swipeCtrl.skipAutoSetup = true;
		swipeCtrl.clickEdgeToSwitch = false;
		swipeCtrl.SetMouseRect (new Rect (0, 0, Screen.width, Screen.height));
		// At least two objects are needed, since maxValue is later a divisor.
		swipeCtrl.maxValue = (obj.Length - 1);
		swipeCtrl.currentValue = swipeCtrl.maxValue;
		// Five objects give maxValue 4 and a start value of 2.
		swipeCtrl.startValue = Mathf.RoundToInt ((swipeCtrl.maxValue * 0.5f));
		swipeCtrl.partWidth = (Screen.width / swipeCtrl.maxValue);
		swipeCtrl.Setup ();
		// Objects sit xDist / maxValue apart, e.g. 115 / 4 = 28.75.
		swipeSmoothFactor = (1.0f / swipeCtrl.maxValue);
		rememberYPos = obj[0].position.y;
	}

	public virtual void Update ()  {
		for (var i = 0; (i) < (obj.Length); ++i) {
			// Equals minXPos + (i - smoothValue) * spacing, so the object at index smoothValue
			// sits at minXPos.
			var newXPos = (((minXPos + (i * (xDist * swipeSmoothFactor))) - ((swipeCtrl.smoothValue * swipeSmoothFactor) * xDist)));
			var objPos = obj[i].position;
			objPos.x = newXPos;
			obj[i].position = objPos;
			// Lifted by 1 when centred, falling linearly to the saved height one step away.
			var yOffset = (1.0f * (1 - Mathf.Clamp (Mathf.Abs (i - swipeCtrl.smoothValue), 0, 1.0f)));
			objPos = obj[i].position;
			objPos.y = rememberYPos + yOffset;
			obj[i].position = objPos;
		}
	}
}

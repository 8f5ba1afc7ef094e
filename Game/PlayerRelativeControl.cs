/*
 * Each frame turns this object about the world up axis by aim.x and tilts cameraOffset about its
 * own x axis by -aim.y, in degrees a second. Aim is the joystick, or the device tilt under
 * enableGeoScope, and moveHorizonOnly turns the tilt off.
 */
using UnityEngine;

[System.Serializable]
public class PlayerRelativeControl : MonoBehaviour
{
	public Joystick moveJoystick;
	public Transform cameraOffset;
	// Degrees a second with the joystick pushed all the way.
	public float rotationSpeed = 40;
	public float elevationSpeed = 20;
	
	public virtual void Update ()
	{
		Vector2 aim = moveJoystick.position;
		if (GameFlagController.enableGeoScope)
			aim = new Vector2(Input.acceleration.x, Input.acceleration.y);
		transform.Rotate(0, aim.x * rotationSpeed * Time.deltaTime, 0, Space.World);
		if (!GameFlagController.moveHorizonOnly)
			cameraOffset.Rotate(-aim.y * elevationSpeed * Time.deltaTime, 0, 0);
	}
}

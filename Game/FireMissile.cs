/*
 * Fires a bullet when a touch begins on this object's screen texture. Start caches the texture,
 * Update checks each touch's phase against a hit test, and fire clones the bullet prefab two units
 * ahead of the main camera, moving along its view.
 */
using UnityEngine;

[System.Serializable]
public class FireMissile : MonoBehaviour
{
	public Transform bullet;
	public float bulletSpeed = 150;
	
	private GUITexture gui;
	
	public virtual void Start ()
	{
		gui = (GUITexture)GetComponent(typeof(GUITexture));
	}
	
	public virtual void Update ()
	{
		// Each touch that begins on the texture in the same frame fires its own bullet.
		for (int i = 0; i < Input.touchCount; i++) {
			Touch touch = Input.GetTouch(i);
			if (touch.phase == TouchPhase.Began && gui.HitTest(touch.position))
				fire();
		}
	}
	
	// Shoots from the camera along its view.
	public virtual void fire ()
	{
		Transform view = Camera.main.transform;
		Transform clone = (Transform)Instantiate(bullet, view.position + view.forward * 2, view.rotation);
		((Rigidbody)clone.GetComponent(typeof(Rigidbody))).velocity = view.forward * bulletSpeed;
	}
}

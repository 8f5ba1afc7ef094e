/*
 * When something tagged Bullet enters the trigger, destroys both objects and spawns an explosion
 * one unit above the enemy.
 */
using UnityEngine;

[System.Serializable]
public partial class EnemyHitColider : MonoBehaviour {
	public Transform explosionPrefab;
	// Use this for initialization
	public void Start () {
	}
	
	public void OnTriggerEnter (Collider other){
		if( other.transform.CompareTag("Bullet")){// Bullet
			Transform instance = (Transform)Instantiate(explosionPrefab, transform.position + new Vector3(0, 1, 0), Quaternion.identity);
			Destroy (gameObject);
			Destroy(other.gameObject);
		}
	}
}

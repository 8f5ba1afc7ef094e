/*
 * Orbits an enemy around the object named Player Relative Controls at a randomly scaled speed. It
 * reverses direction whenever its direction from the player reaches maxAngel from the world
 * forward axis.
 */
using UnityEngine;

[System.Serializable]
public partial class EnemyMovement : MonoBehaviour {
	public Transform playerTransform;
	public float enemySpeed; 
	public float maxAngel = 90;
	private float speedMinScale = 0.7f;
	private float speedMaxScale = 1.5f;

	// Use this for initialization
	public void Start () {
		playerTransform = GameObject.Find("Player Relative Controls").transform; 
		var scale = Random.Range(speedMinScale,speedMaxScale);
		enemySpeed *= scale;
		// Range(0,9) gives 0 to 8, so four of nine values make the enemy start turning the other
		// way.
		if(Random.Range(0,9)%2==1)
			enemySpeed *= -1;
		transform.forward = (transform.position - playerTransform.position).normalized ;
	}
	
	// Update is called once per frame
	public void Update () {
		// calculate Angel 
		var v1 = new Vector3(0,0,1);
		var v2 = (transform.position - playerTransform.position)	;
		v2 = v2.normalized;
		var angel = Vector3.Angle(v2, v1);
	
		if(angel>=maxAngel)
			enemySpeed *= -1;
		transform.RotateAround(playerTransform.position,Vector3.up,enemySpeed*Time.deltaTime);
	}
}

/*
 * Counts down an enemy's pre-attack delay, then spins three rings and shifts their colour toward
 * red as a 10-second charge runs out. When the charge reaches zero, it starts EnemyAttack.OnAttack
 * as a coroutine on this object and restarts the charge.
 */
using UnityEngine;

[System.Serializable]
public partial class FireProgress : MonoBehaviour {
	public EnemyAttack enemyAttack;
	public GameObject outerCircel;
	public GameObject middleCircel;
	public GameObject innerCircel;
	private float progress = 10;
	private float MaxProgress = 10;
	private float timeBeforeAttack ;
	// Use this for initialization
	public void Start () {
		// Copies the delay from the parent's EnemyAttack at this moment, and that value is set in
		// EnemyAttack.Start.
		var enemy =(EnemyAttack) transform.parent.GetComponent("EnemyAttack");
		timeBeforeAttack =  enemy.timeBeforeAttack;
		outerCircel.renderer.material.color = Color.clear;
		middleCircel.renderer.material.color = Color.clear;
		innerCircel.renderer.material.color = Color.clear;
	}
	
	public void rotateCircles(float deltaTime){
		
		outerCircel.transform.Rotate(Vector3.up, 30 * deltaTime,Space.Self);
		middleCircel.transform.Rotate(Vector3.up, -30 * deltaTime,Space.Self);
		innerCircel.transform.Rotate(Vector3.up, 30 * deltaTime,Space.Self);
		// (10-progress)/10 rises from 0 to 1 over the charge, so progress 7.5 gives 0.25, a
		// quarter of the way from white to red.
		outerCircel.renderer.material.color = Color.Lerp(Color.white , Color.red, Mathf.PingPong((10-progress)/10, 1));
		middleCircel.renderer.material.color = Color.Lerp(Color.white , Color.red, Mathf.PingPong((10-progress)/10, 1));
		innerCircel.renderer.material.color = Color.Lerp(Color.white , Color.red, Mathf.PingPong((10-progress)/10, 1));
	}
	// Update is called once per frame
	public void Update () {
		timeBeforeAttack -= Time.deltaTime;
		if(timeBeforeAttack>0)
			return;
		progress -= Time.deltaTime;
		rotateCircles(Time.deltaTime);
		if(progress <= 0 ) {
				if(enemyAttack)
					StartCoroutine(enemyAttack.OnAttack());
				progress =  MaxProgress;
		}
	}
}

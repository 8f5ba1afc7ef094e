/*
 * Plays one of two firing sounds when an enemy attacks. After 2.5 seconds it starts the hit
 * animation on the shared controller and raises the static player-hit flag.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public partial class EnemyAttack : MonoBehaviour {
	public HitAnimataionController hitController;
	private float hitTimer ;
	public float timeBeforeAttack;
	public AudioSource fireSound1;
	public AudioSource fireSound2;
	
	public void Start () {
	// The integer overload excludes the upper bound, so the delay is a whole number from 5 to 9.
	timeBeforeAttack = Random.Range(5,10);
	if(!hitController)
		hitController = GameObject.Find("GameController").GetComponent<HitAnimataionController>();

	}

	public IEnumerator OnAttack(){
		print("On Attack");
		var rand = Random.Range(0,10)%2;
		if(rand == 0 )
			fireSound1.Play ();
		else
			fireSound2.Play();

		yield return new WaitForSeconds (2.5f);
		hitController.setIsStart(true);
		hitController.setFadeIn(true);
		GameFlagController.amIHit = true;
	}
}

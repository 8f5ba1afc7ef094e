/*
 * Rocks the player's pitch (euler x) back and forth between lowestState and highestState. The rate
 * comes from GameLevelController at Start, or from setSeaStateRate later.
 */
using UnityEngine;

public class SeaStateController : MonoBehaviour
{
	public Transform player;

	public float lowestState = -3;
	public float highestState = 3;
	
	
	private float frequency;


	private GameLevelController levelController;


	private bool isSeaStateUp = false;

	private float currentSeaState;

	// Use this for initialization
	public virtual void Start ()
	{
		levelController = GameObject.Find("GameController").GetComponent("GameLevelController") as GameLevelController;
		

		frequency = levelController.seaStateRate;
		
		isSeaStateUp = true;
		
	
	}

	public virtual void setSeaStateRate(float rate){
		
		frequency = rate;
		
		
	}
		
	// Update is called once per frame
	public virtual void Update ()
	{
		
		// A rate of 0.1 or less stops the motion.
		if(frequency <= 0.1f){
			return;
		}
		
		if(isSeaStateUp){
		
			// The Lerp factor is 4/frequency per second, twice the falling rate below, so a larger
			// frequency rocks more slowly; the direction flips within 0.1 of each limit.
			currentSeaState = Mathf.Lerp(currentSeaState,highestState,(4/frequency) *Time.deltaTime);
		
			
			player.eulerAngles = new Vector3(currentSeaState,player.eulerAngles.y  , player.eulerAngles.z );
			
			
			if(currentSeaState > highestState - 0.1f){
				
		
				isSeaStateUp = false;
		
				} 
			
		}
		
		else{
			
			currentSeaState = Mathf.Lerp(currentSeaState,lowestState,(2/frequency) *Time.deltaTime);
		
			
			player.eulerAngles = new Vector3(currentSeaState,player.eulerAngles.y , player.eulerAngles.z );
			
			
			if(currentSeaState < lowestState + 0.1f){
				
				isSeaStateUp = true;
		
				
				} 
		}
	}
	
	void Main () {
		
		
	}
}

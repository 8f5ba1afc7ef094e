/*
 * Places enemy prefabs around spawnCenter under the Enemylist object, one every enemySpawnRate
 * seconds while fewer than maxEnemyNumber exist. onLevelChange sets new limits, clears the enemies
 * and spawns a starting batch. Start must run first so enemyList is set.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public partial class EnemySpawn : MonoBehaviour {
	public Transform spawnCenter;
	private float enemySpawnRate = 10f;
	public Transform prefab;  
	private int beginEnemyNo = 1;
	private GameObject enemyList;
	private float remineTime2Spawn ;
	private float nextSpawnTime;
	private int maxEnemyNumber = 5;
	
	// Use this for initialization
	public void Start () {
		enemyList = GameObject.Find("Enemylist");
		nextSpawnTime = 1 ;
	}

	public void onLevelChange(float spawnRate, int beginNo, int maxNo){
		enemySpawnRate = spawnRate;
		beginEnemyNo = beginNo;
		maxEnemyNumber = maxNo;
		//destroy old enemy 
		ArrayList enemelyToDel = new ArrayList();
		foreach (Transform child in enemyList.transform) {
			Destroy(child.gameObject);
		}
		// Restarts the timer so the next timed spawn comes a full interval after the starting
		// batch.
		nextSpawnTime = enemySpawnRate;
		for(var i = 0;i<beginEnemyNo;i++){
			spawn();
		}
	}

	public void spawn(){
			// Picks a point within 40 units, then clamps depth: y of -10 or less becomes 0 and y
			// of 15 or more becomes 10, so -20 gives 0 and 30 gives 10. Height is fixed at 4.3.
			var offset = Random.insideUnitCircle * 40;
			if(offset.y <= -10  )
				offset.y = 0;
			if(offset.y >= 15)
				offset.y = 10 ;
			var pos = spawnCenter.position + new Vector3(offset.x,4.3f,offset.y);
			Transform instance = (Transform)Instantiate(prefab, pos, Quaternion.identity);
			instance.transform.parent = enemyList.transform;
	}

	// Update is called once per frame
	public void Update () {
		var offset = Random.insideUnitCircle * 40;
		if(offset.y <= -10  )
						offset.y = 0;
		if(offset.y >= 15)
						offset.y = 10 ;
		nextSpawnTime -= Time.deltaTime;
		// Destroy is deferred to the end of the frame, so enemies removed this frame still count
		// toward the cap.
		if(nextSpawnTime < 0 
			&& enemyList.transform.childCount<maxEnemyNumber
	 		){
			var pos = spawnCenter.position + new Vector3(offset.x,4.3f,offset.y);
			Transform instance = (Transform)Instantiate(prefab, pos, Quaternion.identity);
			instance.transform.parent = enemyList.transform;
			nextSpawnTime = enemySpawnRate ;
		}
	}
}

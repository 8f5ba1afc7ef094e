/*
 * When the bullet's trigger touches a Ground-tagged collider, it flags the shot as missed, spawns
 * a waterSpray instance at its position and destroys its own GameObject.
 */
using System;
using UnityEngine;

[Serializable]
public class BulletFly : MonoBehaviour
{
	public Transform waterSpray;   	
	
public virtual void Start () 
{
}    
	
public virtual void OnTriggerEnter ( Collider other  ) 	
{
		
	if( other.transform.CompareTag( "Ground" )) 
	{
		GameFlagController.isLastHitMissed = true;
		
		Transform waterSprayClone;		
		waterSprayClone = (Transform)Instantiate(waterSpray, transform.position + new Vector3(0,0,0) , Quaternion.identity);				
		Destroy( this.gameObject);	
	}	

}	
	
}

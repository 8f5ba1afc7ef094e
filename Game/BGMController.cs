/*
 * Counts down the playing clip's length each frame and, when it runs out, plays the next bgmList
 * clip.
 */
using System;
using UnityEngine;

[Serializable]
public class BGMController : MonoBehaviour
{
	public AudioClip[] bgmList;
	private int currentClipId;
	private float leftTime;		

	public virtual void Start () 
	{     		
		audio.Play();
		leftTime = audio.clip.length;
	}
	
	public virtual void loopMusic () 
	{  		
	}

	public virtual void Update () 
	{
		leftTime -= Time.deltaTime;
		if( leftTime > 0 ) {
			return ;
		}
		currentClipId += 1;
		// Wraps past the last entry: with three clips, id 2 becomes 3 and is reset to 0.
		if (currentClipId > (bgmList.Length -1)) {
			currentClipId = 0;
		}
		audio.clip = bgmList[currentClipId] ;
		audio.Play();
		leftTime = audio.clip.length;
	}	
}

/*
 * Applies the saved music and effect volumes and the mute setting at start. A stored Mute value of
 * 1 leaves sound on; any other value, including the 0 returned for a missing key, mutes every
 * source.
 */
using UnityEngine;

[System.Serializable()]
public class TutorialSoundController : MonoBehaviour
{
	public AudioSource[] sfx;
	public AudioSource music;
	// Use this for initialization
	public virtual void  Start()
	{
		float mVolume = PlayerPrefs.GetFloat("Music Volume");
		music.volume = mVolume;
		float sVolume = PlayerPrefs.GetFloat("Sound Volume");
		foreach (AudioSource source in sfx)
		{
			source.volume = sVolume;
		}
		int mute = PlayerPrefs.GetInt("Mute");
		music.mute = mute == 1 ?false : true;
		foreach (AudioSource source in sfx)
		{
			source.mute = mute == 1 ? false : true;
		}
		
		
	}
	
}

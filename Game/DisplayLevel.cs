/*
 * Writes GameFlagController.currentLevel into this object's GUIText once, at start.
 */
using UnityEngine;

[System.Serializable()]
public class DisplayLevel : MonoBehaviour
{
	// Use this for initialization
	public virtual void  Start()
	{
		guiText.text = "YOU HAVE REACHED LEVEL   :   " + GameFlagController.currentLevel;
	}
	
	public virtual void  Update()
	{
	}
}

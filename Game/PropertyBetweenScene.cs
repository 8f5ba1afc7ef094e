/*
 * Holds a tutorial level that TutorialController reads from the PassValues object.
 */
using UnityEngine;

[System.Serializable()]
public class PropertyBetweenScene : MonoBehaviour
{
	public int tutorialLevel;
}

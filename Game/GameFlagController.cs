using UnityEngine;

[System.Serializable]
public class GameFlagController : MonoBehaviour
{
	// Flags the scenes share; they keep their values across level loads.
	public static int currentLevel;
	public static int currentturtoialLevel;
	public static bool isLastHitMissed;
	public static bool amIHit;
	public static bool isSharePageOpened;
	public static bool isShareBoxOpened;
	public static bool isConnectedToInternet;
	public static bool moveHorizonOnly;
	public static bool enableGeoScope;
	public static bool isOptionUpdated;
}

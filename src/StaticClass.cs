/*
 * Static fields hold shared game state that outlives any scene or instance; the menu writes
 * levelIndex, sensitivity and music, and the timer reads timeleftmins and timeleftsec.
 */
using UnityEngine;
public class StaticClass : MonoBehaviour {
	public static int levelIndex ;
	public static int characterIndex ;
	public static float playerHealth = 100f;
	public static float timeleftsec;
	public static float timeleftmins;
	public static int targetEnemies = 1;
	public static bool levelWin;
	public static bool paused;
	public static float playerStamina = 1.0f;
	public static int gemCount;
	public static float sensitivity;
	public static float music;
	public static bool leaveCar;
	public static bool enterCar;
	public static bool stopTrafficCar;
	
}

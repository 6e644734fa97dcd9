using UnityEngine;

public class RTenemy : MonoBehaviour {

	// Use this for initialization
	public static  int enemynumber;
	public GameObject[]  enemies;
	public static bool spawnnext = false;
	void Start () {
		enemies[0].SetActive (true);
		enemies[1].SetActive (true);

		// Two enemies are active after Start, so the array needs at least two entries.
		enemynumber = 2;
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if (spawnnext && enemynumber<=enemies.Length) {
			// If enemynumber is 3, this activates enemies[2]. Clearing the flag makes each request
			// activate only one enemy.
			enemies[enemynumber-1].SetActive(true);
			spawnnext=false;
		}
	}
}

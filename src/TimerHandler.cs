/*
 * Counts down from the minutes and seconds stored in StaticClass, one tick per second. It does
 * this by restarting a single-tick coroutine while the game-over panel is hidden and the level is
 * not won.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Heyzap;

public class TimerHandler : MonoBehaviour {

	public Text timer;
	float minutes;
	float seconds;
	public GameObject gameOver;
	private bool once;
	private bool over;

	void Start () {
		minutes = StaticClass.timeleftmins;
		seconds = StaticClass.timeleftsec;
	}

	void Update () {
		if (!gameOver.activeSelf && !StaticClass.levelWin) {
			if(!once)
			{
				once = true ;
				StartCoroutine (Timer ());
			}
		}
	}
	IEnumerator Timer () {
		if (minutes <= 0 && seconds <= 0) {
			gameOver.SetActive(true);
			Time.timeScale = 0f;
			StaticClass.paused = true;
			if(Application.platform == RuntimePlatform.Android)
			{
				HZInterstitialAd.Show();
			}
		}

		yield return new WaitForSeconds(1);
		
		// At 1:00 the zero seconds borrow a minute, so the display shows 0:59; the "00" format
		// pads 5 to 05.
		if (seconds <= 0) {
						minutes--;
						seconds = 59;
				} else if (seconds >= 0) {
						seconds--;
				}
		timer.text = minutes.ToString () + ":" + seconds.ToString ("00");
		once = false;
	}
	
}

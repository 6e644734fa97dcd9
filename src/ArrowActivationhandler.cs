/*
 * Counts down in one-second steps while the game-over panel is hidden and StaticClass.levelWin is
 * false, then shows the arrow object; the once flag keeps only one Timer coroutine running at a
 * time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ArrowActivationhandler : MonoBehaviour
{
    float seconds;
    public GameObject arrow;
    public GameObject gameOver;
    bool once;
    bool over;
    void Start()
    {
        seconds = 15;
    }
    void Update()
    {
        if (!gameOver.activeSelf)
        {
            if (StaticClass.levelWin == false && once == false)
            {
                once = true;
                StartCoroutine(Timer());

            }
        }


    }

    IEnumerator Timer()
    {
        yield return new WaitForSeconds(1f);
        // Starting from 15, fifteen ticks bring seconds to 0, so the arrow appears on the
        // sixteenth tick and the count restarts at 20.
        if (seconds <= 0)
        {

            arrow.SetActive(true);
            seconds = 20;
        }
        else
        {
            if (seconds >= 0)
                seconds -= 1;

        }
        once = false;

    }
}

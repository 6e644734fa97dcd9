/*
 * Starts loading the Game scene asynchronously with activation held back, then after a tenth of a
 * second lets the scene activate and, on Android, hides the banner ad.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingHandler : MonoBehaviour
{
    public string[] Levels;

    AsyncOperation async;

    private void Start()
    {
        async = SceneManager.LoadSceneAsync("Game");
        async.allowSceneActivation = false;
        StartCoroutine(LoadWait());
    }

    IEnumerator LoadWait()
    {

        yield return new WaitForSeconds(.1f);
        async.allowSceneActivation = true;

        if (Application.platform == RuntimePlatform.Android)
        {
            Heyzap.HZBannerAd.Hide();
        }
    }
}

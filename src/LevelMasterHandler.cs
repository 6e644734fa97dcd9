/*
 * Sets up the current level and rewards finishing it. At start it freezes time, shows the
 * objective screen, and enables only the level object and objective text that match
 * StaticClass.levelIndex. It then watches StaticClass.targetEnemies. Two seconds after that count
 * reaches zero, it shows the win panel, adds cash and unlocks the next level in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelMasterHandler : MonoBehaviour
{
    bool once = true;
    public string[] objectiveStatements;
    public GameObject levelWin;
    public GameObject objectiveScreen;
    public Text objectiveStatement;
    public GameObject[] levels;

    void Start()
    {
        objectiveScreen.SetActive(true);
        LoadNextLevel();
    }

        void LoadNextLevel()
        {
        Time.timeScale = 0;
             // Assumes levels has at least ten entries and that levelIndex runs from 1 to 10; an
             // index of 0 or above 10 throws.
             for (int i = 0; i < 10; i++)
              {
                levels[i].SetActive(false);
              }
            levels[StaticClass.levelIndex - 1].SetActive(true);
        
        
        // objectiveStatements is indexed the same way as levels, with one entry per level.
        objectiveStatement.text = objectiveStatements[StaticClass.levelIndex-1];
    }

    void Update()
    {
        // once lets the win fire only one time; Invoke runs on scaled time, so the two-second
        // delay does not advance while timeScale is 0.
        if (StaticClass.targetEnemies <= 0 && once == true)
        {
            once = false;
            Invoke("LevelWinFunction",2.0f);
        }
    }

      public void LevelWinFunction()
        {
        Time.timeScale = 0;
        levelWin.SetActive(true);
        // Every win adds 100 to the saved cash, regardless of level.
        PlayerPrefs.SetInt("CurrentCash", PlayerPrefs.GetInt("CurrentCash") + 100);
        // Winning level n unlocks level n+1 and never lowers LevelsUnlocked. For example, winning
        // level 3 with 2 stored sets it to 4, while 6 stored stays 6. Winning level 10 unlocks
        // nothing.
        if (StaticClass.levelIndex == 1)
        {
            if (PlayerPrefs.GetInt("LevelsUnlocked") <= 2)
            {
                PlayerPrefs.SetInt("LevelsUnlocked", 2);
            }
        }
        else if (StaticClass.levelIndex == 2)
        {
            if (PlayerPrefs.GetInt("LevelsUnlocked") <= 3)
            {
                PlayerPrefs.SetInt("LevelsUnlocked", 3);
            }
        }
        else if (StaticClass.levelIndex == 3)
        {
            if (PlayerPrefs.GetInt("LevelsUnlocked") <= 4)
            {
                PlayerPrefs.SetInt("LevelsUnlocked", 4);
            }
        }
        else if (StaticClass.levelIndex == 4)
        {
            if (PlayerPrefs.GetInt("LevelsUnlocked") <= 5)
            {
                PlayerPrefs.SetInt("LevelsUnlocked", 5);
            }
        }
        else if (StaticClass.levelIndex == 5)
        {
            if (PlayerPrefs.GetInt("LevelsUnlocked") <= 6)
            {
                PlayerPrefs.SetInt("LevelsUnlocked", 6);
            }
        }
        else if (StaticClass.levelIndex == 6)
        {
            if (PlayerPrefs.GetInt("LevelsUnlocked") <= 7)
            {
                PlayerPrefs.SetInt("LevelsUnlocked", 7);
            }
        }
        else if (StaticClass.levelIndex == 7)
        {
            if (PlayerPrefs.GetInt("LevelsUnlocked") <= 8)
            {
                PlayerPrefs.SetInt("LevelsUnlocked", 8);
            }
        }
        else if (StaticClass.levelIndex == 8)
        {
            if (PlayerPrefs.GetInt("LevelsUnlocked") <= 9)
            {
                PlayerPrefs.SetInt("LevelsUnlocked", 9);
            }
        }
        else if (StaticClass.levelIndex == 9)
        {
            if (PlayerPrefs.GetInt("LevelsUnlocked") <= 10)
            {
                PlayerPrefs.SetInt("LevelsUnlocked", 10);
            }
        }
        // The rewarded ad is shown only on Android and only when AdRemoval is not 1.
        if (Application.platform == RuntimePlatform.Android && PlayerPrefs.GetInt("AdRemoval") != 1)
        {
            Heyzap.HZIncentivizedAd.Show();
        }
    }
    
}

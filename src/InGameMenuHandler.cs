/*
 * Drives the in-game menus. Every frame it copies the music and sensitivity sliders into
 * StaticClass and applies them to the main camera's audio volume and third-person camera
 * sensitivity. It also watches the player's health and shows the game-over panel once health
 * reaches zero. Button handlers cover pause, resume, restart, next level, the objective screen and
 * the control guide, and each handler that leaves a pause or scene sets timeScale back to 1.
 * assigntargets sets StaticClass.targetEnemies for the current StaticClass.levelIndex.
 */
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// ReSharper disable once CheckNamespace
public class InGameMenuHandler : MonoBehaviour
{
    #region Inspector Elements

    public GameObject pauseMenu;
    public GameObject sensitivity;
    public GameObject music;
    public GameObject objectiveScreen;
    public GameObject gamewin;
    public GameObject gameover;
    public GameObject controlGuide;

    #endregion
    #region Private Fields

    private bool zooming;
    bool once;
    /// <summary>
    /// Set when Next is pressed; because the field is static, it keeps its value across scene
    /// loads.
    /// </summary>
    public static bool loadLevelScreen = false;
    #endregion

    #region Unity methods

    // Use this for initialization
    void Start () {
        // The sliders are seeded from StaticClass before Update starts copying them back, so the
        // stored settings carry over when the scene reloads.
        music.GetComponent<Slider>().value = StaticClass.music;
        sensitivity.GetComponent<Slider>().value = StaticClass.sensitivity;
        assigntargets();
    }
	
	// Update is called once per frame
	void Update () {
        StaticClass.music = music.GetComponent<Slider>().value;
        StaticClass.sensitivity = sensitivity.GetComponent<Slider>().value;
        // The camera and the player are looked up by tag every frame, so both tags must exist in
        // the scene; otherwise these lines throw.
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().volume = StaticClass.music;
        // Camera state 0 gets twice the slider value on both axes, so a slider value of 0.5 gives
        // a sensitivity of 1.0.
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<vThirdPersonCamera>().CameraStateList.tpCameraStates[0].xMouseSensitivity = StaticClass.sensitivity * 2;
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<vThirdPersonCamera>().CameraStateList.tpCameraStates[0].yMouseSensitivity = StaticClass.sensitivity * 2;
        // once lets the game-over branch, including the ad, run only one time per scene.
        if (GameObject.FindGameObjectWithTag("Player").GetComponent<vThirdPersonController>().currentHealth<=0 && once == false)
        {
            Time.timeScale = 0;
            gameover.SetActive(true);
            once = true;
            if (Application.platform == RuntimePlatform.Android)
            {
                Heyzap.HZInterstitialAd.Show();
            }

        }
        
    }
    /// <summary>
    /// Maps levels 1 to 10 to enemy counts rising from 5 to 20, with levels 6 and 7 both set to 15;
    /// any other levelIndex leaves targetEnemies as it was.
    /// </summary>
    void assigntargets()
    {
        if (StaticClass.levelIndex == 1)
        {
            StaticClass.targetEnemies = 5;
        }
           else if (StaticClass.levelIndex == 2)
        {
            StaticClass.targetEnemies = 7;
        }
        else if (StaticClass.levelIndex == 3)
        {
            StaticClass.targetEnemies = 8;
        }
        else if (StaticClass.levelIndex == 4)
        {
            StaticClass.targetEnemies = 10;
        }
        else if (StaticClass.levelIndex == 5)
        {
            StaticClass.targetEnemies = 12;
        }
        else if (StaticClass.levelIndex == 6)
        {
            StaticClass.targetEnemies = 15;
        }
        else if (StaticClass.levelIndex == 7)
        {
            StaticClass.targetEnemies = 15;
        }
        else if (StaticClass.levelIndex == 8)
        {
            StaticClass.targetEnemies = 17;
        }
        else if (StaticClass.levelIndex == 9)
        {
            StaticClass.targetEnemies = 18;
        }
        else if (StaticClass.levelIndex == 10)
        {
            StaticClass.targetEnemies = 20;
        }
        Debug.Log(StaticClass.targetEnemies);
    }
    #endregion

    #region Public Methods

    public void OnButton(string name)
    {
        switch (name)
        {
            case "Pause":
                // Pausing slows time to 0.01 instead of stopping it completely.
                Time.timeScale = 0.01f;
                pauseMenu.SetActive(true);
                if (Application.platform == RuntimePlatform.Android)
                {
                    Heyzap.HZInterstitialAd.Show();
                }
                break;
            
            case "MainMenu":
                Time.timeScale = 1;
                SceneManager.LoadScene("Menu");
                if (Application.platform == RuntimePlatform.Android)
                {
                    Heyzap.HZIncentivizedAd.Show();
                }
                break;
            
            case "Restart":
                // Clears StaticClass.paused, restores normal time and resets the enemy target
                // before reloading Game.
                StaticClass.paused = false;
                Time.timeScale = 1;
                assigntargets();
                SceneManager.LoadScene("Game");
                if (Application.platform == RuntimePlatform.Android)
                {
                    Heyzap.HZIncentivizedAd.Show();
                }
                break;
            
            case "Resume":
                Time.timeScale = 1;
                pauseMenu.SetActive(false);
                break;
            
            case "Next":
                // Below level 10 this advances levelIndex and reloads Game; at level 10 it loads
                // Menu and leaves the index unchanged. assigntargets runs after the LoadScene
                // call, and the new scene's Start calls it again.
                Time.timeScale = 1;
                loadLevelScreen = true;
                if (StaticClass.levelIndex < 10)
                {
                    StaticClass.levelIndex += 1;
                    SceneManager.LoadScene("Game");
                }
                else
                {
                    SceneManager.LoadScene("Menu");
                }
                if (Application.platform == RuntimePlatform.Android)
                {
                    Heyzap.HZIncentivizedAd.Show();
                }
                assigntargets();
                break;
            
            case "ObjectiveOK":
                // Restores normal time, which LevelMasterHandler stops while the objective screen
                // is shown.
                Time.timeScale = 1;
                objectiveScreen.SetActive(false);
                break;
            case "ControlGuide":
                controlGuide.SetActive(true);
                break;
            case "ControlGuideOK":
                controlGuide.SetActive(false);
                break;
        }
    }


    /// <summary>
    /// Each call flips alwaysAiming on the player's vShooterManager and tracks the state in
    /// zooming.
    /// </summary>
    public void zoom()
    {
        if (!zooming)
        {
            GameObject.FindGameObjectWithTag("Player").GetComponent<vShooterManager>().alwaysAiming = true;
            zooming = true;
        }
        else if (zooming)
        {
            GameObject.FindGameObjectWithTag("Player").GetComponent<vShooterManager>().alwaysAiming = false;
            zooming = false;
        }
    }
    #endregion



}

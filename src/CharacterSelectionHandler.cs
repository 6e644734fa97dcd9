/*
 * Runs the character selection screen, which shows one of two character models and sells the
 * second and third entries for cash. PlayerPrefs "CharactersUnlocked" holds how many entries are
 * unlocked and "CurrentCash" the coin balance, and the coin label is refreshed from it every
 * frame. For each unlocked entry, the first three children of its characterProperties object are
 * hidden. The flags c1 and c2 track which model is shown, and "Next" writes the matching index to
 * StaticClass.characterIndex before switching to the level screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterSelectionHandler : MonoBehaviour
{

    public GameObject[] characters;
    public GameObject levelScreen;
    public GameObject loadingScreen;
    public GameObject nextButton;
    public GameObject lowCoins;
    public GameObject coins;
    public GameObject[] characterProperties;
    public AudioClip buttonSound;
    public GameObject mainMenu;
    public GameObject characterPreview;

    /// <summary>
    /// c1 means characters[0] is shown and c2 means characters[1] is shown; NextCharacter and
    /// PreviousCharacter swap the two.
    /// </summary>
    bool c1 = true, c2, c3;

    void OnEnable()
    {
        c1 = true;
        c2 = c3 = false;
       
         // With no saved key GetInt returns 0, so nothing is hidden; the unlocked count must not
         // exceed characterProperties.Length.
         for (int i = 0; i < PlayerPrefs.GetInt("CharactersUnlocked"); i++)
           {
             characterProperties[i].transform.GetChild(0).gameObject.SetActive(false);
             characterProperties[i].transform.GetChild(1).gameObject.SetActive(false);
             characterProperties[i].transform.GetChild(2).gameObject.SetActive(false);
           }
        
        // characters needs at least three entries; all are hidden and then only the first is
        // shown, so the screen always reopens on characters[0].
        for (int j = 0; j < 3; j++)
        {
            characters[j].SetActive(false);
        }

        characters[0].SetActive(true);
        nextButton.SetActive(true);
    }

    /// <summary>
    /// Repeats the hiding pass from OnEnable using the count that OnBuy has just raised.
    /// </summary>
    void UnlockCharacters()
    {
        for (int i = 0; i < PlayerPrefs.GetInt("CharactersUnlocked"); i++)
        {
            characterProperties[i].transform.GetChild(0).gameObject.SetActive(false);
            characterProperties[i].transform.GetChild(1).gameObject.SetActive(false);
            characterProperties[i].transform.GetChild(2).gameObject.SetActive(false);
        }

    }

    void Update()
    {
        coins.GetComponent<Text>().text = PlayerPrefs.GetInt("CurrentCash").ToString();

    }

    /// <summary>
    /// id 1 costs 500 and raises the unlocked count to at least 2, and id 2 costs 1000 and raises
    /// it to at least 3. For example, with 1200 cash, buying id 2 leaves 200. Any other id, or too
    /// little cash, shows lowCoins instead.
    /// </summary>
    public void OnBuy(int id)
    {
        GetComponent<AudioSource>().PlayOneShot(buttonSound);
        if (id == 1 && PlayerPrefs.GetInt("CurrentCash") >= 500)
        {
            nextButton.SetActive(true);
            PlayerPrefs.SetInt("CurrentCash", PlayerPrefs.GetInt("CurrentCash") - 500);
            // The count is only ever raised, so buying id 1 after id 2 keeps it at 3.
            if (PlayerPrefs.GetInt("CharactersUnlocked") < 2)
            {
                PlayerPrefs.SetInt("CharactersUnlocked", 2);
            }
            characterProperties[id].transform.GetChild(0).gameObject.SetActive(false);
            characterProperties[id].transform.GetChild(1).gameObject.SetActive(false);
            characterProperties[id].transform.GetChild(2).gameObject.SetActive(false);
            UnlockCharacters();
        }
        else if (id == 2 && PlayerPrefs.GetInt("CurrentCash") >= 1000)
        {
            nextButton.SetActive(true);
            PlayerPrefs.SetInt("CurrentCash", PlayerPrefs.GetInt("CurrentCash") - 1000);
            if (PlayerPrefs.GetInt("CharactersUnlocked") < 3)
            {
                PlayerPrefs.SetInt("CharactersUnlocked", 3);
            }
            characterProperties[id].transform.GetChild(0).gameObject.SetActive(false);
            characterProperties[id].transform.GetChild(1).gameObject.SetActive(false);
            characterProperties[id].transform.GetChild(2).gameObject.SetActive(false);
            UnlockCharacters();
        }
        else
        {
            Debug.Log("Low Cash");
            lowCoins.SetActive(true);
        }
    }
    public void OnButton(string name)
    {
        GetComponent<AudioSource>().PlayOneShot(buttonSound);
        switch (name)
        {
            // Moving to characters[1] while fewer than two entries are unlocked hides nextButton,
            // and moving back to characters[0] always shows it.
            case "NextCharacter":
                if (c1)
                {
                    characters[0].SetActive(false);
                    characters[1].SetActive(true);
                    if (PlayerPrefs.GetInt("CharactersUnlocked") < 2)
                    {
                        nextButton.SetActive(false);
                    }
                    else
                    {
                        nextButton.SetActive(true);
                    }
                    c1 = false;
                    c2 = true;
                }
                else if (c2)
                {
                    characters[1].SetActive(false);
                    characters[0].SetActive(true);
                    nextButton.SetActive(true);
                    c2 = false;
                    c1 = true;
                }
                break;
            // Same toggle as NextCharacter, since only two models take part.
            case "PreviousCharacter":

                if (c1)
                {
                    characters[0].SetActive(false);
                    characters[1].SetActive(true);
                    if (PlayerPrefs.GetInt("CharactersUnlocked") < 2)
                    {
                        nextButton.SetActive(false);
                    }
                    else
                    {
                        nextButton.SetActive(true);
                    }
                    c1 = false;
                    c2 = true;
                }
                else if (c2)
                {
                    characters[1].SetActive(false);
                    characters[0].SetActive(true);
                    nextButton.SetActive(true);
                    c2 = false;
                    c1 = true;
                }
                break;
            // Stores 1 or 2 for the model currently shown; ChangeCharacter reads this value when
            // it picks the texture.
            case "Next":
                if (c1)
                {
                    StaticClass.characterIndex = 1;
                }
                if (c2)
                {
                    StaticClass.characterIndex = 2;
                }

                levelScreen.SetActive(true);
                characterPreview.SetActive(false);
                break;
            case "Back":
                    mainMenu.SetActive(true);
                    this.gameObject.SetActive(false);
                    // The interstitial ad is shown only on Android and only when AdRemoval is not
                    // 1.
                    if (Application.platform == RuntimePlatform.Android && PlayerPrefs.GetInt("AdRemoval") != 1)
                    {
                    Heyzap.HZInterstitialAd.Show();

                    }
                break;
        }
    }
}

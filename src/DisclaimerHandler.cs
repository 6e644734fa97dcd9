/*
 * Shows a disclaimer panel three seconds after the scene starts unless PlayerPrefs says it was
 * already answered, and stores the player's agree or decline choice when UI buttons call OnButton
 * with a name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DisclaimerHandler : MonoBehaviour
{

    public GameObject disclaimer;

    void Start()
    {
        if(PlayerPrefs.GetInt("disclaimerdone")!= 1)
        {
            // Invoke finds the method by its name string, so renaming activatedisclaimer stops the
            // panel from appearing without any error.
            Invoke("activatedisclaimer", 3f);
        }
    }

    void activatedisclaimer()
    {
        disclaimer.SetActive(true);
    }

    public void OnButton(string name)
    {
        // An unrecognised name does nothing, and Showdisclaimer reopens the panel without changing
        // any stored flags.
        switch (name)
        {
            case "Agree":
                disclaimer.SetActive(false);
                // The yes and no flags are always written as opposites, so after either answer
                // exactly one of them is 1.
                PlayerPrefs.SetInt("disclaimerdone", 1);
                PlayerPrefs.SetInt("disclaimeryes", 1);
                PlayerPrefs.SetInt("disclaimerno", 0);
                break;

            case "Notagree":
                disclaimer.SetActive(false);
                PlayerPrefs.SetInt("disclaimerdone", 1);
                PlayerPrefs.SetInt("disclaimerno", 1);
                PlayerPrefs.SetInt("disclaimeryes", 0);
                break;

            case "Showdisclaimer":
                disclaimer.SetActive(true);
                break;
        }
    }
}

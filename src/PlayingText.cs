/*
 * Types dialogue into myText one letter every letterPause seconds, with Update copying the growing
 * currentWord to the Text each frame. It also shows one of two portrait objects and plays one clip
 * per line through the main camera's AudioSource.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Alternates lines: johntext[i], then monktext[i], then i advances, until the last pair.
/// The once flag lets Update start only one coroutine per line.
/// </summary>
public class PlayingText : MonoBehaviour {
	public AudioClip[] johnsound;
	public AudioClip[] alphasound;
	
	
	bool once = true;
	public string[] johntext;
	public string[] monktext;
	
	string currentWord;
	public float letterPause;
	public Text myText;
	
	public static bool Checkjoystick;
	public static bool hideEverything;
	
	
	int i;
	bool johnstarted;
	bool alphastarted;
	
	
	public GameObject johnimage;
	public GameObject alphaimage;
	
	
	// Use this for initialization
	void Start () {
		johnstarted = true;
		i = 0;
		hideEverything = false;
		Checkjoystick = false ;
	}
	
	// Update is called once per frame
	void Update () {
		
		myText.text = currentWord;
		
		// Only this branch checks i, so once the monk line at the last index advances i to
		// johntext.Length, no further line starts.
		if (johnstarted == true && alphastarted == false && once == true && i < johntext.Length) {
			johnimage.SetActive(true);
			alphaimage.SetActive(false);
			StartCoroutine (TypejohnText ());
			once = false;
		}
		if (johnstarted == false && alphastarted == true && once == true) {
			johnimage.SetActive(false);
			alphaimage.SetActive(true);
			StartCoroutine (TypealphaText ());
			once = false;
			
		}
		
		
		
		
		
		
	}
	IEnumerator TypejohnText(){
		
		GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().PlayOneShot(johnsound[i]);
		
		
		foreach (char letter in johntext[i].ToCharArray()) {
			
			
			yield return new WaitForSeconds(letterPause);
			currentWord += letter;
			
			// currentWord is empty when a line starts, so its length matches the line's length
			// exactly at the last letter; for "Hi", the text clears and the turn passes after the
			// second letter.
			if(currentWord.Length == johntext[i].Length)
			{
				
				
				currentWord = string.Empty ; 
				
				
				johnstarted = false;
				alphastarted = true;
				once = true;
			}
			
			
			
			
		}
		yield return 0;
		
	}
	
	
	IEnumerator TypealphaText(){
		
		GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().PlayOneShot(alphasound[i]);
		
		foreach (char letter in monktext[i].ToCharArray()) {
			
			
			yield return new WaitForSeconds(letterPause);
			currentWord += letter;
			
			if(currentWord.Length == monktext[i].Length)
			{
				currentWord = string.Empty ; 

				
				// i moves only after the monk line, so one index selects a whole pair, and
				// johntext, johnsound, monktext and alphasound all share it.
				i++;
				johnstarted = true;
				alphastarted = false;
				once = true;
			}
			
		}
		yield return 0;
		
	}
	
	
}

using UnityEngine;
using UnityEngine.UI;
public class MusicHandler : MonoBehaviour {

	public AudioSource gamemusic;
	public Slider Volumeslider;
	public Slider musicslider;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		gamemusic.volume = musicslider.value;
		// Volumeslider is assigned last, so its value is the volume that is applied.
		gamemusic.volume = Volumeslider.value;
	
	}
}

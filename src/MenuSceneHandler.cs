/*
 * Drives the main menu. On Android, OnEnable starts the Heyzap SDK, prefetches a rewarded video
 * and shows a top banner, and Start shows an interstitial; the banner and that interstitial are
 * skipped when the AdRemoval preference is 1. Each frame, Update copies both slider values into
 * StaticClass and applies the music value to the main camera's AudioSource. UI buttons call
 * OnButton with a string or OnLevelButton with an index, which switch panels by activating and
 * deactivating GameObjects. RewardVideoFunction shows a rewarded ad and registers a listener that
 * credits coins in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using Heyzap;

public class MenuSceneHandler : MonoBehaviour {
	public GameObject mainMenu; //main menu GO
	public GameObject exitScreen;//exitscreen GO
	public GameObject levelScreen;//level selection GO
	public GameObject loading;//loading screen to display when loading level
	public GameObject settings;//settings GO
	public GameObject characterScreen;//character selection GO
	public GameObject sensitivitySlider; //sensitivity slider GO
	public GameObject musicSlider;//music slider GO
	public AudioClip buttonSound;
	public GameObject controlGuide; // control Guide
	

	private bool once;
	HZBannerShowOptions showOptions;
	public GameObject characterPreview;
	
	/// <summary>
	/// OnEnable runs before Start on the same object, so the SDK is started before Start tries to
	/// show an interstitial.
	/// </summary>
	void OnEnable()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
			HZIncentivizedAd.Fetch();
			// PlayerPrefs.GetInt returns 0 for a missing key, so ads show until something stores
			// exactly 1 under AdRemoval.
			if(PlayerPrefs.GetInt("AdRemoval") != 1)
			{
				
				showOptions = new HZBannerShowOptions();
				showOptions.Position = HZBannerShowOptions.POSITION_TOP;
				HZBannerAd.ShowWithOptions( showOptions );
			}

		}
	}
	void Start () 
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			if(PlayerPrefs.GetInt("AdRemoval") != 1)
			HZInterstitialAd.Show();
		}
	}
	/// <summary>
	/// The sliders are the source of truth here: a music slider at 0.4 gives StaticClass.music 0.4
	/// and a camera volume of 0.4 on that frame.
	/// </summary>
	void Update()
	{
		StaticClass.sensitivity = sensitivitySlider.GetComponent<Slider>().value;
		StaticClass.music = musicSlider.GetComponent<Slider>().value;
		
		GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>().volume = StaticClass.music;
		
	}
	public void OnLevelButton (int number)
	{
		GetComponent<AudioSource>().PlayOneShot(buttonSound);
		// The choice is kept in a static field, so it can still be read after this menu object is
		// gone.
		StaticClass.levelIndex = number;
		loading.SetActive(true);
		if(Application.platform == RuntimePlatform.Android)
		{
			if(PlayerPrefs.GetInt("AdRemoval") != 1)
				HZInterstitialAd.Show();
		}
	
	}
	/// <summary>
	/// The name must equal a case label exactly, including letter case; any other string only plays
	/// the click sound.
	/// </summary>
	public void OnButton(string name)
	{
		GetComponent<AudioSource>().PlayOneShot(buttonSound);
		switch (name)
		{
		case "Play":
			characterScreen.SetActive(true);
			mainMenu.SetActive(false);
			if(Application.platform == RuntimePlatform.Android)
			{
				HZInterstitialAd.Show();
			}
			
			break;
			
		case "Exit":
			exitScreen.SetActive(true);
			if(Application.platform == RuntimePlatform.Android)
			{
				HZInterstitialAd.Show();
			}
			break;
			
			
		case "Settings":
			settings.SetActive(true);	
			break;
			
		case "Cross":
			settings.SetActive(false);
			if(Application.platform == RuntimePlatform.Android)
			{
				HZInterstitialAd.Show();
			}
			break;
			
			
			
			
		case "RateUs":	
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
			break;
			
		case "MoreGames":	
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
			break;	
		
		case "Yes":
			Application.Quit();
			break;
		case "No":
			exitScreen.SetActive(false);
			break;
		case "LevelBack":
			characterScreen.SetActive(true);
			characterPreview.SetActive(true);
			levelScreen.SetActive(false); 
			if(Application.platform == RuntimePlatform.Android)
			{
				HZInterstitialAd.Show();
			}
			break;
		case "LevelNext":
			loading.SetActive(true);
			levelScreen.SetActive(false);
			if(Application.platform == RuntimePlatform.Android)
			{
				HZInterstitialAd.Show();
			}
			break;
		case "Reset":
			// Setting the slider values is enough, because the next Update pushes 1.0 into
			// StaticClass and into the camera volume.
			musicSlider.GetComponent<Slider>().value = 1.0f;
			sensitivitySlider.GetComponent<Slider>().value = 1.0f;
			break;
		case "ControlGuide":
			controlGuide.SetActive(true);
			break;
		case "ControlGuideOK":
			controlGuide.SetActive(false);
			break;
		default:
			break;
		}
		
		
		
	}
	public void RewardVideoFunction()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			if(HZIncentivizedAd.IsAvailable())
			{
				
				HZIncentivizedAd.Show();
				RewardCoins();
			}
		
		}
	}
	
	private void RewardCoins()
	{
		HZIncentivizedAd.AdDisplayListener listener = delegate( string adState, string adTag )
		{
			// A completed result adds 100 to CurrentCash, so 250 becomes 350; an incomplete result
			// changes nothing.
			if( adState.Equals("incentivized_result_complete") )
			{
				PlayerPrefs.SetInt ("CurrentCash",PlayerPrefs.GetInt ("CurrentCash")+100);
			}
			
			if( adState.Equals("incentivized_result_incomplete") )
			{
			}
		};
		
		// Set the listener for future events.
		
		HZIncentivizedAd.SetDisplayListener( listener );
	}

}

/*
 * Shows the stored CurrentCash every frame and lets a button play a rewarded Heyzap ad. A
 * completed ad adds 100 coins through a display listener, and when no ad is available the noad
 * object appears for two seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using Heyzap;

public class watchvideoimplementation : MonoBehaviour {

	public Text coins;
	public GameObject noad;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// The "000" format pads the value, so 7 coins shows as 007.
		coins.text = PlayerPrefs.GetInt("CurrentCash").ToString("000");
		
	}
	public void watchvideo ()
	{
		if(HZIncentivizedAd.IsAvailable())
		{
			HZIncentivizedAd.Show();
			addcoins();

			
		}
		else
		{
			
			noad.SetActive(true);
			Invoke("noadfalse",2f);
			
		}
	}
	void noadfalse()
	{
		noad.SetActive(false);
	}
	void addcoins()
	{
		HZIncentivizedAd.AdDisplayListener listener = delegate( string adState, string adTag )
		{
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

/*
 * Starts the Heyzap ads SDK when this component starts, then opens its mediation test suite.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class AdsTestSuite : MonoBehaviour 
{
	void Start () 
	{        
        Heyzap.HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", Heyzap.HeyzapAds.FLAG_NO_OPTIONS);
        Heyzap.HeyzapAds.ShowMediationTestSuite();
	}
	
	void Update () 
	{
		
	}
}

/*
 * Keeps the ad object alive across scene loads and sets the default language on first launch. It
 * exposes the ad calls that GameManager makes around pause, clear and game over.
 */
using UnityEngine;

public class adManager : MonoBehaviour {
	void Awake()
	{
		// Keeping the object across loads lets GameManager find "AdManager" in every scene.
		DontDestroyOnLoad(this.gameObject) ;
		invisibleIconAd();
		RequestBanner();
		
		// Only the first launch picks the language from the system setting. After that,
		// isFirstAwake is 1 and the player's own choice is kept.
		if(PlayerPrefs.GetInt("isFirstAwake") == 0)
		{
			if(Application.systemLanguage == SystemLanguage.Japanese)
			{
				PlayerPrefs.SetInt("isEnglish", 0);
			}
			else
			{
				PlayerPrefs.SetInt("isEnglish", 1);
			}
		}
		
		PlayerPrefs.SetInt("isFirstAwake", 1);
	}
	
	void OnApplicationPause( bool pauseStatus )
    {
        
    }
	
	
	public void ShowOfferWall() 
	{
    }
	
	public void invisibleIconAd() 
	{
    }
	
	public void visibleIconAd() 
	{
    }
	
	public void RequestFullScreenAd()
	{
		RequestInterstitial() ;
	}
	
	public void ShowBannerAd()
	{
	}
	
	public void HideBannerAd()
	{
	}
		
	public void ShowFullScreenAd()
	{
	}

	void RequestInterstitial() 
	{
	}

	void ShowInterstitial() 
	{
	}

	void RequestBanner() 
	{
	} 
	
}

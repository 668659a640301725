/*
 * Drives the main menu. It shows the free-coins button only while a rewarded ad is ready, and a
 * finished ad adds 100 coins to the shared coin total. The sound setting is saved in the "music"
 * preference and applied at load. Interstitials are shown only when "NoAds" is 0. Each panel
 * button sets an animation clip and plays it with a click sound.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class MainMenuFunctions : MonoBehaviour
{
	public AnimationClip InfoAnim;
	public AnimationClip InfoClose;
	public AnimationClip MedalsAnim;
	public AnimationClip MedalsClose;
	public AnimationClip QuitAnim;
	public AnimationClip QuitClose;
	
	
	public GameObject InfoObj;
	public GameObject MedalsObj;
	public GameObject QuitObj;
	public GameObject LoadImg;
	public AudioSource Click;
	public Button SoundBtn;
	public Sprite SoundOffImg;
	public Sprite SoundOnImg;
	public AudioListener MusicAudio;
	
	int CoinsTotalCount;
	public GameObject FreeCoins;
	
	private int Music;
	/// <summary>
	/// Tracks whether the free-coins button was already shown, so it is switched on once per ready
	/// period.
	/// </summary>
	private bool AdsPanel;

	public string RateUsLink;

	void Start()
	{
		if(Advertisement.isSupported)
		{
			Advertisement.Initialize("UNITY_ADS_GAME_ID", false);
		}
		if (GoogleAnalytics.instance && Application.loadedLevel == 0) {
			GoogleAnalytics.instance.LogScreen("Main Menu");
		}
		
	}
	
	void Awake()
	{
		int NoAds = PlayerPrefs.GetInt("NoAds",0);
		if(NoAds==1)
		{
			AdmobAd.Instance().DisableAd();
		}
		// The missing key counts as 1, so sound starts on by default.
		Music=PlayerPrefs.GetInt("music",1);
		if(Music==1)
		{
			AudioListener.volume=1;
			SoundBtn.GetComponent<Image>().sprite=SoundOnImg;
			
		}
		else
		{
			AudioListener.volume=0;
			SoundBtn.GetComponent<Image>().sprite=SoundOffImg;
		}
	}
	
	void Update()
	{
		if(Advertisement.isInitialized && Advertisement.isReady())
		{
			if(!AdsPanel)
			{
				AdsPanel=true;
				FreeCoins.gameObject.SetActive(true);
			}
		}
		else
		{
			AdsPanel=false;
			FreeCoins.gameObject.SetActive(false);
		}
		// Escape opens the quit panel and, unless ads are turned off, shows an interstitial first.
		if (Input.GetKeyDown("escape"))
		{
			int NoAds = PlayerPrefs.GetInt("NoAds",0);
			
			if(NoAds==0)
			{
				AdmobAd.Instance().ShowInterstitialAd();
				AdmobAd.Instance().LoadInterstitialAd(true);
			}
			QuitObj.GetComponent<Animation>().clip=QuitAnim;
			QuitObj.GetComponent<Animation>().Play();
		}
	}
	
	public void ShowUnityAd(string zone = "rewardedVideo")
	{
		ShowOptions options =new ShowOptions();
		options.resultCallback=AdCallbackHandler;
		
		
		//Check if ad is ready
		if (Advertisement.isReady(zone) && Advertisement.isInitialized) {
			//Show the AD 
			
			Advertisement.Show (zone, options);
			Advertisement.Initialize("UNITY_ADS_GAME_ID", false);
		}
	}
	
	void AdCallbackHandler(ShowResult result)
	{
		//check result of ad was shown
		switch (result) {
		case ShowResult.Finished:
			
			CoinsTotalCount = PlayerPrefs.GetInt("NoOfCoinsCollected", 0);
			// Reward is a flat 100 coins, added to the same total the game scene saves.
			CoinsTotalCount += 100;
			PlayerPrefs.SetInt("NoOfCoinsCollected", CoinsTotalCount);
			break;
		case ShowResult.Skipped:
			break;
		case ShowResult.Failed:
			break;
		}
	}
	
	public void Medals()
	{
		MedalsObj.GetComponent<Animation>().clip=MedalsAnim;
		MedalsObj.GetComponent<Animation>().Play();
		Click.Play();
	}
	public void Info()
	{
		InfoObj.GetComponent<Animation>().clip=InfoAnim;
		InfoObj.GetComponent<Animation>().Play();
		Click.Play();
	}
	public void Quit()
	{
		Click.Play();
		Application.Quit();
	}
	
	public void InfoCloseMethod()
	{
		InfoObj.GetComponent<Animation>().clip=InfoClose;
		InfoObj.GetComponent<Animation>().Play();
		Click.Play();
	}
	public void MedalsCloseMethod()
	{
		MedalsObj.GetComponent<Animation>().clip=MedalsClose;
		MedalsObj.GetComponent<Animation>().Play();
		Click.Play();
	}
	public void QuitCloseMethod()
	{
		QuitObj.GetComponent<Animation>().clip=QuitClose;
		QuitObj.GetComponent<Animation>().Play();
		Click.Play();
	}
	/// <summary>
	/// Opens the ball selection scene, index 8, with a loading image and possibly an interstitial.
	/// </summary>
	public void BallsSelection()
	{
		int NoAds = PlayerPrefs.GetInt("NoAds",0);
		
		if(NoAds==0)
		{
			AdmobAd.Instance().ShowInterstitialAd();
			AdmobAd.Instance().LoadInterstitialAd(true);
		}
		Click.Play();
		LoadImg.SetActive(true);
		Application.LoadLevel(8);
	}
	/// <summary>
	/// Flips the saved music flag and applies it through the global listener volume and the button
	/// sprite.
	/// </summary>
	public void SoundToggle()
	{
		Music=PlayerPrefs.GetInt("music",1);
		if(Music==1)
		{
			AudioListener.volume=0;
			PlayerPrefs.SetInt("music",0);
			SoundBtn.GetComponent<Image>().sprite=SoundOffImg;
			
		}
		else
		{
			AudioListener.volume=1;
			PlayerPrefs.SetInt("music",1);
			SoundBtn.GetComponent<Image>().sprite=SoundOnImg;
		}
	}

	public string MoreLink;

	public void RateUs()
	{
		Click.Play();
		Application.OpenURL(RateUsLink);
	}

	public void MoreGames()
	{
		Click.Play();
		Application.OpenURL(MoreLink);
	}


}

/*
 * Runs one round for the player's ball. On load it applies the chosen ball's look and spare lives,
 * and it spawns pooled obstacles as the ball passes markers. Enemy hits spend a spare life, offer
 * a rewarded-ad continue, or end the round. At game over SavePrefs stores coins and any new best
 * and fills in the score texts. Interstitials are skipped whenever the "NoAds" preference is 1.
 * The static flags GiveFreeChance and TimeIsPaused are shared with other scripts.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GooglePlayGames;
using Stores;
using UnityEngine.Advertisements;

public class InitializingScript : MonoBehaviour
{
	/// <summary>
	/// PlayerPrefs key for the best score, which Start reads and SavePrefs overwrites when beaten.
	/// </summary>
	private string highScoreKey = "HighestRecordedScore";
	/// <summary>
	/// PlayerPrefs key for the coin total; the main menu adds ad rewards under the same key.
	/// </summary>
	private string CollectablesCount = "NoOfCoinsCollected";
	private int  HighestRecordedScore ;
	private int  TotalCoinsCollected;

	public GameObject GameOverTag;
	public GameObject BestImg;
	public GameObject MenuPanel;
	public GameObject spawnPoint;
	public GameObject LightC;
	public GameObject RateUsPanel;

	public Text HighscoreTxt1;
	public Text HighscoreTxt2;
	public Text HighscoreTxt3;
	public Text HighscoreTxt4;

	public AudioClip GameOverAudio;
	public AudioClip CoinCollectionAudio;
	public AudioClip Highest;

	public Material[] BallsMaterial;
	public GameObject FireParticle;

	/// <summary>
	/// Must be true for a hit with no spare lives to offer the rewarded-ad continue; NowContinue
	/// and NoSaveLife clear it.
	/// </summary>
	public static bool GiveFreeChance=false;

	private int BallNumber;
	/// <summary>
	/// Number of spare lives left; it also indexes the Chances icon to hide on the next hit.
	/// </summary>
	private int NoOfChances;
	/// <summary>
	/// Set to 1 on an enemy hit and reset to 0 in OnTriggerExit, so one obstacle costs at most one
	/// life.
	/// </summary>
	private int Once=0;
	/// <summary>
	/// Guards SavePrefs so the game-over paths store the score only once per round.
	/// </summary>
	private bool savePrefsCalled;
	public GameObject[] Chances;
	public GameObject SaveLifePop;
	/// <summary>
	/// Countdown seconds shown after a rewarded ad; CountDown decrements it and resets it to 3.
	/// </summary>
	private int time=3;
	public Text CountDownText;
	public static bool TimeIsPaused;

	private GameObject Branch;

	void Awake()
	{
		// Stored ball index; the switch maps 1..6 to material 0..5, so the default 0 keeps the
		// scene's material and no spare lives.
		BallNumber=PlayerPrefs.GetInt("BallSelected",0);
		switch(BallNumber-1)
		{
		case 0:
			gameObject.GetComponent<Renderer>().material=BallsMaterial[0];
			NoOfChances=0;
			break;
		case 1:
			gameObject.GetComponent<Renderer>().material=BallsMaterial[1];
			NoOfChances=0;
			break;
		case 2:
			gameObject.GetComponent<Renderer>().material=BallsMaterial[2];
			NoOfChances=0;
			break;
		case 3:
			gameObject.GetComponent<Renderer>().material=BallsMaterial[3];
			NoOfChances=0;
			break;
		// Ball 5 gets two spare lives, their icons and the fire effect.
		case 4:
			gameObject.GetComponent<Renderer>().material=BallsMaterial[4];
			NoOfChances=2;
			Chances[1].gameObject.SetActive(true);
			Chances[2].gameObject.SetActive(true);
			FireParticle.gameObject.SetActive(true);
		break;
		// Ball 6 gets three spare lives, icons 1 to 3.
		case 5:
			gameObject.GetComponent<Renderer>().material=BallsMaterial[5];
			Chances[1].gameObject.SetActive(true);
			Chances[2].gameObject.SetActive(true);
			Chances[3].gameObject.SetActive(true);
			NoOfChances=3;
		break;
		}
	}

	void Start()
	{
		if(Advertisement.isSupported)
		{
			Advertisement.Initialize("UNITY_ADS_GAME_ID", false);
		}
		
		// Logs a screen name for each themed scene index; other indices log nothing.
		if (GoogleAnalytics.instance) {
			if(Application.loadedLevel==1)
				GoogleAnalytics.instance.LogScreen("Day Theme");
			if(Application.loadedLevel==2)
				GoogleAnalytics.instance.LogScreen("Night Theme");
			if(Application.loadedLevel==3)
				GoogleAnalytics.instance.LogScreen("Snow Theme");
			if(Application.loadedLevel==4)
				GoogleAnalytics.instance.LogScreen("SunShine Theme");
			if(Application.loadedLevel==5)
				GoogleAnalytics.instance.LogScreen("CartooniNight Theme");
			if(Application.loadedLevel==7)
				GoogleAnalytics.instance.LogScreen("Rainy Theme");
			if(Application.loadedLevel==9)
				GoogleAnalytics.instance.LogScreen("Fantasy Theme");	
		}
			
		savePrefsCalled = false;
		// Cached so SavePrefs can compare the round's score against the stored best.
		HighestRecordedScore = PlayerPrefs.GetInt (highScoreKey, 0);
		TotalCoinsCollected= PlayerPrefs.GetInt (CollectablesCount, 0);
	}

	void Update()
	{
		// Each letter key ends the round and loads a fixed scene index, while held keys repeat
		// every frame.
		if (Input.GetKey(KeyCode.N)) {
			ScoreManager.GameOver=true;
			Application.LoadLevel(2);
		}
		if (Input.GetKey(KeyCode.S)) {
			ScoreManager.GameOver=true;
			Application.LoadLevel(4);
		}
		if (Input.GetKey(KeyCode.C)) {
			ScoreManager.GameOver=true;
			Application.LoadLevel(5);
		}
		if (Input.GetKey(KeyCode.L)) {
			ScoreManager.GameOver=true;
			Application.LoadLevel(3);
		}
		if (Input.GetKey(KeyCode.D)) {
			ScoreManager.GameOver=true;
			Application.LoadLevel(1);
		}
		// Space freezes the game through timeScale and K restores normal speed.
		if (Input.GetKey(KeyCode.Space)) {
			Time.timeScale=0.0f;
		}
		if (Input.GetKey(KeyCode.K)) {
			Time.timeScale=1.0f;
		}
	}

	void OnTriggerEnter (Collider obj)
	{
		if(obj.tag=="Respawn")
		{
			GameObject temp = null;

			// Int Random.Range excludes the top value, so i is 0 to 3 and every branch assigns
			// temp.
			int i=Random.Range(0,4);
			if(i==0)
			{
				temp=ObjectPoolerScript.current.GetPooledObjectType1();
			}
			if(i==1)
			{	
				temp=ObjectPoolerScript.current.GetPooledObjectType2();
			}
			
			if(i==2)
			{
				// Type 3 unlocks only once the score exceeds 20 and type 4 from 50; below that
				// they fall back to type 1 or 2.
				if(ScoreManager.Score>20)
				{
				temp=ObjectPoolerScript.current.GetPooledObjectType3();
				}
				else
				{
					temp=ObjectPoolerScript.current.GetPooledObjectType1();
				}	
			}
			if(i==3)
			{
				if(ScoreManager.Score>=50)
				{
				temp=ObjectPoolerScript.current.GetPooledObjectType4();
				}	
				else
				{
					temp=ObjectPoolerScript.current.GetPooledObjectType2();
				}	
				}

			
			// Places the pooled piece centred on x and z at the spawn marker's height and
			// rotation.
			temp.transform.position=new Vector3(0,spawnPoint.transform.position.y,0);
			temp.transform.rotation=spawnPoint.transform.rotation;
			// Re-enables the children, such as coins hidden when collected, before the piece is
			// shown again.
			foreach (Transform g in temp.transform) {
				g.gameObject.SetActive(true);
			}
			temp.SetActive(true);
		}
		if(obj.tag=="Enemy" && Once==0)
		{
				Debug.Log(NoOfChances);
				
				if (NoOfChances == 0) {
					
					// The continue popup is offered only when an ad is ready, the free chance is
					// unused and the rate prompt is not due.
					if (Advertisement.isInitialized && Advertisement.IsReady () && GiveFreeChance == true && !(UIFUNCTIONS.reloadedTimes % 12 == 0 && UIFUNCTIONS.reloadedTimes > 0)) {
						TimeIsPaused = true;
						SaveLifePop.gameObject.SetActive (true);
					} else {
						Chances [0].gameObject.SetActive (false);
						// A positive multiple of 12 reloads, for example 12 or 24, shows the rate
						// panel instead of the continue offer.
						if (UIFUNCTIONS.reloadedTimes % 12 == 0 && UIFUNCTIONS.reloadedTimes > 0) {
							RateUsPanel.gameObject.SetActive (true);
						}
						ShowInterstitial ();
						ScoreManager.GameOver = true;
						MenuPanel.gameObject.SetActive (false);
						if (!savePrefsCalled) {
							SavePrefs ();
							savePrefsCalled = true;
						}
						GameOverTag.GetComponent<Animation> ().Play ();
						// Makes sure the game-over animation plays at normal speed even if time
						// was frozen.
						Time.timeScale = 1;
					}
					Debug .Log("Done");
				
						
				} else {
					if (obj.tag == "Enemy") {
						// Hides the obstacle just hit and brings it back 0.25 seconds later
						// through ActivateDeactivate, so the ball passes through.
						obj.gameObject.SetActive (false);
						Branch = obj.gameObject;
						Invoke ("ActivateDeactivate", 0.25f);
					}
					if (Once == 0) {
						// With two spare lives this hides Chances[2] and leaves 1; the next hit
						// hides Chances[1] and leaves 0, and a hit after that ends the round.
						Chances [NoOfChances].gameObject.SetActive (false);
						NoOfChances = NoOfChances - 1;
						Once = 1;
					}
				}
		}
		if(obj.tag=="Coin")
		{
			GetComponent<AudioSource>().clip=CoinCollectionAudio;
			GetComponent<AudioSource>().Play();
			ScoreManager.CoinsCount+=1;
			LightC.gameObject.SetActive(true);
			obj.gameObject.SetActive(false);
			// The coin light flashes for 0.3 seconds before Deactivate hides it.
			Invoke("Deactivate",0.3f);
		}
	}

	/// <summary>
	/// Restores the obstacle saved in Branch after a spare life is used.
	/// </summary>
	void ActivateDeactivate()
	{
		Branch.gameObject.SetActive (true);
	}

	void OnTriggerExit(Collider obj)
	{
		if (obj.tag == "Enemy") {
			Once=0;
		}
	}

	/// <summary>
	/// Stores the coin total, then shows the score and best as right-aligned text. Numbers under 10
	/// get three leading spaces, under 100 two, and otherwise one, so 7, 42 and 123 line up.
	/// </summary>
	void SavePrefs()
	{
		TotalCoinsCollected = ScoreManager.CoinsCount;
		// Ball index 4 doubles the final score before it is compared with the best.
		if(BallNumber==4)
		{
			ScoreManager.Score=ScoreManager.Score*2;
			Debug.Log(ScoreManager.Score);
		}
		PlayerPrefs.SetInt(CollectablesCount, TotalCoinsCollected);

		if(ScoreManager.Score > HighestRecordedScore)
		{
			HighscoreTxt1.text="SCORE\n  ";
			if(ScoreManager.Score<10)
			{
				HighscoreTxt2.text ="   "+ ScoreManager.Score.ToString();
				HighscoreTxt3.text="  BEST";
				HighscoreTxt4.text ="   "+ ScoreManager.Score.ToString();
			}
			else if(ScoreManager.Score<100)
			{
				HighscoreTxt2.text ="  "+ ScoreManager.Score.ToString();
				HighscoreTxt3.text="  BEST";
				HighscoreTxt4.text ="  "+ ScoreManager.Score.ToString();
			}
			else
			{
				HighscoreTxt2.text =" "+ ScoreManager.Score.ToString();
				HighscoreTxt3.text="  BEST";
				HighscoreTxt4.text =" "+ ScoreManager.Score.ToString();
			}
			PlayerPrefs.SetInt (highScoreKey, ScoreManager.Score);
			PlayerPrefs.Save ();
			// The best badge and sound follow 0.8 seconds later in BestScore.
			Invoke("BestScore",0.8f);
		}
		else
		{
			HighscoreTxt1.text="SCORE\n  ";
			GetComponent<AudioSource>().clip=GameOverAudio;
			GetComponent<AudioSource>().Play();
			if(ScoreManager.Score<10)
			{
				HighscoreTxt2.text ="   "+ ScoreManager.Score.ToString();
			}
			else if(ScoreManager.Score<100)
			{
				HighscoreTxt2.text ="  "+ ScoreManager.Score.ToString();
			}
			else
			{
				HighscoreTxt2.text =" "+ ScoreManager.Score.ToString();
			}
			HighscoreTxt3.text="  BEST";
			if(HighestRecordedScore<10)
			{
				HighscoreTxt4.text ="   "+ HighestRecordedScore.ToString();
			}
			else if(HighestRecordedScore<100)
			{
				HighscoreTxt4.text ="  "+ HighestRecordedScore.ToString();
			}
			else
			{
				HighscoreTxt4.text =" "+ HighestRecordedScore.ToString();
			}
		}
	}
		
	/// <summary>
	/// Shows a rewarded ad in the given zone if it is ready; AdCallbackHandler then resumes or ends
	/// the round.
	/// </summary>
	public void SaveLife(string zone="rewardedVideo")
	{
		ShowOptions options =new ShowOptions();
		options.resultCallback=AdCallbackHandler;
		
		
		//Check if ad is ready
		if (Advertisement.isReady(zone) && Advertisement.isInitialized) {
			//Show the AD 
			Advertisement.Show (zone, options);
		}
	}
		
	void AdCallbackHandler(ShowResult result)
	{
		//check result of ad was shown
		switch (result) {
		case ShowResult.Finished:
			Debug.Log("Ad Finished. Rewarding player...");
			// Shows "3" now, then CountDown shows 2, 1 and "GO!" about a second apart before play
			// resumes.
			Invoke("CountDown",0.5f);
			CountDownText.gameObject.SetActive(true);
			CountDownText.text=""+time;

			break;
		// Skipped and failed ads end the round exactly as NoSaveLife does.
		case ShowResult.Skipped:
			Debug.Log("Ad Skipped");
			TimeIsPaused=false;
			Chances[0].gameObject.SetActive(false);
			if(UIFUNCTIONS.reloadedTimes%12 == 0 && UIFUNCTIONS.reloadedTimes>0)
			{
				RateUsPanel.gameObject.SetActive(true);
			}
			int NoAds = PlayerPrefs.GetInt("NoAds",0);

			if(NoAds==0)
			{
				ShowInterstitial();
			}
			ScoreManager.GameOver=true;
			MenuPanel.gameObject.SetActive(false);
			if(!savePrefsCalled)
			{
				SavePrefs();
				savePrefsCalled = true;
			}
			GameOverTag.GetComponent<Animation>().Play();
			Time.timeScale=1;
			break;
		case ShowResult.Failed:
			Debug.Log("Ad failed");
			TimeIsPaused=false;
			Debug.Log("runthis");
			Chances[0].gameObject.SetActive(false);
			if(UIFUNCTIONS.reloadedTimes%12 == 0 && UIFUNCTIONS.reloadedTimes>0)
			{
				RateUsPanel.gameObject.SetActive(true);
			}
			NoAds = PlayerPrefs.GetInt("NoAds",0);
			if(NoAds==0)
			{
				ShowInterstitial();
			}
			ScoreManager.GameOver=true;
			MenuPanel.gameObject.SetActive(false);
			if(!savePrefsCalled)
			{
				SavePrefs();
				savePrefsCalled = true;
			}
			GameOverTag.GetComponent<Animation>().Play();
			Time.timeScale=1;
			break;
		}
	}

	/// <summary>
	/// Called 0.2 seconds after "GO!" and unpauses play. It clears GiveFreeChance so a later hit
	/// with no lives goes straight to game over.
	/// </summary>
	void NowContinue()
	{
		CountDownText.gameObject.SetActive(false);
		GiveFreeChance=false;
		TimeIsPaused=false;
	}

	void CountDown()
	{
		time=time-1;
		if(time>0)
		{
			CountDownText.text=""+time;
			Invoke("CountDown",1.0f);
		}
		else {
			CountDownText.text="GO!";
			Invoke("NowContinue",0.2f);
			time=3;
		}
	}

	/// <summary>
	/// Handler for declining the continue: clears the pause and the free chance, then runs the
	/// game-over steps.
	/// </summary>
	public void NoSaveLife()
	{
		GiveFreeChance=false;
		TimeIsPaused=false;
		Debug.Log("runthis");
		Chances[0].gameObject.SetActive(false);
		if(UIFUNCTIONS.reloadedTimes%12 == 0 && UIFUNCTIONS.reloadedTimes>0)
		{
			RateUsPanel.gameObject.SetActive(true);
		}
		int NoAds = PlayerPrefs.GetInt("NoAds",0);

		if(NoAds==0)
		{
			ShowInterstitial();
		}
		ScoreManager.GameOver=true;
		MenuPanel.gameObject.SetActive(false);
		if(!savePrefsCalled)
		{
			SavePrefs();
			savePrefsCalled = true;
		}
		GameOverTag.GetComponent<Animation>().Play();
		Time.timeScale=1;
	}

	void Deactivate()
	{
		LightC.gameObject.SetActive(false);
	}

	void BestScore()
	{
		GetComponent<AudioSource>().clip=Highest;
		GetComponent<AudioSource>().Play();
		BestImg.gameObject.SetActive(true);
		BestImg.GetComponent<Animation>().Play();
	}

	/// <summary>
	/// Shows an interstitial, then requests the next one so it is loaded for later.
	/// </summary>
	void ShowInterstitial()
	{
		int KeepAds = PlayerPrefs.GetInt("NoAds",0);
		if(KeepAds==0)
		{
			AdmobAd.Instance().ShowInterstitialAd();
			AdmobAd.Instance().LoadInterstitialAd(true);
		}
	}
}

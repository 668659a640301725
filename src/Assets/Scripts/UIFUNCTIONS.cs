/*
 * Handles scene navigation, ads and the global audio setting. Awake loads ads unless the no-ads
 * flag is set and applies the saved music choice to AudioListener.volume. Escape and the button
 * methods switch scenes by build index. Most of them first show an interstitial when ads are
 * enabled and turn on LoadImg before the load.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class UIFUNCTIONS : MonoBehaviour {

    public AudioListener MusicAudio;
    /// <summary>
    /// Static, so once HideInfo clears it, the info panel stays hidden on later loads of scene 1
    /// for the rest of the session.
    /// </summary>
    public static bool Info = true;

    static bool NightT;
    static bool SnowT;
    static bool SunShineT;
    static bool CartooniNightT;
    
    public GameObject LoadImg, InfoPanel;

    /// <summary>
    /// Static, so it keeps counting across scene reloads; ReloadLevel uses it to space out ads and
    /// free chances.
    /// </summary>
    public static int reloadedTimes;

	// Use this for initialization
	void Awake ()
    {
        int free = PlayerPrefs.GetInt("NoAds", 0);
        if (free == 0)
        {
            AdmobAd.Instance().LoadInterstitialAd(true);
            AdmobAd.Instance().ShowBannerAd();
        }

        // Runs whether or not ads were removed; Update checks the no-ads flag itself before
        // calling Advertisement.Show.
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
        AdmobAd.Instance().LoadInterstitialAd(true);
        // Defaults to 1, so sound is on until the player turns it off; any other stored value
        // mutes all audio.
        int MusicIcon = PlayerPrefs.GetInt("music", 1);

        if (MusicIcon==1)
        {
            AudioListener.volume = 1;
        }

        else
        {
            AudioListener.volume = 0;
        }
	}
    void Start()
    {
        // Scene 1 is the one DayLevel loads; the panel appears only if HideInfo has not run this
        // session and the player has not yet reached 15 points, which ScoreManager records in the
        // Info key.
        if (Application.loadedLevel == 1)
        {
            int info = PlayerPrefs.GetInt("Info", 0);
            if (Info && info == 0)
            {
                InfoPanel.gameObject.SetActive(true);
            }
        }
    }

    // Update is called once per frame
    void Update ()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
          
            int free = PlayerPrefs.GetInt("NoAds", 0);
            if (free == 0)
            {
                Advertisement.Show();
            }
            // From scene 6, Escape goes to scene 8 through BallsMenu; from any other scene it ends
            // the round by resetting ScoreManager's statics and then loads scene 6.
            if (Application.loadedLevel == 6)
            {
                 BallsMenu();
               
                
            }
            else 
            {
             
             
            
             ScoreManager.GameOver = true;
             ScoreManager.speed = 0;
             ScoreManager.Score = 0;
             Application.LoadLevel(6);
             }
        }
	}

    public void RateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
    }

    public void ReloadLevel()
    {
        reloadedTimes++;
        // Counting reloads 1, 2, 3, 4: an interstitial shows on the 2nd and 4th, and the 4th also
        // sets GiveFreeChance.
        if (reloadedTimes % 2 == 0)
        {
            int free = PlayerPrefs.GetInt("NoAds", 0);

            if(free == 0)
            {
            AdmobAd.Instance().ShowInterstitialAd();
             AdmobAd.Instance().LoadInterstitialAd(true);
            }
            
        }
        if(reloadedTimes%4==0 && reloadedTimes>0)
        {
            InitializingScript.GiveFreeChance = true;
        }
        Application.LoadLevel(Application.loadedLevel);
    }

    /// <summary>
    /// Scene indices used by the level buttons are Day 1, Night 2, Snow 3, SunShine 4, Cartooni 5,
    /// ThemeSelection 6, Rainy 7 and Fanstasy 9; BallsMenu loads 8 without showing an ad.
    /// </summary>
    public void DayLevel()
    {
        int free = PlayerPrefs.GetInt("NoAds", 0);
        if (free == 0)
        {
            AdmobAd.Instance().ShowInterstitialAd();
            AdmobAd.Instance().LoadInterstitialAd(true);
        }
        LoadImg.SetActive(true);
        Application.LoadLevel(1);
    }
    
	public void NightLevel ()
    {
        int free = PlayerPrefs.GetInt("NoAds", 0);
        if (free == 0)
        {
            AdmobAd.Instance().ShowInterstitialAd();
            AdmobAd.Instance().LoadInterstitialAd(true);
        }
        LoadImg.SetActive(true);
        Application.LoadLevel(2);


    }

	public void SunShineLevel ()
    {
        int free = PlayerPrefs.GetInt("NoAds", 0);
        if (free == 0)
        {
            AdmobAd.Instance().ShowInterstitialAd();
            AdmobAd.Instance().LoadInterstitialAd(true);
        }
        LoadImg.SetActive(true);
        Application.LoadLevel(4);
        
    }

	public void CartooniLevel ()
    {
        int free = PlayerPrefs.GetInt("NoAds", 0);
        if (free == 0)
        {
            AdmobAd.Instance().ShowInterstitialAd();
            AdmobAd.Instance().LoadInterstitialAd(true);
        }
        LoadImg.SetActive(true);
        Application.LoadLevel(5);
        
    }

	public void SnowLevel ()
    {
        int free = PlayerPrefs.GetInt("NoAds", 0);
        if (free == 0)
        {
            AdmobAd.Instance().ShowInterstitialAd();
            AdmobAd.Instance().LoadInterstitialAd(true);
        }
        LoadImg.SetActive(true);
        Application.LoadLevel(3);
    }

    public void RainyLevel()
    {
        int free = PlayerPrefs.GetInt("NoAds", 0);
        if (free == 0)
        {
            AdmobAd.Instance().ShowInterstitialAd();
            AdmobAd.Instance().LoadInterstitialAd(true);
        }
        LoadImg.SetActive(true);
        Application.LoadLevel(7);
    }

    public void FanstasyLevel()
    {
        int free = PlayerPrefs.GetInt("NoAds", 0);
        if (free == 0)
        {
            AdmobAd.Instance().ShowInterstitialAd();
            AdmobAd.Instance().LoadInterstitialAd(true);
        }
        LoadImg.SetActive(true);
        Application.LoadLevel(9);
    }

   public void BallsMenu()
    {
        LoadImg.SetActive(true);
        Application.LoadLevel(8);
    }

   public void ThemeSelection()
   {
       int free = PlayerPrefs.GetInt("NoAds", 0);
       if (free == 0)
       {
           AdmobAd.Instance().ShowInterstitialAd();
           AdmobAd.Instance().LoadInterstitialAd(true);
       }
       LoadImg.SetActive(true);
       Application.LoadLevel(6);
   }

    
    public void HideInfo()
    {
        Info = false;
    }

}

/*
 * Runs the score clock for a round and shares game state with other scripts through static fields
 * such as speed, RotateSpeed, Score and GameOver. Start resets that state, loads the saved medal
 * and coin counts and schedules ScoreCounter once per second. Each tick adds a point unless the
 * game is over or paused and raises speed at set scores. It awards bronze, silver and gold medals
 * at 30, 50 and 75 points and saves the counts to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour {

	public static float speed;
    public static float RotateSpeed;
	public static int Score;
    public static int CoinsCount;
    /// <summary>
    /// PlayerPrefs keys for the lifetime totals of each medal.
    /// </summary>
    private string GBadgeKey = "TotalGBadges";
    private string SBadgeKey = "TotalSBadges";
    private string BBadgeKey = "TotalBBadges";
    public static int GBadge, SBadge, BBadge;
	public static bool GameOver;

	public static bool left;
	public static bool right;
	public static bool Forward;

    public GameObject GoldMedal;
    public GameObject SilverMedal;
    public GameObject BronzeMedal;
    public GameObject ScoreObj;
    public GameObject MedalsBg;




    public Text scoreTxt;
    public Text CoinTxt;

    public GameObject[] fireworks;

    public AudioClip BadgesCollectSound;
    public AudioClip BestScoreAudio;


    /// <summary>
    /// Static and not reset in Start, so the best-score cue plays at most once per app session
    /// rather than once per round.
    /// </summary>
    public static bool ScoreAnimEnable = true;


    // Use this for initialization
    void Start () {

        int free = PlayerPrefs.GetInt("NoAds", 0);
        if (free == 1)
        {
            AdmobAd.Instance().DisableAd();
        }

        GBadge = PlayerPrefs.GetInt(GBadgeKey, 0);
        SBadge = PlayerPrefs.GetInt(SBadgeKey, 0);
        BBadge = PlayerPrefs.GetInt(BBadgeKey, 0);
        left = false;
		right = false;
		GameOver = false;
		Forward = true;
        speed = 0.08f;
		Score = 0;
        CoinsCount = PlayerPrefs.GetInt("NoOfCoinsCollected");
        RotateSpeed =1.2f;
        if (!GameOver)
        {
            // The first tick comes after one second and then one every second, after the statics
            // above have been reset.
            InvokeRepeating("ScoreCounter", 1, 1);
        }
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Hides all medals when the round ends; while it runs, the coin label is refreshed each
        // frame from CoinsCount.
        if (GameOver)
        {
            GoldMedal.gameObject.SetActive(false);
            SilverMedal.gameObject.SetActive(false);
            BronzeMedal.gameObject.SetActive(false);

        }
        else
        {
            CoinTxt.text = "" + CoinsCount;
        }
	}

    public void ScoreCounter()
    {
        if (!GameOver && !InitializingScript.TimeIsPaused)
        {
            Score++;
            scoreTxt.text = "" + Score;
            int HighestScore = PlayerPrefs.GetInt("HighestRecordedScore");
            // Compared with the saved best, so the cue fires on the first point above it: with a
            // best of 40 it plays at 41.
            if (Score > HighestScore && ScoreAnimEnable)
            {
                GetComponent<AudioSource>().clip = BestScoreAudio;
                GetComponent<AudioSource>().Play();
                ScoreObj.GetComponent<Animation>().Play();
                ScoreAnimEnable = false;
            }
        }

        // Speed steps up at 15, 30, 45, 60, 75, 90, 150 and 200; after all eight steps speed is
        // 0.08 + 8 × 0.03 = 0.32 and RotateSpeed 1.2 + 8 × 0.2 = 2.8.
        if((Score % 15==0 && Score <= 90) || Score == 150 || Score == 200)
        {
            speed += 0.03f;
            RotateSpeed += 0.2f;
        }

        if (Score == 15)
        {
            // Records that the player reached 15 points; UIFUNCTIONS.Start shows the info panel
            // only while this key is still 0.
            if (PlayerPrefs.GetInt("Info", 0) != 1)
            {
                PlayerPrefs.SetInt("Info", 1);

            }
        }

        if (Score == 30)
        {
            if (!GameOver)
            {
                GetComponent<AudioSource>().clip = BadgesCollectSound;
                GetComponent<AudioSource>().Play();
                BBadge++;
                MedalsBg.gameObject.SetActive(true);
                BronzeMedal.gameObject.SetActive(true);
                BronzeMedal.GetComponent<Animation>().Play();
                fireworks[0].gameObject.SetActive(true);
                // disableFireWorks switches off all three firework objects two seconds later.
                Invoke("disableFireWorks", 2);
                PlayerPrefs.SetInt(BBadgeKey, BBadge);
            }
        }

        if (Score == 50)
        {
            if (!GameOver)
            {
                GetComponent<AudioSource>().clip = BadgesCollectSound;
                GetComponent<AudioSource>().Play();
                SBadge++;
                SilverMedal.gameObject.SetActive(true);
                SilverMedal.GetComponent<Animation>().Play();
                fireworks[1].gameObject.SetActive(true);
                Invoke("disableFireWorks", 2);
                PlayerPrefs.SetInt(SBadgeKey, SBadge);
            }
        }

        if (Score == 75)
        {
            if (!GameOver)
            {
                GetComponent<AudioSource>().clip = BadgesCollectSound;
                GetComponent<AudioSource>().Play();
                GBadge++;
                GoldMedal.gameObject.SetActive(true);
                GoldMedal.GetComponent<Animation>().Play();
                fireworks[2].gameObject.SetActive(true);
                Invoke("disableFireWorks", 2);
                PlayerPrefs.SetInt(GBadgeKey, GBadge);
            }
        }
    }
    public void disableFireWorks()
    {
        fireworks[0].gameObject.SetActive(false);
        fireworks[1].gameObject.SetActive(false);
        fireworks[2].gameObject.SetActive(false);
    }
}

/*
 * Runs a ball shop screen where the player steps through six balls, buys locked ones with saved
 * coins and picks one to play with. Count (0 to 5) tracks the slide animation position and
 * BallNumber (1 to 6) the shown ball; NextAnim and PreviousAnim move both together, and Update
 * redraws buttons, price and perk text from them every frame. Purchases and rewarded-ad coins are
 * written straight to PlayerPrefs, and SelectBall stores the choice before loading the game scene.
 * The NoAds preference set to 1 turns the interstitials off.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.Events;

public class BallsSelection : MonoBehaviour {
	public AnimationClip Anim1to2;
	public AnimationClip Anim2to1;
	public AnimationClip Anim2to3;
	public AnimationClip Anim3to2;
	public AnimationClip Anim3to4;
	public AnimationClip Anim4to3;
	public AnimationClip Anim4to5;
	public AnimationClip Anim5to4;
	public AnimationClip Anim5to6;
	public AnimationClip Anim6to5;
	/// <summary>
	/// Current slide position, 0 for the first ball; stays equal to BallNumber - 1 as long as the
	/// Previous and Next buttons gate the calls.
	/// </summary>
	int Count;
	/// <summary>
	/// Local copy of the saved coin total; each change is written back to NoOfCoinsCollected at
	/// once.
	/// </summary>
	int CoinsCount;
	public int BallNumber=1;
	/// <summary>
	/// One flag per ball, 1 meaning owned; ball 1 defaults to owned so it can always be selected.
	/// </summary>
	int[] BallsBought= new int[7];
	public Button PreviousBtn;
	public Button NextBtn;
	public Button SelectButton;
	public Button BuyButton;
	public Text CoinsText;
	public Text BallPrice;
	public Text CharText;
	public GameObject PricePanel;
	public GameObject NotEnoughMoney;
	public AudioClip ButtonClickSound;
	public AudioClip BuySound;
	public GameObject LoadImage;
	AudioSource audio;
	// Use this for initialization
	void Start () {
		// A stored 1 means ad removal was bought, so AdmobAd is told to disable its ad.
		int admobRemove = PlayerPrefs.GetInt("NoAds", 0);
		if (admobRemove == 1)
		{
			AdmobAd.Instance().DisableAd();
		}
		
		if (Advertisement.isSupported) {
			Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);
		}
		audio=gameObject.GetComponent<AudioSource>();
		CoinsCount = PlayerPrefs.GetInt("NoOfCoinsCollected");
		CoinsText.text=""+CoinsCount;
		BallsBought[0] = PlayerPrefs.GetInt("IsBall1Bought?",1);
		BallsBought[1] = PlayerPrefs.GetInt("IsBall2Bought?",0);
		BallsBought[2] = PlayerPrefs.GetInt("IsBall3Bought?",0);
		BallsBought[3] = PlayerPrefs.GetInt("IsBall4Bought?",0);
		BallsBought[4] = PlayerPrefs.GetInt("IsBall5Bought?",0);
		BallsBought[5] = PlayerPrefs.GetInt("IsBall6Bought?",0);
		BallsBought[6] = PlayerPrefs.GetInt("IsLolvoBought?",0);
	}
	
	// Update is called once per frame
	void Update () {

		CoinsText.text=""+CoinsCount;
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			LoadImage.gameObject.SetActive(true);
			Application.LoadLevel(0);
			int admobRemove = PlayerPrefs.GetInt("NoAds", 0);
			if (admobRemove == 0)
			{
				AdmobAd.Instance().ShowInterstitialAd();

				AdmobAd.Instance().LoadInterstitialAd(true);
			}

		}
		// The first ball has no perk text and no Previous step; the last position, Count 5,
		// disables Next so the counters cannot pass ball 6.
		if(Count==0){
			CharText.text="";
			PreviousBtn.interactable=false;
		}else{
			PreviousBtn.interactable=true;
		}
		if(Count==(6-1)){
			NextBtn.interactable=false;
		}else{
			NextBtn.interactable=true;
		}
		// Prices here are display only and must match the amounts BuyBall checks and subtracts,
		// for example 300 for ball 4. Owned balls skip the price update, leaving the previous
		// price text in place.
		if(BallNumber==2)
		{
			CharText.text="";
			if(BallsBought[1]==0){
				BallPrice.text=""+100;
			}
		}
		if(BallNumber==3){
			CharText.text="";
			if(BallsBought[2]==0){
				BallPrice.text=""+200;
			}
		}
		if(BallNumber==4){
			CharText.text="Score Doubler";
			if(BallsBought[3]==0){
				BallPrice.text=""+300;
			}
		}
		if(BallNumber==5){
			CharText.text="Two Life Chances";
			if(BallsBought[4]==0){
				BallPrice.text=""+500;
			}
		}
		if(BallNumber==6){
			CharText.text="Three Life Chances";
			if(BallsBought[5]==0){
				BallPrice.text=""+1000;
			}
		}
		// BallNumber starts at 1, so it is shifted down by one to index BallsBought; ball 1 is
		// owned by default and so always shows Select.
		if(BallsBought[BallNumber-1]==0){
			BuyButton.gameObject.SetActive(true);
			SelectButton.gameObject.SetActive(false);
		}
		else{
			BuyButton.gameObject.SetActive(false);
			SelectButton.gameObject.SetActive(true);
		}
	}
	public void NextAnim(){
		// BallNumber rises on every call while Count only advances below 5, which is why the Next
		// button must be disabled at the end.
		BallNumber=BallNumber+1;
		if(Count==0){
			Count=Count+1;
			GetComponent<Animation>().clip=Anim1to2;
			GetComponent<Animation>().Play();
		}
		else if(Count==1){
			Count=Count+1;
			GetComponent<Animation>().clip=Anim2to3;
			GetComponent<Animation>().Play();
		}
		else if(Count==2){
			Count=Count+1;
			GetComponent<Animation>().clip=Anim3to4;
			GetComponent<Animation>().Play();
		}
		else if(Count==3){
			Count=Count+1;
			GetComponent<Animation>().clip=Anim4to5;
			GetComponent<Animation>().Play();
		}
		else if(Count==4){
			Count=Count+1;
			GetComponent<Animation>().clip=Anim5to6;
			GetComponent<Animation>().Play();
		}
	}
	public void PreviousAnim(){
		// Mirrors NextAnim: Count falls only above 0, so disabling Previous at Count 0 keeps
		// BallNumber from reaching 0.
		BallNumber=BallNumber-1;
		if(Count==1){
			Count=Count-1;
			GetComponent<Animation>().clip=Anim2to1;
			GetComponent<Animation>().Play();
		}
		else if(Count==2){
			Count=Count-1;
			GetComponent<Animation>().clip=Anim3to2;
			GetComponent<Animation>().Play();
		}
		else if(Count==3){
			Count=Count-1;
			GetComponent<Animation>().clip=Anim4to3;
			GetComponent<Animation>().Play();
		}
		else if(Count==4){
			Count=Count-1;
			GetComponent<Animation>().clip=Anim5to4;
			GetComponent<Animation>().Play();
		}
		else if(Count==5){
			Count=Count-1;
			GetComponent<Animation>().clip=Anim6to5;
			GetComponent<Animation>().Play();
		}
	}
	/// <summary>
	/// Each ball has its own price and save key; with 250 coins, buying ball 3 spends 200, saves 50
	/// and marks IsBall3Bought? as 1. Short of coins, only the NotEnoughMoney panel opens. Ball 1
	/// has no branch, so calling this on it does nothing.
	/// </summary>
	public void BuyBall(){
		if(BallNumber==2)
		{
			if(CoinsCount>=100){
				audio.clip=BuySound;
				audio.Play();
				CoinsCount=CoinsCount-100;
				PlayerPrefs.SetInt("NoOfCoinsCollected",CoinsCount);
				PlayerPrefs.SetInt("IsBall2Bought?",1);
				BallsBought[BallNumber-1]=1;
				SelectButton.gameObject.SetActive(true);
				BuyButton.gameObject.SetActive(false);
			}else{
				NotEnoughMoney.gameObject.SetActive(true);
			}
		}
		if(BallNumber==3)
		{
			if(CoinsCount>=200){
				audio.clip=BuySound;
				audio.Play();
				CoinsCount=CoinsCount-200;
				PlayerPrefs.SetInt("NoOfCoinsCollected",CoinsCount);
				PlayerPrefs.SetInt("IsBall3Bought?",1);
				BallsBought[BallNumber-1]=1;
				SelectButton.gameObject.SetActive(true);
				BuyButton.gameObject.SetActive(false);
			}else{
				NotEnoughMoney.gameObject.SetActive(true);
			}
		}
		if(BallNumber==4)
		{
			if(CoinsCount>=300){
				audio.clip=BuySound;
				audio.Play();
				CoinsCount=CoinsCount-300;
				PlayerPrefs.SetInt("NoOfCoinsCollected",CoinsCount);
				PlayerPrefs.SetInt("IsBall4Bought?",1);
				BallsBought[BallNumber-1]=1;
				SelectButton.gameObject.SetActive(true);
				BuyButton.gameObject.SetActive(false);
			}else{
				NotEnoughMoney.gameObject.SetActive(true);
			}
		}
		if(BallNumber==5)
		{
			if(CoinsCount>=500){
				audio.clip=BuySound;
				audio.Play();
				CoinsCount=CoinsCount-500;
				PlayerPrefs.SetInt("NoOfCoinsCollected",CoinsCount);
				PlayerPrefs.SetInt("IsBall5Bought?",1);
				BallsBought[BallNumber-1]=1;
				SelectButton.gameObject.SetActive(true);
				BuyButton.gameObject.SetActive(false);
			}else{
				NotEnoughMoney.gameObject.SetActive(true);
			}
		}
		if(BallNumber==6)
		{
			if(CoinsCount>=1000){
				audio.clip=BuySound;
				audio.Play();
				CoinsCount=CoinsCount-1000;
				PlayerPrefs.SetInt("NoOfCoinsCollected",CoinsCount);
				PlayerPrefs.SetInt("IsBall6Bought?",1);
				BallsBought[BallNumber-1]=1;
				SelectButton.gameObject.SetActive(true);
				BuyButton.gameObject.SetActive(false);
			}else{
				NotEnoughMoney.gameObject.SetActive(true);
			}
		}
	}
	public void SelectBall(){
		LoadImage.gameObject.SetActive(true);
		int admobRemove = PlayerPrefs.GetInt("NoAds", 0);
		if (admobRemove == 0)
		{
			AdmobAd.Instance().ShowInterstitialAd();

			AdmobAd.Instance().LoadInterstitialAd(true);
		}

		// Saved as the 1-based BallNumber before scene 6 loads.
		PlayerPrefs.SetInt("BallSelected",BallNumber);
		Application.LoadLevel(6);
	}
	public void MainMenu()
	{

			LoadImage.gameObject.SetActive(true);
			Application.LoadLevel(0);

	}
	/// <summary>
	/// Shows a Unity Ads video for the given placement only when it is ready and the SDK is
	/// initialized, otherwise does nothing; the outcome arrives in AdCallbackHandler.
	/// </summary>
	public void ShowUnityAd(string zone = "rewardedVideo"){
		ShowOptions options = new ShowOptions ();
		options.resultCallback = AdCallbackHandler;
		if(Advertisement.isReady(zone) && Advertisement.isInitialized)
		{
			Advertisement.Show (zone, options);
			Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);
		}
	}
	void AdCallbackHandler(ShowResult result){
		switch(result){
		case ShowResult.Finished:
			Debug.Log("Ad Finished. Rewarding player...");
			// The total is reread from PlayerPrefs before adding 50, so a saved value newer than
			// the local copy is kept; 120 saved becomes 170.
			CoinsCount = PlayerPrefs.GetInt("NoOfCoinsCollected");
			CoinsCount+=50;
			PlayerPrefs.SetInt("NoOfCoinsCollected",CoinsCount);
			CoinsText.text=""+CoinsCount;
			break;
		case ShowResult.Skipped:
			Debug.Log("Ad Skipped");
			break;
		case ShowResult.Failed:
			Debug.Log("Ad failed");
			break;
		}
	}

}

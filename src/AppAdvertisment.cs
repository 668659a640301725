/*
 * Shows a cross-promotion popup: Start picks one of five game icons at random and, half a second
 * later, opens the popup only in scene 0 and only once per app run. GamePromotion then opens the
 * store page matching the same random pick.
 */
using UnityEngine;
using UnityEngine.UI;
public class AppAdvertisment : MonoBehaviour {
	public GameObject PopUp;
	public Sprite[] GameIcons;
	public Image AppAdv;
	public Image[] DownloadButton;
	bool Once;
	int Rand;
	/// <summary>
	/// Static, so it survives scene loads and keeps the popup from reappearing when the menu scene
	/// is loaded again.
	/// </summary>
	public static bool FirstTime = false;
	// Use this for initialization
	void Start () {
		Invoke("ShowPanel",0.5f);

		if(!Once){
			Once=true;
			// Integer Random.Range excludes the upper bound, giving 0 to 4, which indexes
			// GameIcons directly and must stay in step with the cases in GamePromotion.
			Rand=Random.Range(0,5);
			switch(Rand){
				case 0:
				AppAdv.GetComponent<Image>().sprite=GameIcons[0];
				break;
				case 1:
				AppAdv.GetComponent<Image>().sprite=GameIcons[1];
				break;
				case 2:
				AppAdv.GetComponent<Image>().sprite=GameIcons[2];
				break;
				case 3:
				AppAdv.GetComponent<Image>().sprite=GameIcons[3];
				break;
				case 4:
				AppAdv.GetComponent<Image>().sprite=GameIcons[4];
				break;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void GamePromotion(){
		// Load Specific Ad Url Here 
		switch(Rand){
			case 0:
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.promogame.one");
			break;
			case 1:
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.promogame.two");
			break;
			case 2:
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.promogame.one");
			break;
			case 3:
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.promogame.three");
			break;
			case 4:
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.promogame.four");
			break;
		}
	}
	void ShowPanel(){
		if(Application.loadedLevel==0){  // only on menu
			if(!FirstTime){
				FirstTime=true;
				PopUp.gameObject.SetActive(true);
			}
		}
	}
}

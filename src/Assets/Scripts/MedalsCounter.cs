/*
 * Reads the gold, silver and bronze badge totals from PlayerPrefs and shows each one, with a
 * leading space for counts under 100.
 */
using UnityEngine;
using UnityEngine.UI;

public class MedalsCounter : MonoBehaviour
{
	public Text GBadgeTxt;
	public Text SBadgeTxt;
	public Text BBadgeTxt;
	
	int Gcount;
	int  Scount;
	int  Bcount;
	
	string GBadgeKey = "TotalGBadges";
	string SBadgeKey = "TotalSBadges";
	string BBadgeKey = "TotalBBadges";
	
	
	
	void Start()
	{
		Gcount = PlayerPrefs.GetInt(GBadgeKey, 0);
		if(Gcount<100)
			GBadgeTxt.text=" "+ Gcount;
		else
			GBadgeTxt.text=""+ Gcount;
		
		Scount = PlayerPrefs.GetInt(SBadgeKey, 0);
		if(Scount<100)
			SBadgeTxt.text=" "+ Scount;
		else
			SBadgeTxt.text=""+ Scount;
		
		Bcount = PlayerPrefs.GetInt(BBadgeKey, 0);
		if(Bcount<100)
			BBadgeTxt.text=" "+ Bcount;
		else
			BBadgeTxt.text =""+ Bcount;
	}
	
	
	void Update()
	{
		
	}
}

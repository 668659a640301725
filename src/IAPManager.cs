/*
 * Button hooks that forward each coin pack or ad-removal purchase to the shared Purchaser
 * instance; the purchase work happens there, not here.
 */
using UnityEngine;

public class IAPManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void COINS100(){
		Purchaser.Instance.Buy100COINS();
	}
	public void COINS250(){
		Purchaser.Instance.Buy250COINS();
	}
	public void COINS500(){
		Purchaser.Instance.Buy500COINS();
	}
	public void COINS1000(){
		Purchaser.Instance.Buy1000COINS();
	}
	public void COINS5000(){
		Purchaser.Instance.Buy5000COINS();
	}
	public void NoAds(){
		Purchaser.Instance.BuyNoAds();
	}
}

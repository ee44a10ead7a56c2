/*
 * Keeps one persistent object that shows and hides a loading screen and a black screen around ad
 * loading, and sets up the AdMob plugin on startup.
 */
using UnityEngine;
using System.Collections;

public class LoadMaster : MonoBehaviour {
	public static LoadMaster instance;
	
	
	public GameObject loadingScreen;
	public GameObject blackScreen;


	void Awake(){
	
		instance =this;
		// Keeps this object alive across Application.LoadLevel, so instance stays valid between
		// scenes.
		DontDestroyOnLoad(instance);
		
		AdmobAd.Instance().Init("YOUR_ADMOB_AD_UNIT_ID");
	}

	public void ShowLoadingScreen(){
		instance.loadingScreen.SetActive(true);
		
	}
	
	public void CloseLoadingScreen(){
		
		instance.loadingScreen.SetActive(false);
	}
	
	public void ShowBlackScreen(){
		
		
		instance.blackScreen.SetActive(true);
	}
	
	public void CloseBlackScreen(){
		
		instance.blackScreen.SetActive(false);
	}
	
	IEnumerator ShowStartLoadingScreen()
	{
		ShowLoadingScreen();
		yield return new WaitForSeconds(6);
		
		StartCoroutine(ShowAdvertisement() );

	}
	
	
	public IEnumerator ShowAdvertisement()
	{
		float savedTimeScale = Time.timeScale;
		// WaitForSeconds runs on scaled time, so a paused game (timeScale 0) would never reach the
		// later steps. The saved scale is restored at the end.
		Time.timeScale = 1;
		
		Debug.Log("Step 1");
		ShowLoadingScreen();
		yield return new WaitForSeconds(1.5f);
		ShowBlackScreen();
		Debug.Log("Step 2");
		try{
			// Ads are skipped only when the pref is 1, and GetInt gives 0 when it is missing;
			// exceptions are swallowed so the screens still close.
			if(PlayerPrefs.GetInt("DisableAds")!=1)
				AdsHandler.Instance.LoadAd();
		}catch{}
		
		yield return new WaitForSeconds(1.5f);
		CloseLoadingScreen();
		CloseBlackScreen();
		
		Debug.Log("Step 3");
		
		Time.timeScale = savedTimeScale;
	}
	
	public IEnumerator ShowAdvertisementStart()
	{
		float savedTimeScale = Time.timeScale;
		Time.timeScale = 1;
		
	
		ShowLoadingScreen();
		yield return new WaitForSeconds(1.5f);
		ShowBlackScreen();
		try{
			if(PlayerPrefs.GetInt("DisableAds") != 1)
				AdsHandler.Instance.LoadAd();
		}catch {}
		
		Time.timeScale = savedTimeScale;
	}
}

/*
 * Drives the ad SDK's banner, interstitial and rewarded-video flows and routes their callbacks to
 * the game's windows and global state. Awake initializes the SDK if needed, shows the banner and
 * counts toward the next interstitial. InterStatiol keeps a counter in PlayerPrefs and shows an
 * interstitial only on a call with count zero once the limit is reached. A rewarded video plays as
 * soon as it loads, and closing or failing resets the fairy window's ad state.
 */
using UnityEngine;
using System.Collections;

public class ADController : MonoBehaviour {

	private bool ShowAdFlg;

	private bool HideAdFlg;

	private bool PopFlg;

	private bool escapeButton;

	private int maxAdAccoiunt;



	public GameControoler gameControoler;

	public ArratWindow arratWindow;

	private GlobalParam.STEP savedStep;

	public BattleControoler battleControoler;

	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable keeps the static SDK events from calling
	/// into this component while it is disabled or destroyed.
	/// </summary>
	void OnEnable()
	{
		GoogleMobileAd.OnRewardedVideoLoaded += AdLoadOKFlg;

		GoogleMobileAd.OnRewarded += GetAdReword;
		GoogleMobileAd.OnRewardedVideoAdClosed += AdMoviewClose;
		GoogleMobileAd.OnRewardedVideoAdFailedToLoad += AdMovieLoadDeald;	

		GoogleMobileAd.OnInterstitialOpened += OnInterstisialsOpen;
		GoogleMobileAd.OnInterstitialClosed += OnInterstisialsClosed;
	}

	void OnDisable()
	{
		GoogleMobileAd.OnRewardedVideoLoaded -= AdLoadOKFlg;
		GoogleMobileAd.OnRewarded -= GetAdReword;
		GoogleMobileAd.OnRewardedVideoAdClosed -= AdMoviewClose;
		GoogleMobileAd.OnRewardedVideoAdFailedToLoad -= AdMovieLoadDeald;

		GoogleMobileAd.OnInterstitialOpened -= OnInterstisialsOpen;
		GoogleMobileAd.OnInterstitialClosed -= OnInterstisialsClosed;
	}



	void Awake () {

		if (!GoogleMobileAd.IsInited) {
			GoogleMobileAd.Init ();
		}

		if(Application.systemLanguage.ToString()!="Japanese"){

			maxAdAccoiunt=5;
		}else{

			maxAdAccoiunt=5;
		}

		ShowAd ();

		if(PlayerPrefs.GetInt("ClearArea") > 6){
			InterStatiol(1);
		}

	}

	public void HideAd(){

		// SendMessage targets this same GameObject, so a component with a HideBanner method must
		// sit beside this one.
		gameObject.SendMessage ("HideBanner"); 


	}

	public void ShowAd(){

		gameObject.SendMessage ("ShowBanner"); 

	}

	/// <summary>
	/// Worked case with the limit of 5: a stored count of 4 plus count 1 gives 5, so on an allowed
	/// area the interstitial is only preloaded and 5 is saved. A later call with count 0 finds 5
	/// and, if the ad is ready, shows it and saves 0.
	/// </summary>
	public void InterStatiol(int count){

		var adCount=0;

		if(PlayerPrefs.HasKey("ADCount"))
		{
			adCount=PlayerPrefs.GetInt("ADCount");
		}


		adCount+=count;

		// On areas where areaID is a multiple of DragonBattleNum, no interstitial is loaded or
		// shown, but the raised count is still saved.
		if(adCount>=maxAdAccoiunt && (GlobalParam.areaID%GlobalParam.DragonBattleNum)!=0){
			if(count==0 && GoogleMobileAd.IsInterstitialReady){
				GoogleMobileAd.ShowInterstitialAd ();
				adCount=0;
			}else{
				GoogleMobileAd.LoadInterstitialAd ();
			}

			
		}

		PlayerPrefs.SetInt("ADCount",adCount);
	}

	public void StartCheckBannerCorutin(){
		StopCoroutine ("CheckShoBanner");
		StartCoroutine ("CheckShoBanner"); 
	}

	public void StopCheckBannerCorutin(){
		StopCoroutine ("CheckShoBanner");
	}
	

	
	IEnumerator CheckShoBanner(){
		while(true){
			
			yield return new WaitForSeconds(1.0f);
			
		}
	}



	public void ShowAdMoviewButton(){
		GoogleMobileAd.LoadRewardedVideo ();
	}

	public void GetAdReword2(){
		gameControoler.youseiWindow.AdMovieShowFlg = false;
		gameControoler.CloseYouseiButton();
		gameControoler.youseiWindow.adLoadObj [0].SetActive (false);
		gameControoler.youseiWindow.adLoadObj [1].SetActive (false);
		arratWindow.gameObject.SetActive (true);
		arratWindow.ShowText (4);
		
	}

	void GetAdReword(string str ,int num){


		gameControoler.youseiWindow.CallGetAdBunas ();

		
	}

	/// <summary>
	/// Fires when the video requested by ShowAdMoviewButton has loaded, so the video plays straight
	/// after loading.
	/// </summary>
	void AdLoadOKFlg(){

		GoogleMobileAd.ShowRewardedVideo ();


	}

	void AdMoviewClose(){
		
		
		gameControoler.youseiWindow.AdMovieShowFlg = false;
		gameControoler.CloseYouseiButton();
		gameControoler.youseiWindow.adLoadObj [0].SetActive (false);
		gameControoler.youseiWindow.adLoadObj [1].SetActive (false);

		
	}

	void AdMovieLoadDeald(int type){
		
		gameControoler.youseiWindow.AdMovieShowFlg = false;
		gameControoler.CloseYouseiButton();
		gameControoler.youseiWindow.adLoadObj [0].SetActive (false);
		gameControoler.youseiWindow.adLoadObj [1].SetActive (false);
		arratWindow.gameObject.SetActive (true);
		arratWindow.ShowText (4);
		
	}

	void OnInterstisialsOpen(){

		// OnInterstisialsClosed restores this saved step, which relies on this open callback
		// having run first.
		savedStep = GlobalParam.nowStep;

		GlobalParam.nowStep = GlobalParam.STEP.MENUE;

		GlobalParam.interSticalFlg = true;

	}

	void OnInterstisialsClosed(){

		GlobalParam.nowStep = savedStep;

		GlobalParam.menuOpenFlg = false;

		GlobalParam.interSticalFlg = false;

		// A pending special-treasure reward is granted only after the interstitial closes, and the
		// flag is cleared so it is granted once.
		if(GlobalParam.adTorejyarFlg){

			PlayerPrefs.SetInt("SpecialTorejyar" , GlobalParam.areaID);

			battleControoler.GetSpesialTorejyar();

			GlobalParam.itemHaveNum ++ ;

			GlobalParam.adTorejyarFlg = false;

		}
	}


}

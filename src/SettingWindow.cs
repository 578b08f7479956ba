/*
 * Toggles four settings stored as PlayerPrefs ints and keeps their ON/OFF labels in step; Start
 * only reflects the stored values in the labels. Low-cost mode also changes vsync and the target
 * frame rate when toggled.
 */
using UnityEngine;

public class SettingWindow : MonoBehaviour {

	public UILabel areaSkipLavel;
	public Color buttonColor;
	public UIButton button;
	public UILabel areaSkipTitle;
	public SoundController soundController;

	public UILabel LowCostLavel;
	public UILabel damageEffLavel;
	public UILabel ShowEffLavel;

	// Use this for initialization
	void Start () {


		// Missing keys read as 0. A stored 1 means ON for LowCostFlg but OFF for DamageEffFlg,
		// ShowEffFlg and AreaSkipFlg.
		if(PlayerPrefs.GetInt("LowCostFlg") == 0){
			LowCostLavel.text = "OFF";
		}else{
			LowCostLavel.text = "ON";
		}

		if(PlayerPrefs.GetInt("DamageEffFlg") == 0){
			damageEffLavel.text = "ON";
		}else{
			damageEffLavel.text = "OFF";
		}


		if(PlayerPrefs.GetInt("ShowEffFlg") == 0){
			ShowEffLavel.text = "ON";
		}else{
			ShowEffLavel.text = "OFF";
		}



		if(PlayerPrefs.GetInt("AreaSkipFlg") == 0){
			areaSkipLavel.text = "ON";
		}else{
			areaSkipLavel.text = "OFF";
		}

		// Until GiftMissonProgress9 reaches 1, the area-skip row is greyed out and its UIButton
		// disabled; the label still shows the stored AreaSkipFlg.
		if(PlayerPrefs.GetInt("GiftMissonProgress9") < 1 ){
			
			areaSkipLavel.color = buttonColor;
			button.defaultColor = buttonColor;
			areaSkipTitle.color = buttonColor;
			button.enabled = false;
		}


	}

	public void LowCostButton(){


		soundController.SoundPlay (0);

		if(PlayerPrefs.GetInt("LowCostFlg") == 0){
			LowCostLavel.text = "ON";
			PlayerPrefs.SetInt("LowCostFlg" ,1);
			// vSyncCount 0 is needed for targetFrameRate to take effect, capping the game at 30
			// frames per second.
			QualitySettings.vSyncCount = 0;
			Application.targetFrameRate = 30;

		}else{
			LowCostLavel.text = "OFF";
			PlayerPrefs.SetInt("LowCostFlg" ,0);
			// With vsync on, the display refresh sets the frame rate; where vsync is ignored,
			// targetFrameRate gives 60.
			QualitySettings.vSyncCount = 1;
			Application.targetFrameRate = 60;

			Debug.Log("FPS 60");
		}
	}


	public void DamageEffButton(){

		soundController.SoundPlay (0);

		if(PlayerPrefs.GetInt("DamageEffFlg") == 0){
			damageEffLavel.text = "OFF";
			PlayerPrefs.SetInt("DamageEffFlg" ,1);
		}else{
			damageEffLavel.text = "ON";
			PlayerPrefs.SetInt("DamageEffFlg" ,0);
		}
		
		
		
	}




	public void AreaSkipButton(){


		soundController.SoundPlay (0);

		if(PlayerPrefs.GetInt("AreaSkipFlg") == 0){
			areaSkipLavel.text = "OFF";
			PlayerPrefs.SetInt("AreaSkipFlg" ,1);
		}else{
			areaSkipLavel.text = "ON";
			PlayerPrefs.SetInt("AreaSkipFlg" ,0);
		}
	}



	public void ShowEffButton(){

		soundController.SoundPlay (0);
		
		if(PlayerPrefs.GetInt("ShowEffFlg") == 0){
			ShowEffLavel.text ="OFF";
			PlayerPrefs.SetInt("ShowEffFlg" ,1);
		}else{
			ShowEffLavel.text = "ON";
			PlayerPrefs.SetInt("ShowEffFlg" ,0);
		}
		
		
		
	}

}

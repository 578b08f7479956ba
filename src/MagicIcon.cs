/*
 * Controls one skill button and its cooldown. A cast passes through DoMagic to MagicControoler and
 * then to StartRetyage, which saves the cast time as ticks under "MagicRetyageTime" + ID. While
 * that key exists a cooldown is running, so the cooldown can be resumed after a reload. The
 * Retyage coroutine counts down GlobalParam.magicRetyageTime[ID], and ResetMagic deletes the key
 * and re-enables the button.
 */
using UnityEngine;
using System.Collections;

public class MagicIcon : MonoBehaviour {

	public UISprite icon;
	
	public UIButton button;
	
	public int ID;
	
	public MagicControoler magicControoler;
	
	bool retyageFlg = false;
	
	public UILabel retyageLabel;
	float retyageAddTime = 0.1f;
	
	public void CheckMagicDo () {
		// The button is usable only when no cooldown is running and tutorial flag 6 is set; before
		// that tutorial step the label also stays hidden.
		if ( retyageFlg == false &&PlayerPrefs.GetInt( "TrainingTyutorealFlg6" ) != 0) {
			button.defaultColor = magicControoler.buttonColor[0];
			button.enabled = true;
			retyageLabel.gameObject.SetActive(false);
		} else {
			button.defaultColor = magicControoler.buttonColor[1];
			button.enabled = false;
			if ( PlayerPrefs.GetInt( "TrainingTyutorealFlg6" ) != 0 ) {
				retyageLabel.gameObject.SetActive(true);
			} else {
				retyageLabel.gameObject.SetActive(false);
			}
		}
	}
	
	public void DoMagic() {
		if ( GlobalParam.menuOpenFlg == false && PlayerPrefs.GetInt( "TrainingTyutorealFlg6" ) != 0 ) {
			magicControoler.DoMagic( ID );
			StartRetyage();
		}
	}
	
	public void StartRetyage () {
		button.defaultColor = magicControoler.buttonColor[1];
		button.enabled = false;
		retyageFlg = true;
		
		if ( !PlayerPrefs.HasKey ( "MagicRetyageTime" + ID ) ) {
		
			GlobalParam.magicRetyageTime[ID] = SkillData.MagicDatas [ ID , 2];
			
			PlayerPrefs.SetString( "MagicRetyageTime" + ID, magicControoler.GetNowTime().ToString() );
		} else {
			// Resuming subtracts the real seconds elapsed from the full cooldown in column 2 of
			// MagicDatas. A cooldown of 300 with 120 elapsed leaves 180, and a negative result
			// ends the cooldown on the first tick.
			long subTime = magicControoler.GetRetyageTime( ID );
			GlobalParam.magicRetyageTime[ID] = SkillData.MagicDatas [ ID , 2] - subTime;
		}
		
		retyageLabel.gameObject.SetActive(true);
		// Stopping first keeps a single countdown running per icon.
		StopCoroutine ( "Retyage" );
		StartCoroutine ( "Retyage" );
	}
	
	public void ResetMagic () {
		StopCoroutine ( "Retyage" );
		retyageFlg = false;
		retyageLabel.gameObject.SetActive(false);
		PlayerPrefs.DeleteKey ( "MagicRetyageTime" + ID );
		CheckMagicDo();
	}
	
	IEnumerator Retyage() {
		while ( true ) {
			// Each 0.1-second wait removes 0.1 / gameSpeed, so with a gameSpeed of 2 each tick
			// removes 0.05.
			GlobalParam.magicRetyageTime[ID] -= retyageAddTime / GlobalParam.gameSpeed;
			
			retyageLabel.text = GlobalParam.magicRetyageTime[ID].ToString( "F1" );
			if ( GlobalParam.magicRetyageTime[ID] <= 0 ) {
				ResetMagic();
			}
			
			yield return new WaitForSeconds ( retyageAddTime );
		}
	}
	
	
}

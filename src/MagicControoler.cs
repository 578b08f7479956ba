/*
 * Drives three battle skills: their icons, their casts and the countdowns of the two timed
 * effects. MagicIcon calls DoMagic to apply a skill's effect and then starts its own cooldown.
 * GetRetyageTime and GetNowTime give MagicIcon the tick-based clock that its saved cooldowns rely
 * on. The gold-rush and bom-festival timers live in GlobalParam, so Start resumes a countdown when
 * its timer is still above zero.
 */
using UnityEngine;
using System.Collections;

public class MagicControoler : MonoBehaviour {

	public UILabel MPlabel;
	
	public MagicIcon[] magicIcon;
	
	public UISprite MpRing;
	
	float baseY;
	
	public Color[] buttonColor;
	
	public GameObject[] magicSkillLabel;
	
	public SoundController soundController;

	float timeCount = 0.1f;

	public GameObject beam;
	
	public BattleControoler battleControoler;
	
	void Start () {
		
		ShowMagicIcon();
		
		if ( GlobalParam.goldRasuTime > 0 ) {
			magicSkillLabel[0].SetActive(true);
			StartCoroutine ( "GoldRushTimeCount" );
		}
		if ( GlobalParam.bomFextivalTime > 0 ) {
			magicSkillLabel[1].SetActive(true);
			StartCoroutine ( "BomFestivalTimeCount" );
		}
			
	}
	

	public void ShowMagicWindow() {
		ShowMagicIcon();
	}
	
	public void ShowMagicIcon () {
	
		int skillNum = 0;
		
		
		{
			skillNum = 3;
		}
		
		// Exactly three icons are handled, so magicIcon needs at least three entries. An icon with
		// a saved cooldown start resumes its cooldown before its button state is set.
		for ( int i = 0; i < skillNum; i ++ ) {
			magicIcon[i].gameObject.SetActive(true);
			
			if ( PlayerPrefs.HasKey ( "MagicRetyageTime" + magicIcon[i].ID ) ) {
				magicIcon[i].StartRetyage();
			}
			
			magicIcon[i].CheckMagicDo();
			
			
			
			
		}

	}
	
	public void ResetMagic () {
		int skillNum = 0;
		
		
		{
			skillNum = 3;
		}
		
		for ( int i = 0; i < skillNum; i ++ ) {
			magicIcon[i].ResetMagic();
		}
	}
	
	public void DoMagic ( int ID ) {
		switch ( ID ) {
		case 0:
			GameObject beamObj = Instantiate( beam );
			
			beamObj.GetComponent<WideRangeAttack>().playerFlg = true;
			beamObj.GetComponent<WideRangeAttack>().shotID = 3;
			
			// The beam's attack is the start member's SP weapon attack raised by prestageAbrty[44]
			// percent, so 200 with a bonus of 10 becomes 220.
			double beamATK = GetState.GetSPWeaponATK( battleControoler.unitGenerate.startMemberID );
			
			beamATK += beamATK * GlobalParam.prestageAbrty[44] / 100d;
			
			beamObj.GetComponent<WideRangeAttack>().SPWeaponATK = beamATK;
			break;
		case 1:
			float goldRasuTime = 30;
			// The same percentage lengthens the durations: 30 seconds with a bonus of 10 becomes
			// 33, and 15 becomes 16.5.
			goldRasuTime += goldRasuTime * GlobalParam.prestageAbrty[44] / 100f;
			GlobalParam.goldRasuTime = goldRasuTime;
			magicSkillLabel[0].SetActive(true);
			// A running countdown is stopped first, so a recast never runs two of them.
			StopCoroutine ( "GoldRushTimeCount" );
			StartCoroutine ( "GoldRushTimeCount" );
		
			soundController.SoundPlay(13);
			
			break;
		case 2:
			float bomFestivalTime = 15;
			bomFestivalTime += bomFestivalTime * GlobalParam.prestageAbrty[44] / 100f;
			GlobalParam.bomFextivalTime = bomFestivalTime;

			magicSkillLabel[1].SetActive(true);
			StopCoroutine ( "BomFestivalTimeCount" );
			StartCoroutine ( "BomFestivalTimeCount" );
		
			soundController.SoundPlay(14);
			break;
		}
		
		// Runs for every ID, including IDs with no case.
		PlayerPrefs.SetInt("GiftMissonProgress10",PlayerPrefs.GetInt("GiftMissonProgress10") + 1 );
		if ( battleControoler.tyutorealControoler.tyutorealHand[4].activeSelf == true ) {
			battleControoler.tyutorealControoler.tyutorealHand[4].SetActive(false);
		}
	}
	
	public long GetRetyageTime ( int ID ) {
		// Reads the start ticks saved by MagicIcon; Convert.ToInt64 throws if the key holds no
		// number, so both callers check HasKey first.
		string retyageTimeStr = PlayerPrefs.GetString("MagicRetyageTime" + ID);

		long RetyageTime = System.Convert.ToInt64(retyageTimeStr);

		long nowTimeNum = System.DateTime.Now.Ticks;
		
		// A tick is 100 ns, so dividing by 10,000,000 gives whole elapsed seconds, rounded toward
		// zero; DateTime.Now is local time, so a clock change shifts the result.
		long elapsedSeconds = (nowTimeNum - RetyageTime) / 10000000;
		
		return elapsedSeconds;
	
	}
	
	public long GetNowTime () {
		return System.DateTime.Now.Ticks;
	}
	
	IEnumerator GoldRushTimeCount () {
		while ( true ) {
			// Removes 0.1 per 0.1-second wait, and only during BATTLE, so the effect pauses
			// outside battle; stopping the coroutine by name ends this loop once the time runs
			// out.
			if ( GlobalParam.nowStep == GlobalParam.STEP.BATTLE && GlobalParam.goldRasuTime > 0 ) {
				GlobalParam.goldRasuTime -= timeCount;
				
				if ( GlobalParam.goldRasuTime <= 0 ) {
					GlobalParam.goldRasuTime = 0;
					
					magicSkillLabel[0].SetActive(false);
					
					StopCoroutine ( "GoldRushTimeCount" );
				}
			}
			yield return new WaitForSeconds ( timeCount );
		}
	}
	
	IEnumerator BomFestivalTimeCount () {
		while ( true ) {
			if ( GlobalParam.nowStep == GlobalParam.STEP.BATTLE && GlobalParam.bomFextivalTime > 0 ) {
				GlobalParam.bomFextivalTime -= timeCount;
				
				if ( GlobalParam.bomFextivalTime <= 0 ) {
					GlobalParam.bomFextivalTime = 0;
					
					magicSkillLabel[1].SetActive(false);
					
					StopCoroutine ( "BomFestivalTimeCount" );
				}
			}
			yield return new WaitForSeconds ( timeCount );
		}
	}

}

/*
 * Opens and closes the battle menu and each of its sub-windows, sharing state through GlobalParam
 * flags. Every sub-window opener needs WindowOpenFlg to be false and then sets it, so only one
 * opens at a time. Every closer is blocked while WindowOpenFlg2 is set, which lasts until prestage
 * confirmation clears it in JugeButtonController. Opening the menu requests the MENUE step, and
 * closing it sets nowStep back to BATTLE. OpenUnitWindow_Shot skips the menu, and shotCutFlg makes
 * CloseTraningWindow undo the menu state as well.
 */
using UnityEngine;

public class MenuControoler : MonoBehaviour {

	public SoundController     soundControoler;
	public GameObject menuWindow;
	
	public GameObject	uiButton;
	public ADController adControoler;
	public UnitWindowController unitWndowControoler;
	public GameObject	unitListWindow;
	
	public GameObject[]	hPPanel;
	/// <summary>
	/// Set only by OpenUnitWindow_Shot and cleared whenever CloseTraningWindow passes its guard.
	/// </summary>
	bool	shotCutFlg;

	public PreStageWindow preStageWindow;
	
	public GameObject	skillPoint;

	public MissiontWindowControoler questWindow;

	public ParkWindowControoler parkWindow;

	public GameObject optionWindow;

	public HelpControoler	helpControoler;
	/// <summary>
	/// OpenHelpWindow runs only when nowStep is BATTLE, so this holds BATTLE when CloseHelpWindow
	/// copies it into nextStep.
	/// </summary>
	GlobalParam.STEP	savedStep;

	public PrestagePowerWindow PrestagePowerWindow;
	public FormationControoler formationControoler;
	public GameObject[] formationHideObj;


	public GameObject itemWindow;

	/// <summary>
	/// Rebuilt from zero on every CheckMissionBages call.
	/// </summary>
	private int	missionBageCount;
	public UILabel missionBage;

	public void OpenMenuWindow()
	{
		// The menu opens only in battle, with no step change pending, after the tutorial flag is
		// saved as nonzero. PlayerPrefs.GetInt returns 0 for a missing key, so the menu stays
		// closed until that flag is written.
		if (GlobalParam.nowStep   == GlobalParam.STEP.BATTLE && 
			GlobalParam.nextStep  == GlobalParam.STEP.NONE && 
			PlayerPrefs.GetInt("TrainingTyutorealFlg2") != 0 )
		{
			menuWindow.SetActive(true);
			menuWindow.GetComponent<TweenPosition>().PlayForward();
			uiButton.GetComponent<TweenPosition>().PlayForward();
			GlobalParam.menuOpenFlg 		= true;
			GlobalParam.nextStep	= GlobalParam.STEP.MENUE;
			soundControoler.SoundPlay(0);
			adControoler.HideAd();
			CheckMissionBages();
			// Hides the fourth tutorial hand if it is still showing when the menu opens.
			if(unitWndowControoler.unitGenerate.battlecontrooler.tyutorealControoler.tyutorealHand[3].activeSelf){
				unitWndowControoler.unitGenerate.battlecontrooler.tyutorealControoler.tyutorealHand[3].SetActive(false);
			}
		}
	}

    public void CloseMenuWindow()
	{
		// Closing is refused while any sub-window holds WindowOpenFlg.
		if(!GlobalParam.WindowOpenFlg)
		{
		    uiButton.SetActive(true);
			// The menu object stays active here; HideMenuWindow deactivates it only once
			// menuOpenFlg is false.
			menuWindow.GetComponent<TweenPosition>().PlayReverse();
			uiButton.GetComponent<TweenPosition>().PlayReverse();
			GlobalParam.menuOpenFlg = false;
			GlobalParam.nowStep	= GlobalParam.STEP.BATTLE;
			// Resets the unit cap to its base value each time the menu closes.
			GlobalParam.maxUnitNum = GlobalParam.baseUnitNum;
			soundControoler.SoundPlay(2);
			adControoler.ShowAd();
			adControoler.InterStatiol(0);
		}
	}

	public void HideMenuWindow(){
		if(!GlobalParam.menuOpenFlg)
		{
			menuWindow.SetActive(false);
		}
	}
	
	public void HideUiButton(){
		if(GlobalParam.menuOpenFlg && !GlobalParam.WindowOpenFlg)
		{
		}
	}
	
	public void OpenTraningWindow(){
		if(!GlobalParam.WindowOpenFlg){
			GlobalParam.WindowOpenFlg = true;
			unitListWindow.SetActive(true);
			unitWndowControoler.OpenUnitWindow();
			soundControoler.SoundPlay(0);
			
			// The HP panels stay hidden while the training window is open, and CloseTraningWindow
			// restores them.
			hPPanel[0].SetActive(false);
			hPPanel[1].SetActive(false);
		}
	}
	
	public void CloseTraningWindow(){
		if(!GlobalParam.WindowOpenFlg2){
			GlobalParam.WindowOpenFlg = false;
			unitListWindow.SetActive(false);
			unitWndowControoler.HideUnitWindowCamera();
			soundControoler.SoundPlay(2);
			
			hPPanel[0].SetActive(true);
			hPPanel[1].SetActive(true);

			// When the window was opened by the shortcut, this repeats CloseMenuWindow's state
			// reset, but only reverses uiButton, because menuWindow was never opened.
			if(shotCutFlg){
				uiButton.SetActive(true);
				uiButton.GetComponent<TweenPosition>().PlayReverse();
				GlobalParam.menuOpenFlg 		= false;
				GlobalParam.nowStep	= GlobalParam.STEP.BATTLE;
				GlobalParam.maxUnitNum = GlobalParam.baseUnitNum;
				soundControoler.SoundPlay(2);
				adControoler.ShowAd();
				adControoler.InterStatiol(0);
			}
			shotCutFlg = false;
		}
	}

	/// <summary>
	/// Uses the same guard as OpenMenuWindow but goes straight to the training window. If
	/// WindowOpenFlg is already set, OpenTraningWindow does nothing, although the menu state has
	/// already changed.
	/// </summary>
	public void OpenUnitWindow_Shot(){
		if(GlobalParam.nowStep   == GlobalParam.STEP.BATTLE && GlobalParam.nextStep  == GlobalParam.STEP.NONE && PlayerPrefs.GetInt("TrainingTyutorealFlg2") != 0 )
		{
			shotCutFlg = true;
			uiButton.GetComponent<TweenPosition>().PlayForward();
			GlobalParam.menuOpenFlg 		= true;
			GlobalParam.nextStep	= GlobalParam.STEP.MENUE;
			soundControoler.SoundPlay(0);
			adControoler.HideAd();
			OpenTraningWindow();
		}
	}

	public void OpenPrestageWindow(){
		if(!GlobalParam.WindowOpenFlg){
			GlobalParam.WindowOpenFlg = true;

			preStageWindow.gameObject.SetActive(true);
			preStageWindow.ShowWindow();
			soundControoler.SoundPlay(0);
		}
	}
	
	public void ClosePrestageWindow(){
		if(!GlobalParam.WindowOpenFlg2){
			GlobalParam.WindowOpenFlg = false;
			preStageWindow.gameObject.SetActive(false);
			soundControoler.SoundPlay(2);
		}
	}

	public void OpenQuestWindow(){
		if(!GlobalParam.WindowOpenFlg){
			GlobalParam.WindowOpenFlg = true;

			questWindow.gameObject.SetActive(true);
			questWindow.InstanceSkillList();
			soundControoler.SoundPlay(0);
		}
	}

	public void CloseQuestWindow(){
		if(!GlobalParam.WindowOpenFlg2){
			GlobalParam.WindowOpenFlg = false;
			questWindow.gameObject.SetActive(false);
			soundControoler.SoundPlay(2);
		}
	}
	
	public void OpenParkWindow(){
		if(!GlobalParam.WindowOpenFlg){
			GlobalParam.WindowOpenFlg = true;
			
			parkWindow.gameObject.SetActive(true);
			parkWindow.InstanceSkillList();
			soundControoler.SoundPlay(0);
		}
	}
	
	public void CloseParkWindow(){
		if(!GlobalParam.WindowOpenFlg2){
			GlobalParam.WindowOpenFlg = false;
			parkWindow.gameObject.SetActive(false);
			soundControoler.SoundPlay(2);
		}
	}
	
	public void OpenOptionWindow(){
		if(!GlobalParam.WindowOpenFlg){
			GlobalParam.WindowOpenFlg = true;
			
			optionWindow.gameObject.SetActive(true);
			soundControoler.SoundPlay(0);
		}
	}
	
	public void CloseOptionWindow(){
		if(!GlobalParam.WindowOpenFlg2){
			GlobalParam.WindowOpenFlg = false;
			optionWindow.gameObject.SetActive(false);
			soundControoler.SoundPlay(2);
		}
	}


	public void OpenHelpWindow(){
		// Unlike the other openers, this one also requires battle with no pending step, and it
		// sets menuOpenFlg itself.
		if(GlobalParam.nowStep   == GlobalParam.STEP.BATTLE && GlobalParam.nextStep  == GlobalParam.STEP.NONE && !GlobalParam.WindowOpenFlg){
			GlobalParam.menuOpenFlg = true;
			GlobalParam.WindowOpenFlg = true;
			helpControoler.gameObject.SetActive(true);
			helpControoler.ShowHelpList();
			soundControoler.SoundPlay(0);
			
			savedStep = GlobalParam.nowStep;
			GlobalParam.nextStep	= GlobalParam.STEP.MENUE;
		}
	}
	
	public void CloseHelpWindow(){
		if(!GlobalParam.WindowOpenFlg2){
			GlobalParam.WindowOpenFlg = false;
			GlobalParam.menuOpenFlg = false;
			helpControoler.gameObject.SetActive(false);
			soundControoler.SoundPlay(2);
			
			GlobalParam.nextStep = savedStep;
		}
	}


	public void OpenPrestagePoweWindow(){
		if(!GlobalParam.WindowOpenFlg){
			GlobalParam.WindowOpenFlg = true;
			
			PrestagePowerWindow.gameObject.SetActive(true);
			PrestagePowerWindow.ShowPlayerSkillWindow();
			soundControoler.SoundPlay(0);
			skillPoint.SetActive(true);
			hPPanel[0].SetActive(false);
			hPPanel[1].SetActive(false);
		}
	}
	
	public void ClosePrestagePoweWindow(){
		if(!GlobalParam.WindowOpenFlg2){
			GlobalParam.WindowOpenFlg = false;
			PrestagePowerWindow.gameObject.SetActive(false);
			soundControoler.SoundPlay(2);
			skillPoint.SetActive(false);

			// Recomputes prestage abilities, then refreshes each slot that has a member; slots
			// with ID -1 or a null controller are skipped.
			GetState.GetPrestageAbirty();
			for(int i=0;i<unitWndowControoler.unitGenerate.startMemberID.Length;i++){
				if(unitWndowControoler.unitGenerate.startMemberID[i] != -1 && unitWndowControoler.unitGenerate.playerCharacterControoler[i] != null){
					unitWndowControoler.unitGenerate.playerCharacterControoler[i].UnitDataUpData();
				}
			}
			hPPanel[0].SetActive(true);
			hPPanel[1].SetActive(true);
		}
	}

	public void OpenFormationWindow(){
		if(!GlobalParam.WindowOpenFlg){
			GlobalParam.WindowOpenFlg = true;

			formationControoler.gameObject.SetActive(true);
			// The saved formation ID is 0 when none has been stored.
			formationControoler.ShowFormation(PlayerPrefs.GetInt("FromationID"));
			soundControoler.SoundPlay(0);
		}
	}
	
	public void CloseFormationWindow(){
		if(!GlobalParam.WindowOpenFlg2){
			GlobalParam.WindowOpenFlg = false;
			formationControoler.gameObject.SetActive(false);
			formationControoler.CloseFormation();
			soundControoler.SoundPlay(2);
		}
	}

	public void OpenItemSellWindow(){
		if(!GlobalParam.WindowOpenFlg){
			GlobalParam.WindowOpenFlg = true;
			soundControoler.SoundPlay(0);
			itemWindow.SetActive(true);
			itemWindow.GetComponent<ItemWindowControoler>().CallItemWindow(0,true,0,-1,-1,2);
		}
	}

	/// <summary>
	/// Counts the gift missions whose next reward is reachable and shows that count on the badge,
	/// or hides the badge when it is 0. Missions cleared 5 or more times are skipped. The target
	/// sits in column clearCount*2; for example, a mission cleared 2 times is compared against
	/// column 4.
	/// </summary>
	public void CheckMissionBages()
	{
		missionBageCount = 0;

		for(int i=0;i<MissionData.GiftMissionDatas.GetLength(0);i++)
		{
			int clearCount = PlayerPrefs.GetInt("GiftMissonClear"+i);
			if(PlayerPrefs.GetInt("GiftMissonClear"+i) < 5)
			{
				// Column 10 equal to 1 marks missions whose progress is stored as a string and
				// parsed as long; the others store it as an int.
				if(MissionData.GiftMissionDatas[i,10] == 1){
					
					string progressText = PlayerPrefs.GetString("GiftMissonProgress"+i);
					if(long.Parse(progressText) >= MissionData.GiftMissionDatas[i,clearCount * 2])
					{
						missionBageCount +=1;
					}
					
				}else{
					if(PlayerPrefs.GetInt("GiftMissonProgress"+i) >= MissionData.GiftMissionDatas[i,clearCount * 2])
					{
						missionBageCount +=1;
					}
				}
			}
		}

		if(missionBageCount > 0){
			missionBage.gameObject.SetActive(true);
			missionBage.text = missionBageCount.ToString();
		}else{
			missionBage.gameObject.SetActive(false);
		}
	}
}

/*
 * Shows a party-join message while holding the game in a menu state. ShowText saves the current
 * step, requests TURTREAL and raises the shared flags; CloseWindow restores that step, lowers the
 * flags and hides the window.
 */
using UnityEngine;

public class AddMemberWindow : MonoBehaviour {

	public UILabel label;
	private GlobalParam.STEP savedStep;
	public GameObject menuWindow;


	public void ShowText(){
		savedStep = GlobalParam.nowStep;
		GlobalParam.nextStep = GlobalParam.STEP.TURTREAL;
		GlobalParam.menuOpenFlg = true;
		GlobalParam.WindowOpenFlg = true;
		GlobalParam.WindowOpenFlg2 = true;
		GlobalParam.WindowOpenFlg3 = true;
		// Subtracting one maps the saved ID, so an EndEventID of 3 gives case 2 (Cain); values
		// outside 1–5 leave the label's earlier text.
		switch(PlayerPrefs.GetInt("EndEventID") - 1){
		case 1:
			label.text = "[ffcc00]Tomboy Princess Rachael[-] joined your party.";
			break;
		case 2:
			label.text = "[ffcc00]Wandering knight Cain[-] joined your party.";
			break;
		case 3:
			label.text = "[ffcc00]Witch of the forest Milia[-] joined your party.";
			break;
		case 4:
			label.text = "[ffcc00]Ninja descendants Ayame[-] joined your party.";
			break;
		case 5:
			label.text = "[ffcc00]Solitary mage Johan[-] joined your party.";
			break;
		}
	}

	public void CloseWindow(){
		// Relies on ShowText having run first; otherwise this restores the enum's default value.
		GlobalParam.nowStep = savedStep;
		if(!menuWindow.activeSelf){
			Invoke("Off",0.1f);
		}
		GlobalParam.menuOpenFlg = false;
		GlobalParam.WindowOpenFlg = false;
		GlobalParam.WindowOpenFlg2 = false;
		GlobalParam.WindowOpenFlg3 = false;
		GlobalParam.addMemberFlg = false;
		this.gameObject.SetActive(false);
	}

	private void Off(){
		GlobalParam.menuOpenFlg = false;
	}
}

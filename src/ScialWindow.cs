/*
 * Shows a review-request window. ShowReviewWindow saves the current step and raises the shared
 * GlobalParam window flags. CloseReviewButton restores that step, lowers the flags and hides the
 * window, so the two calls must come in that order.
 */
using UnityEngine;

public class ScialWindow : MonoBehaviour {

	public UILabel label;
	public GameObject menuWindow;
	private GlobalParam.STEP savedStep;

	public void ShowReviewWindow () {
		savedStep = GlobalParam.nowStep;
		GlobalParam.nextStep = GlobalParam.STEP.TURTREAL;
		GlobalParam.menuOpenFlg = true;
		GlobalParam.WindowOpenFlg = true;
		GlobalParam.WindowOpenFlg2 = true;
		GlobalParam.WindowOpenFlg3 = true;
		if(GlobalParam.langage == 0) {
			label.text = "ここまで遊んでくださり\nありがとうございます\n\nもしよろしければ\nこのゲームのレビューを\n書いていただけませんか？";
		} else {
			label.text = "Thank you for\nplaying so far!\n\nWould you care to\nwrite a review?";
		}
	}
	public void ReviewWebJump () {
		string url = "https://play.google.com/store/apps/details?id=YOUR_APP_ID";
		Application.OpenURL(url);
	}
	
	public void CloseReviewButton() {
		GlobalParam.nowStep = savedStep;
		if(!menuWindow.activeSelf) {
			// When no menu window is open, Off clears menuOpenFlg again after 0.1 s.
			Invoke ("Off",0.1f);
		}
		GlobalParam.menuOpenFlg = false;
		GlobalParam.WindowOpenFlg = false;
		GlobalParam.WindowOpenFlg2 = false;
		GlobalParam.WindowOpenFlg3 = false;
		gameObject.SetActive(false);
	}
	void Off() {
		GlobalParam.menuOpenFlg = false;
	}

}

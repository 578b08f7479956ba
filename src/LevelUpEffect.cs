/*
 * Shows a level-up text tween and then hides itself and brackObj, using showEffectFlg to mark the
 * running effect.
 */
using UnityEngine;

public class LevelUpEffect : MonoBehaviour {

	public GameObject text;
	public GameObject brackObj;

	private void ShowEffect(){
		GlobalParam.showEffectFlg = true;
		text.gameObject.GetComponent<TweenScale>().ResetToBeginning();
		text.gameObject.GetComponent<TweenScale>().PlayForward();
		// The hide is scheduled half a second after the scale tween's duration ends.
		Invoke("HideEffect",text.gameObject.GetComponent<TweenScale>().duration+0.5f);
	}
	
	public void HideEffect(){
		GlobalParam.showEffectFlg = false;
		gameObject.SetActive(false);
		brackObj.SetActive(false);
	}
}

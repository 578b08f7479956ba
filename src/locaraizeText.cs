/*
 * When the system language is not Japanese, swaps the label to enText if it is set and speeds any
 * typewriter effect to 50 characters per second. With endingFlg set, it shows a fixed English
 * ending message.
 */
using UnityEngine;

public class locaraizeText : MonoBehaviour {

	public string enText;

	public bool fontEffectFlg;

	private Font enFont;

	public bool endingFlg;

	void Start()
	{
		if (Application.systemLanguage.ToString () != "Japanese") {
			if (enText != string.Empty) {
				GetComponent<UILabel> ().text = enText;
			}			

			if (GetComponent<TypewriterEffect>() != null) {
				GetComponent<TypewriterEffect> ().charsPerSecond = 50;
			}

			// Set last, so this text overrides enText.
			if (endingFlg) {
				GetComponent<UILabel> ().text = "Congratulations! \nYou completed the game!\n\nThank you for playing all the way to the end!\n\nPlease try out some of our other games.";
			}		
		}
	}
}

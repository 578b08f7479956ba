/*
 * Opens the help text for helpID when pressed.
 */
using UnityEngine;

public class HelpButton : MonoBehaviour {

	public int helpID;
	public HelpControoler helpControoler;

	public void Button(){
		helpControoler.ShowTextList(helpID);
	}

}

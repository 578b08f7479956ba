/*
 * Shows a timed pop-up plate announcing an item or gold pickup, or free text. Each show cancels
 * any pending PlateOut and HidePlate calls and restarts the in-animation, so a new show while the
 * plate is visible resets its timeline. The out-animation plays after InTime seconds, and the
 * object is deactivated hideTime seconds after that.
 */
using UnityEngine;

public class GetItemPlate : MonoBehaviour {

	public UILabel text;
	public UISprite itemIcon;
	
	public UIAtlas atlas;
	
	public GameObject newLavel;
	
	public SoundController soundControoler;
	
	/// <summary>
	/// Color markup prefixes indexed by rarity, so rearty must be 0 to 6; "[-]" in the messages
	/// ends the color.
	/// </summary>
	static string [] textColorStr = {
		"[ffffff]",
		"[4cff5b]",
		"[4ad2ff]",
		"[9300be]",
		"[ffd62f]",
		"[ff2200]",
		"[b9ffad]"
	};

	float InTime = 2.0f;
	float hideTime = 0.5f;
	
	public void GetItemShow ( int itemID, int rearty, int level ) {
		CancelInvoke ( "PlateOut" );
		CancelInvoke ( "HidePlate" );
		
		itemIcon.gameObject.SetActive (true);
		
		
		// ID 10000 is the gold case; it leaves newLavel unchanged and plays no sound.
		if ( itemID == 10000 ) {
			itemIcon.spriteName = "Money";
			
			// langage 0 selects the Japanese text.
			if ( GlobalParam.langage == 0) {
				text.text = "[ffcc00]" + GetDoropItem.GetGold() + "G[-]をGET！";
			} else {
				text.text = GetDoropItem.GetGold() + "G[-]をGET！";
			}
		
		} else {
		
			if ( GlobalParam.langage == 0) {
				text.text = textColorStr[rearty]+ "Lv." + level + " " + ItemData.ItemNameJp[itemID] + "[-]をGET！" ;
			} else {
				text.text = "You obtained an " + textColorStr[rearty] + ItemData.ItemNameEn[itemID] + "[-]!";
			}
			
			itemIcon.spriteName = "item_" + ItemData.ItemDatas [ itemID, 16 ];
			
			if ( GlobalParam.torejyarNewFlg == true ) {
				newLavel.SetActive(true);
			} else {
				newLavel.SetActive(false);
			}
			
			// Rarity 4 and above plays sound 27. Lower rarities reset the label scale and play
			// sound 18. Both sounds play 0.1 seconds after the show.
			if ( rearty >= 4 ) {
				Invoke ( "playSE1", 0.1f );
			} else {
				text.gameObject.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
				Invoke ( "playSE0", 0.1f );
			}
		}
		
		GetComponent<Animation> ().Stop ();
		GetComponent<Animation> ().Play ("ItemPlateInAnimation");
		
		Invoke ( "PlateOut", InTime );
		
	}
	
	void PlateOut () {
		
		GetComponent<Animation> ().Play ("ItemPlateOutAnimation");
		
		Invoke ( "HidePlate", hideTime );
	}
	
	void playSE0 () {
		soundControoler.SoundPlay (18);
	}
	
	void playSE1 () {
		soundControoler.SoundPlay (27);
	}
	
	void HidePlate () {
		gameObject.SetActive(false);
	}
	
	public void FreeTextShow ( string str, int type ) {
		CancelInvoke ( "PlateOut" );
		CancelInvoke ( "HidePlate" );
		
		itemIcon.gameObject.SetActive (false);
		
		text.text = str;
			
		GetComponent<Animation> ().Stop ();
		GetComponent<Animation> ().Play ("ItemPlateInAnimation");
		
		Invoke ( "PlateOut", InTime );
	}

}

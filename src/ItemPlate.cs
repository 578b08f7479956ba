/*
 * Fills one row of a scrolling item list with an item's name, level, rarity, stat and ability
 * text, and sets up one action button whose text, colour and click behaviour depend on a mode
 * number passed in as type. InstancePlate builds the row from GetState.ItemIndexData, ChoiceButton
 * acts on the same mode, and ProtectionButton flips a per-item PlayerPrefs flag and then rebuilds
 * the row. The UpdateFanction coroutine, started through StartCorutin, recycles the row. When the
 * main camera has not drawn it and it has scrolled past a y band, it jumps skipCount rows and
 * rebuilds itself for the list entry there. Equip state is read from PlayerPrefs keys of the form
 * "UnitItem"+unit+"_"+slot.
 */
using UnityEngine;
using System.Collections;

public class ItemPlate : MonoBehaviour {

	public UILabel itemNameLabel;
	
	/// <summary>
	/// Index handed to GetState.ItemIndexData; on the equipped row it is replaced by the slot's
	/// stored value.
	/// </summary>
	public int itemDataIndex;
	public bool getFlg = false;
	public GameObject newMark;
	public UILabel itemText;
	public UISprite itemIconFlame;
	public Color[] FlameColor;
	public UISprite itemIcon;
	
	public GameObject equipMark;
	
	public UnitDetealWindow unitDetealWindow;
	
	public GameObject buttonObj;
	public UILabel buttonLabel;
	
	public UILabel raretyLabel;
	public Color[] rarertyColor;
	
	private Color defaltButtonColor;
	public Color noSaleColor;
	
	/// <summary>
	/// Mode that picks the button setup in InstancePlate and the action in ChoiceButton;
	/// InstancePlate can rewrite it to 0 or 3 for equip-slot rows.
	/// </summary>
	private int type;
	/// <summary>
	/// Equip slot this list was opened for; -1 means no slot, which skips the equip handling in
	/// InstancePlate.
	/// </summary>
	private int itemPos = 0;
	public GameObject itemRockMark;
	public UISprite shaine;
	private int defoltSize;
	
	private bool instanceFlg = false;
	private int unitIndex;
	
	/// <summary>
	/// Position in GetState.haveItemDataList that this row currently shows.
	/// </summary>
	public int itemListIndex;
	/// <summary>
	/// Row slot counted down from startPlate; the row sits at startPlate.y - plateMargin *
	/// posIndex, and slot 0 is where an equipped item is shown.
	/// </summary>
	public int posIndex = 0;
	
	public bool corectionFlg = false;
	
	
	/// <summary>
	/// Seconds between recycling checks in UpdateFanction.
	/// </summary>
	private float upDateTime = 0.03f;//更新時間
	
	/// <summary>
	/// Item record from GetState.ItemIndexData: [0] row in the ItemData tables, [1..3] stats, [5]
	/// level, [6..11] ability pairs, [12] rarity, [14] the amount shown and passed on sale.
	/// </summary>
	private int[] itemDatas;
	
	
	
	Vector3 defaltGridPos;
	
	/// <summary>
	/// Vertical spacing between rows; for example, slot 7 sits 0.435 * 7 = 3.045 below startPlate.
	/// </summary>
	private float plateMargin = 0.435f;
	/// <summary>
	/// Number of rows a plate jumps when it is recycled, in both the list index and the slot.
	/// </summary>
	private int skipCount = 5;
	
	public GameObject sellObj;
	public UILabel sellLabel;
	public UILabel sellButtonLabel;
	
	public GameObject startPlate;
	public ItemWindowControoler itemWindowControoler;
	
	bool plateInstancFlg = false;
	
	private Transform _transForm;//トランスフォーム
	
	/// <summary>
	/// Set by OnWillRenderObject when the main camera draws this row, and cleared on each coroutine
	/// tick, so a true value means "seen since the last check".
	/// </summary>
	private bool _isRendered = false;//描画しているか否か
	
	public Color noProtectColor;
	public Color ProtectColor;
	
	//カメラのレンダーチェック
	void OnWillRenderObject()
	{
		//メインカメラでみてるかの判別
		if( Camera.current.tag == "MainCamera" )
		{
			_isRendered = true;//自分の姿がメインカメラに写っている時
		}
	}
	/// <summary>
	/// Loops forever at upDateTime intervals and moves the row only while it is off camera, so the
	/// jump is never seen.
	/// </summary>
	IEnumerator UpdateFanction()
	{
		while(true)
		{
	
			if( !_isRendered )
			{
				// Above 101.2 the row has scrolled off the top, so it moves skipCount slots down
				// to the bottom of the list; below 98.8 it moves back up.
				if( gameObject.transform.position.y >=  ( 101.2f) )
				{
					// If slot 0 holds an equipped item that is not counted in haveItemDataList,
					// the list index lags the slot by one. For example, slot 0 with index 0 jumps
					// to slot 5 with index 4.
					if( posIndex == 0 && PlayerPrefs.GetInt( "UnitItem"+unitIndex + "_"+ itemPos  ) != -1 && type != 2 && type != 5 && type != 6 && type != 9 )
					{
						if( itemListIndex + skipCount < GetState.haveItemDataList.Count )
						{
							itemListIndex += skipCount-1;//-1が必要なのはアイテム装着フラグが立っている場合、リストの数が１つへってしまっているから
							posIndex += skipCount;
							
							// Sets x from the window's start column and y from the slot so that
							// rows stay evenly spaced from startPlate, whatever their scrolled
							// position.
							gameObject.transform.position = new  Vector3(
								itemWindowControoler.startXPos, 
								startPlate.transform.position.y - ( plateMargin * posIndex ),
								startPlate.transform.position.z
							    );
							itemDataIndex = GetState.haveItemDataList[itemListIndex].itemIndex;
							
						
							InstancePlate(itemDataIndex,false,type,itemPos,unitIndex);
						}
					}
					else
					{	
							
						// Jumps only while an entry exists five places ahead, so the last rows
						// stay put at the end of the list.
						if( itemListIndex + skipCount < GetState.haveItemDataList.Count )
						{
							itemListIndex += skipCount;
							posIndex += skipCount;
							
							gameObject.transform.position = new  Vector3(
								itemWindowControoler.startXPos, 
								startPlate.transform.position.y - ( plateMargin * posIndex ),
								startPlate.transform.position.z
							    );
							itemDataIndex = GetState.haveItemDataList[itemListIndex].itemIndex;
						
							InstancePlate(itemDataIndex,false,type,itemPos,unitIndex);
						}
					}
				}
				else if( gameObject.transform.position.y < ( 98.8f) )
				{
					//リストを最後まで移動させた時に上にもって行けないように最後のチェックを足しました
					if( itemListIndex - skipCount >= 0 )
					{
						// The reverse jump; y is recomputed from the new posIndex instead of being
						// offset from the current position.
						itemListIndex -= skipCount;
						posIndex-=skipCount;
						
							gameObject.transform.position = new  Vector3(
								itemWindowControoler.startXPos, 
								startPlate.transform.position.y - ( plateMargin * posIndex ),
								startPlate.transform.position.z
							    );
						itemDataIndex = GetState.haveItemDataList[itemListIndex].itemIndex;
						
						InstancePlate(itemDataIndex,false,type,itemPos,unitIndex);
						
					}
					else if(  itemListIndex - skipCount == -1 && posIndex == skipCount  )
					{//指定項数より少なくなってしまう場合の処理
						// Undoes the equipped-row offset: slot 5 with index 4 goes back to slot 0
						// with index 0. InstancePlate then sees posIndex 0 and shows the equipped
						// item from PlayerPrefs.
						posIndex-=skipCount;
						itemListIndex = 0;
						gameObject.transform.position = new  Vector3(
								itemWindowControoler.startXPos, 
								startPlate.transform.position.y - ( plateMargin * posIndex ),
								startPlate.transform.position.z
							    );
						
						// itemDataIndex is not reloaded here, because on slot 0 InstancePlate
						// takes it from the equip slot when one is stored.
						InstancePlate(itemDataIndex,false,type,itemPos,unitIndex);
					}
				}
			}
			// Cleared after each check, so the next tick moves the row only if no main-camera
			// render set it again in the meantime.
			_isRendered = false;
			yield return new WaitForSeconds( upDateTime );
		}
	
	}
	
	
	private void StartCorutin()
	{
		// Starts the coroutine by name, so the name string must match the UpdateFanction method.
		StartCoroutine("UpdateFanction");
	}
	/// <summary>
	/// Rebuilds every part of the row, so it is called at first fill, on every recycle jump and
	/// after a protection toggle. The button, equip mark and text are reset first because they keep
	/// values from the previous item.
	/// </summary>
	public void InstancePlate(int _itemDataIndex,bool newFlg,int _type ,int _itemPos,int _unitIndex)
	{
		buttonObj.SetActive(true);
		equipMark.SetActive(false);
		itemText.text = string.Empty;
		
		
		// Caches the transform on the first call only.
		_transForm = _transForm ?? this.gameObject.transform;

		itemDataIndex = _itemDataIndex;
		type = _type;
		itemPos = _itemPos;
		unitIndex = _unitIndex;
		// Captures the shine height and the button's original colour once, before later calls
		// overwrite defaultColor, so defaltButtonColor keeps the starting colour.
		if( instanceFlg == false )
		{
			instanceFlg = true;
			defoltSize = shaine.height;
			
			defaltButtonColor = buttonObj.GetComponent<UIButton>().defaultColor;
		}
		
		//装備クリックからきた場合装備表示
		if( itemPos != -1 && type != 2 )
		{
			// Only slot 0 can show the equipped item; every other slot, or an empty slot stored as
			// -1, becomes a plain equip row (type 0).
			if( posIndex == 0 )
			{
				if( PlayerPrefs.GetInt( "UnitItem"+unitIndex + "_"+ itemPos  ) != -1  )
				{
					type = 3;
					itemDataIndex = PlayerPrefs.GetInt( "UnitItem"+unitIndex + "_"+ itemPos  );
				}
				else
				{
					type = 0;
				}
			}
			else
			{
				type = 0;
			}
		}

		
		// Everything below reads this record, so a bad index breaks the whole row.
		itemDatas = GetState.ItemIndexData( itemDataIndex );
		
		float LaveNum = 0;
		
		
		
		
		if( itemRockMark != null )
		{
			// A protection value of 1 tints the lock button; a missing key reads as 0, which
			// counts as unprotected.
			if( PlayerPrefs.GetInt("ProtectionItem"+itemDataIndex) == 1 )
			{
				itemRockMark.GetComponent<UIButton>().defaultColor = ProtectColor;
			}
			else
			{
				itemRockMark.GetComponent<UIButton>().defaultColor = noProtectColor;
			}
		}
		
		
		switch( itemDatas[12] )
		{
					case 0:
						LaveNum = 1.0f;
						break;
					case 1:
						LaveNum = 1.5f;
						break;
					case 2:
						LaveNum = 1.65f;
						break;
					case 3:
						LaveNum = 1.8f;
						break;
					case 4:
						LaveNum = 2.0f;
						break;
					case 5:
						LaveNum = 2.1f;
						break;
					default:
						LaveNum = 2.3f;
						break;

		}
		
		
		
		// The rarity in itemDatas[12] indexes the colour array directly, so the array needs an
		// entry for every rarity value.
		shaine.color = rarertyColor[ itemDatas[12] ];
		
		
		if( GlobalParam.langage == 0 )//JP
		{
			// Builds "[category] Lv.N name". ItemData.ItemDatas[id,16] picks the category word,
			// and the same column picks the icon below.
			itemNameLabel.text = "[" + ItemData.QuiteMarkTestJP[ ItemData.ItemDatas[itemDatas[0],16 ] ]  +"]"+ " "+ "Lv." + itemDatas[5] + " " + ItemData.ItemNameJp[ itemDatas[0] ];	
		}
		else//En
		{
			itemNameLabel.text = "[" + ItemData.QuiteMarkTestEn[ ItemData.ItemDatas[itemDatas[0],16 ] ]  +"]"+ " "+ "Lv." + itemDatas[5] + " " + ItemData.ItemNameEn[ itemDatas[0] ];	
		}
		
		itemNameLabel.color = ProtectColor;
		
		ShowRearty();
	
	
		
		
		
		int iconFrameNum = ItemData.ItemDatas[ itemDatas[0] ,16];
	
		{
			itemIcon.spriteName = ("item_"+iconFrameNum);
		}
		
		
		itemIcon.color = ProtectColor;
		
		
		//アイテムの数値表示
		for(int i = 0; i < 3; i ++ )
		{
			// A stat of 0 is skipped, so only non-zero stats print a line.
			if( itemDatas[ i + 1 ] != 0 )
			{
				SetItemNum( i + 1 );
			}
		}
		
		ShowBunasText();
		
		
		switch( type )
		{
			case 0://装備関係
				bool equipFlg = false;
				// Walks the unit's job row in JobQuiteData until it finds a match or hits -1. For
				// example, with the row {2,5,-1} and category 5, the item can be equipped; with
				// category 7 it cannot.
				for(int i = 0; i < UnitData.JobQuiteData.GetLength(1); i ++)
				{
					if( UnitData.JobQuiteData[UnitData.UnitDatas[unitDetealWindow.unitID ,15] ,i] == ItemData.ItemDatas[itemDatas[0],16 ])
					{
						equipFlg = true;
						break;
					}
					else if( UnitData.JobQuiteData[ UnitData.UnitDatas[unitDetealWindow.unitID ,15] ,i] == -1 )
					{
						break;
					}
				}
				
				
				if(equipFlg)
				{
					if( GlobalParam.langage == 0 )//JP
					{
				  		buttonLabel.text = "装備";
					}
					else//En
					{
					  	buttonLabel.text = "Equip";
					}
				  	buttonObj.GetComponent<UIButton>().enabled = true;
					
					
					buttonObj.GetComponent<UIButton>().defaultColor = unitDetealWindow.unitWindowControoler.buttonColor[0];
					buttonLabel.color = unitDetealWindow.unitWindowControoler.buttonColor[0];
				}
				else
				{
					if( GlobalParam.langage == 0 )//JP
					{
						buttonLabel.text = "装備\n不可";
					}
					else//En
					{
					  	buttonLabel.text = "Can't Equip";
					}
				  	buttonObj.GetComponent<UIButton>().enabled = false;
					
					
					buttonObj.GetComponent<UIButton>().defaultColor = unitDetealWindow.unitWindowControoler.buttonColor[1] ;
					buttonLabel.color = unitDetealWindow.unitWindowControoler.buttonColor[1];
				}
				
				
				break;
			case 1://閉じるﾎﾞﾀﾝなど
				buttonLabel.text = "CLOSE";
				break;
			case 2:
				
				
				// Sale mode: the row shows "x" plus itemDatas[14] and hides the normal button
				// label, and sale is blocked while the protection flag is 1.
				int soul = itemDatas[14];
					
				
				
				sellObj.SetActive(true);
				sellLabel.text = "x"+ soul;
				
				buttonLabel.gameObject.SetActive(false);
				
				if( PlayerPrefs.GetInt("ProtectionItem"+itemDataIndex) == 1 )
				{
					buttonObj.GetComponent<UIButton>().enabled = false;
					buttonObj.GetComponent<UIButton>().defaultColor = unitDetealWindow.unitWindowControoler.buttonColor[1];
					
					sellButtonLabel.color = noSaleColor;
				
					if( GlobalParam.langage == 0 )
					{
						sellButtonLabel.text = "売却不可" ;
					}
					else
					{
						sellButtonLabel.text = "No sale" ;
					}
				}else
				{
					buttonObj.GetComponent<UIButton>().enabled = true;
					sellButtonLabel.color = unitDetealWindow.unitWindowControoler.buttonColor[0];
					buttonObj.GetComponent<UIButton>().defaultColor = defaltButtonColor;
					if( GlobalParam.langage == 0 )
					{
						sellButtonLabel.text = "売却";
					}
					else
					{
						sellButtonLabel.text = "Sale";
					}
				}
				
				break;
			case 3://クイック装備中
				
				if(GlobalParam.langage == 0 )
				{
					buttonLabel.text = "外す";
				}
				else
				{
					buttonLabel.text = "Remove";
				}
				
				
				// The equipped row hides its button and shows the equip mark; the "Remove" text
				// set above is not visible.
				buttonObj.SetActive(false);
				
				equipMark.SetActive(true);				
				
				break;
			case 5:

					if(GlobalParam.langage == 0 )
					{
						buttonLabel.text = "選択";
					}
					else
					{
						buttonLabel.text = "Choose";
					}
					
				// Level 0 greys out the choose button and disables it.
				if(itemDatas[5] == 0 )
				{
					buttonObj.GetComponent<UIButton>().enabled = false;
					buttonObj.GetComponent<UISprite>().color = noSaleColor;
				}
				else
				{
					buttonObj.GetComponent<UIButton>().enabled = true;
					buttonObj.GetComponent<UISprite>().color = defaltButtonColor;
				}			
				
				break;
			case 6://装備任意
				if(GlobalParam.langage == 0 )
				{
					buttonLabel.text = "選択";
				}
				else
				{
					buttonLabel.text = "Choose";
				}
					
					buttonObj.GetComponent<UIButton>().enabled = true;
					buttonObj.GetComponent<UISprite>().color = defaltButtonColor;
					
				break;
			case 7://ガチャ結果ウィンドウ
				buttonLabel.text = "Close";
				
				break;
			case 8://ガチャ成功ウィンドウ
				buttonLabel.text = "Close";
				
				break;
			
			default://フリーズ防止
				
				// Any mode without its own case hides the button.
				buttonObj.SetActive(false);
				
				break;
		}
		
	}
	
	
	
	/// <summary>
	/// Plays sound 0 and then acts on the mode last set by InstancePlate. Modes 1, 7 and 8 hide the
	/// row and clear WindowOpenFlg.
	/// </summary>
	public void ChoiceButton()
	{
		
		itemWindowControoler.soundControoler.SoundPlay(0);
		switch( type )
		{
			case 0:
				// WindowOpenFlg4 blocks a second change window while one is open; case 3 checks
				// the same flag before removing.
				if( GlobalParam.WindowOpenFlg4 == false)
				{
					unitDetealWindow.OpenChangeItemWindow( itemDataIndex ,itemPos );
				
					GlobalParam.WindowOpenFlg4 = true;
				}
				
				break;
			case 1:
				
				this.gameObject.SetActive( false );
				GlobalParam.WindowOpenFlg = false;
				
				break;
			case 2:
				
					// Passes posIndex and itemListIndex along with the item so the controller
					// knows which list row was sold.
					itemWindowControoler.ItemSell(itemDatas[14],itemDataIndex,posIndex,itemListIndex);
					
				break;
			case 3:
				
				if( GlobalParam.WindowOpenFlg4 == false)
				{
					
					//べつものだったら外す
					unitDetealWindow.OutQuiteItem( itemPos );
				}
				
				break;
			
			case 5:
				
				break;
			
			case 6:
				if(GlobalParam.WindowOpenFlg == false)
				{
					GlobalParam.WindowOpenFlg = true;
				}
				
				break;
			case 7:
				this.gameObject.SetActive( false );
				GlobalParam.WindowOpenFlg = false;
				
				break;
			case 8:
				this.gameObject.SetActive( false );
				GlobalParam.WindowOpenFlg = false;
				
				break;
			case 9:
				
				break;
				
		}
	}
	
	private void ShowBunasText()
	{
		
		bool breakFlg = false;
		// Abilities are stored as three (type, value) pairs at 6/7, 8/9 and 10/11; a type of -1
		// marks an empty pair, which is skipped.
		for(int i = 0; i < 3; i ++)
		{
				if( itemDatas[ i *2 + 6] != -1 )
				{
					breakFlg = ShowAbrtyText( i , itemDatas[ i *2 + 6] , itemDatas[ i *2 + 7] );
				}
				
		}
	}
	
	//アビリティ文表示
	private bool ShowAbrtyText(int i ,int abirtyType , int koukaNum)
	{
		
		bool breakFlra = true;
		
		// Appends one line per ability after the stat lines, because InstancePlate cleared
		// itemText at its start.
		itemText.text += AbirtyText.BuildAbirtyText( abirtyType , koukaNum );
		
		itemText.text += "\n";
		return breakFlra;
	}
	
	
	
	//アイテムの数値操作をここで
	private void SetItemNum(int statIndex)
	{
		//JP
		if( GlobalParam.langage == 0 )
		{
			// HP and attack are stored in hundredths of a percent: 250 prints "+2.5%" and -150
			// prints "-1.5%". Damage cut is whole percent.
			switch(statIndex)
			{
			case 1:
			if( itemDatas[statIndex] > 0 )
			{
			itemText.text += "HP +" + ( itemDatas[statIndex]/ 100.0f ) +"%\n";
			}
			else
			{
			itemText.text += "HP " + ( itemDatas[statIndex]/100.0f) +"%\n";
			}
			
			
			
			break;
			
			case 2:
			
			if( itemDatas[statIndex] < 0)
			{
			itemText.text += "攻撃力 "  + (itemDatas[statIndex] / 100.0f)+"%\n";
			}
			else
			{
			itemText.text += "攻撃力 +"  + ( itemDatas[statIndex] / 100.0f)+"%\n";
			}
			
			
			break;
			
			case 3:
			
			if( itemDatas[statIndex] > 0)
			{
			// A negative damage-cut value gets no "+" and keeps its own minus sign.
			itemText.text += "ダメージカット率 +" + itemDatas[statIndex] +"%\n";
			}
			else
			{
			itemText.text += "ダメージカット率 " + itemDatas[statIndex] +"%\n";
			}
			
			
			break;
			
			default:
			
			if( itemDatas[statIndex] > 0)
			{
			itemText.text += "+" + itemDatas[statIndex] +"%\n";
			
			}
			else
			{
			itemText.text += itemDatas[statIndex] +"%\n";
			}
			
			break;
			}
		}
		else//Eｎ
		{
			switch(statIndex)
			{
			case 1:
			if( itemDatas[statIndex] > 0 )
			{
			itemText.text += "HP +" + ( itemDatas[statIndex]/ 100.0f ) +"%\n";
			}
			else
			{
			itemText.text += "HP " + ( itemDatas[statIndex]/100.0f) +"%\n";
			}
			
			
			
			break;
			
			case 2:
			
			if( itemDatas[statIndex] < 0)
			{
			itemText.text += "ATK "  + (itemDatas[statIndex] / 100.0f)+"%\n";
			}
			else
			{
			itemText.text += "ATK +"  + ( itemDatas[statIndex] / 100.0f)+"%\n";
			}
			
			
			break;
			
			case 3:
			
			if( itemDatas[statIndex] > 0)
			{
			itemText.text += "Reduces damage taken by " + itemDatas[statIndex] +"%\n";
			}
			else
			{
			// Flips the sign for the English wording: -10 prints "Increases damage taken by 10%".
			itemText.text += "Increases damage taken by " + ( itemDatas[statIndex] *-1 ) +"%\n";
			}
			
			
			break;
			
			default:
			
			if( itemDatas[statIndex] > 0)
			{
			itemText.text += "+" + itemDatas[statIndex] +"%\n";
			
			}
			else
			{
			itemText.text += itemDatas[statIndex] +"%\n";
			}
			
			break;
			}
		}
		
		
	}
	
	/// <summary>
	/// Sets the rarity word and colour from itemDatas[12]; values above 6 leave the label as it
	/// was.
	/// </summary>
	private void ShowRearty()
	{
		
		switch( itemDatas[12] )
		{
			case 0:
				raretyLabel.text = ( "COMMON" );
				raretyLabel.color = rarertyColor[0];
				break;
			
			case 1:
				raretyLabel.text = ( "UNCOMMON" );
				raretyLabel.color = rarertyColor[1];
				break;
			
			case 2:
				raretyLabel.text = ( "RARE" );
				raretyLabel.color = rarertyColor[2];
				break;
			
			case 3:
				raretyLabel.text = ( "S.RARE" );
				raretyLabel.color = rarertyColor[3];
				break;
			
			case 4:
				raretyLabel.text = ( "LEGEND" );
				raretyLabel.color = rarertyColor[4];
				break;
			case 5:
				raretyLabel.text = ( "UNIQUE" );
				raretyLabel.color = rarertyColor[5];
				break;
			case 6:
				raretyLabel.text = ( "ARTIFACT" );
				raretyLabel.color = rarertyColor[6];
				break;
		}
		
		
	}
	
	/// <summary>
	/// Toggles the item's protection flag in PlayerPrefs and updates the lock and action button. It
	/// then rebuilds the row, so whatever InstancePlate sets for the current mode replaces the
	/// button state set here.
	/// </summary>
	public void ProtectionButton()
	{
		itemWindowControoler.soundControoler.SoundPlay(0);
		if( PlayerPrefs.GetInt("ProtectionItem" +itemDataIndex) == 1)
		{
			
			// Unprotecting deletes the key instead of storing 0; reads then fall back to the
			// default of 0.
			PlayerPrefs.DeleteKey("ProtectionItem"+ itemDataIndex);
		
		
		
		
			itemRockMark.GetComponent<UIButton>().defaultColor = noProtectColor;
			
			if( type == 2 )//売却品の場合
			{
				if(itemPos == -1)
				{
					
					if(GlobalParam.langage == 0)
					{
						buttonLabel.text = "[ffcc00]" + itemDatas[14] +"[-]\nソウル";
					}
					else
					{
						buttonLabel.text = "[ffcc00]" + itemDatas[14] +"[-]\nSoul";
					}
					
					buttonObj.GetComponent<UIButton>().enabled = true;
					buttonObj.GetComponent<UIButton>().defaultColor = defaltButtonColor;
					
				}
				
			}
			else if( type == 9)//移動させる系
			{
				if(itemPos == -1 && itemDatas[12] > 2)
				{
					if(GlobalParam.langage == 0)
					{
						buttonLabel.text = "献上する";
					}
					else
					{
						buttonLabel.text = "Make tribute";
					}
					
					buttonObj.GetComponent<UIButton>().enabled = true;
					buttonObj.GetComponent<UIButton>().defaultColor = defaltButtonColor;
				}
				
				
			}
		}
		else
		{
			PlayerPrefs.SetInt("ProtectionItem" +itemDataIndex,  1);
			
			
			
			itemRockMark.GetComponent<UIButton>().defaultColor = ProtectColor;
			if( type == 2 )//売却品の場合
			{				
				
				// The flag was just set to 1, so here this check only tests itemPos == -1.
				if(itemPos == -1 && PlayerPrefs.GetInt("ProtectionItem"+itemDataIndex) == 1 )
				{
					buttonObj.GetComponent<UIButton>().enabled = false;
					
					
					if(GlobalParam.langage == 0)
					{
						buttonObj.GetComponentInChildren<UILabel>().text = "変換不可";
					}
					else
					{
						buttonObj.GetComponentInChildren<UILabel>().text = "No convert";
					}
					
					
					
					buttonObj.GetComponent<UIButton>().defaultColor = noSaleColor;
				}
			}
			else if( type == 9)//移動させる系
			{
				if(itemPos == -1 && PlayerPrefs.GetInt("ProtectionItem"+itemDataIndex) == 1 )
				{
					buttonObj.GetComponent<UIButton>().enabled = false;
					
					
					if(GlobalParam.langage == 0)
					{
						buttonObj.GetComponentInChildren<UILabel>().text = "献上不可";
					}
					else
					{
						buttonObj.GetComponentInChildren<UILabel>().text = "No tribute";
					}
					
					
					
					buttonObj.GetComponent<UIButton>().defaultColor = noSaleColor;
				}
			}
			
		}
		
		
		// Redraws the row from the new stored flag so the name, lock colour and sale state agree
		// with PlayerPrefs.
		InstancePlate(itemDataIndex,false,type,itemPos,unitIndex);
	}
}

/*
 * Runs a treasure box from spawn to removal. After a spawn call, a timed Invoke opens the box,
 * rolls an item rarity, generates and announces the item, and schedules the box's destruction.
 * InstanceTrejyrBox must run first, because it sets dropFlg, which later picks the destroy delay.
 * With dellFlg set, the box only shrinks away and is never opened. Opening also counts opens in
 * PlayerPrefs and, when the stored auto-sell threshold exceeds the rarity, turns the new item
 * straight into gold. A separate gold-box path swaps the sprite and plays a sound instead of
 * rolling an item.
 */
using UnityEngine;

public class TorejyarBox : MonoBehaviour {

    public bool notDestroyFlg;

	private GameObject itemObj;
    public SoundController soundControoler;
    private bool dropFlg;
    public int areaNum;
    public BattleView battleVier;
    public int StartMissionID;


    public GameObject dellEff;


    /// <summary>
    /// Both branches that open the box wait 1.5 s via Invoke; only the drop branch also plays the
    /// position tween first.
    /// </summary>
    public void InstanceTrejyrBox(bool _dropFlg, bool dellFlg)
    {
        dropFlg = _dropFlg;

        if (dellFlg)
        {
            Invoke("DellTorejyar", 1.5f);
        }
        else
        {
            if (dropFlg)
            {
                // The tween's end is pinned to where the box sits now and its start one unit above
                // that, so PlayForward drops the box into place.
                this.gameObject.GetComponent<TweenPosition>().SetEndToCurrentValue();
                this.gameObject.GetComponent<TweenPosition>().from = new Vector3(this.gameObject.GetComponent<TweenPosition>().to.x, this.gameObject.GetComponent<TweenPosition>().to.y + 1, this.gameObject.GetComponent<TweenPosition>().to.z);
                this.gameObject.GetComponent<TweenPosition>().PlayForward();

                Invoke("OpenTorejar", 1.5f);
            }
            else
            {
                Invoke("OpenTorejar", 1.5f);
            }
        }
    }

	public void OpenTorejar()
	{
        this.gameObject.GetComponent<Animator>().Play("Opening");

        PlayerPrefs.SetInt("GiftMissonProgress3", PlayerPrefs.GetInt("GiftMissonProgress3") + 1);

        int dataID = -1;

        int rarityNum = -1;

        int itemID = -1;

        int per = Random.Range(0, 10);

        {
            rarityNum = GetDoropItem.GetItemRearty();
            // A nonzero SpecialTorejyar value is used up here (reset to 0). Unless the login bonus
            // flag is set, it replaces the rolled rarity: 0–54 gives 2, 55–89 gives 3 and 90–99
            // gives 4, so a roll of 72 gives 3.
            if (PlayerPrefs.GetInt("SpecialTorejyar") != 0)
            {
                PlayerPrefs.SetInt("SpecialTorejyar",0);
                if (!GlobalParam.loginBunasFlg)
                {
                    int rarityRoll = Random.Range(0, 100);
                    if (rarityRoll < 55)
                    {
                        rarityNum = 2;
                    }
                    else if (rarityRoll < 90)
                    {
                        rarityNum = 3;
                    }
                    else
                    {
                        rarityNum = 4;
                    }
                }
            }
            // Cleared on every open, whether or not the branch above used it.
            GlobalParam.loginBunasFlg = false;
            dataID = GetDoropItem.DropItemCheck(areaNum, rarityNum);

			itemID = ItemDataGenerate.ItemGenerate(dataID, rarityNum, StartMissionID);

            battleVier.ShowGetItem(dataID, rarityNum, GlobalParam.tmpItemLevel);
		}
		      
		// The delay depends on how the box was spawned: 2 s when dropped, 2.5 s otherwise.
		if (notDestroyFlg == false)
		{
	        if (dropFlg)
	        {
	            Destroy(this.gameObject, 2f);
	        }
	        else
	        {
	            Destroy(this.gameObject, 2.5f);
	        }
		}   

        int autoSellFlg = PlayerPrefs.GetInt("AutoSellFlg");

        // Selling needs the stored threshold to be strictly above the rarity, so a missing key,
        // which reads as 0, never sells.
        if (autoSellFlg > rarityNum)
        {
            int soldItemPrice = 260;

            // The price is 260 plus 260·r²/2, truncated; for rarity 3 that is 260 + 1170 = 1430.
            soldItemPrice += (int)((soldItemPrice * rarityNum * rarityNum) / 2f);

            GlobalParam.haveGold += soldItemPrice;

            PlayerPrefs.SetString("HaveGold", GlobalParam.haveGold.ToString());

            if (itemObj != null)
            {
                itemObj.GetComponent<DropItemMove>().sellPrice = soldItemPrice;

                itemObj.GetComponent<DropItemMove>().dataIndex = -1;
            }

            // The freshly generated item's saved record is deleted and the held count lowered, so
            // the inventory no longer lists the sold item.
            PlayerPrefs.DeleteKey("ItemData" + itemID);
			GlobalParam.itemHaveNum--;
        }
	}



	/// <summary>
	/// The gold box falls from 100 units above its resting point and opens after 2 s, whether or
	/// not it dropped.
	/// </summary>
	public void InstanceGoldTrejyrBox(bool _dropFlg)
	{
		dropFlg = _dropFlg;

		if (dropFlg)
		{
			this.gameObject.GetComponent<TweenPosition>().SetEndToCurrentValue ();
			this.gameObject.GetComponent<TweenPosition>().from = new Vector3(this.gameObject.GetComponent<TweenPosition>().to.x,this.gameObject.GetComponent<TweenPosition>().to.y + 100,this.gameObject.GetComponent<TweenPosition>().to.z);
			this.gameObject.GetComponent<TweenPosition>().PlayForward ();
		}

		Invoke ("OpenGoldTorejar", 2);
	}


	private void OpenGoldTorejar()
	{
		// Appending "-op" to the current sprite name switches to the open-box sprite.
		this.gameObject.GetComponent<UISprite>().spriteName = this.gameObject.GetComponent<UISprite>().spriteName + "-op";

		GameObject.FindWithTag("SoundController").SendMessage ("SoundPlay", 26);


		if (dropFlg)
		{
			Destroy(this.gameObject, 2f);
		}
		else
		{
			Destroy(this.gameObject, 2.5f);
		}
	}

    private void DellItemObj()
    {
        Destroy(itemObj);
    }

	private void DestroyBox()
	{
		Destroy(itemObj);
		Destroy(this.gameObject);
	}

    /// <summary>
    /// Plays the scale tween and destroys the box 0.5 s later, without opening it or granting an
    /// item.
    /// </summary>
    private void DellTorejyar()
    {
        GetComponent<TweenScale>().Play();
        Destroy(this.gameObject, 0.5f);
    }
}

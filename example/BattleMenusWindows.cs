/*
 * Builds the hidden UI trees for the item list with its equip confirm, prestige, missions, diamond
 * shop, options, help, spirit powers and formation windows, and wires each controller's fields and
 * button callbacks. Each builder creates a root under ui, adds the controller, then adds labels
 * and buttons and stores them in that controller's fields. It also stores back-links on
 * MenuControoler, UnitDetealWindow and JugeButtonController, so these objects can reach one
 * another. CreateWindows calls CreatePowers between the help and formation windows. Loops copy
 * their index into a local, so each button passes its own row to its controller.
 */
using System;
using UnityEngine;

/// <summary>
/// The menus part, continued: the item list and equip confirm, prestige, missions, the diamond shop,
/// options, help, prestige powers and formation windows.
/// </summary>
public static partial class BattleMenus {

	/// <summary>
	/// Builds the item list, which has five plates and a shared StartPlate, and the EquipCheck
	/// confirm window. Both menu and d hold the same list object. Every plate and the confirm
	/// window point back to d.
	/// </summary>
	static void CreateItemWindows(Transform ui, MenuControoler menu, UnitDetealWindow d)
	{
		ItemWindowControoler w = UiKit.Obj(ui, "ItemWindow", false).AddComponent<ItemWindowControoler>();
		menu.itemWindow = w.gameObject;
		d.itemWindow = w.gameObject;
		d.itemWindowControoler = w;
		// The black back sheet is a sibling of the window under ui, not its child, so activating
		// ItemWindow does not show it. It starts inactive.
		w.backSeet = UiKit.Sprite(ui, "ItemBackSheet", "black").gameObject;
		w.backSeet.SetActive(false);
		Transform t = w.transform;
		w.soulLabel = UiKit.Label(t, "Soul");
		UiKit.Button(t, "CloseButton", "Close", w.CloseItemWindow);
		// The rows move themselves only above world y 101.2 or below 98.8 (a scroll); at rest the
		// first rows sit from y 100 down. A drag moves the List object with the rows and StartPlate.
		Transform list = UiKit.Obj(t, "List").transform;
		w.startPlate = UiKit.Obj(list, "StartPlate");
		w.startPlate.transform.position = new Vector3(0, 100, 0);
		// The list always has five plates, Item0 to Item4. Each plate gets the window, the detail
		// window and the shared StartPlate.
		w.itemPlate = new ItemPlate[5];
		for (int i = 0; i < 5; i++) {
			ItemPlate p = UiKit.Add<ItemPlate>(list, "Item" + i, false);
			Transform pt = p.transform;
			p.itemWindowControoler = w;
			p.unitDetealWindow = d;
			p.startPlate = w.startPlate;
			p.itemNameLabel = UiKit.Label(pt, "Name");
			p.raretyLabel = UiKit.Label(pt, "Rarity");
			p.itemText = UiKit.Label(pt, "Text");
			p.itemIcon = UiKit.Sprite(pt, "Icon");
			p.shaine = UiKit.Sprite(pt, "Frame", "frame");
			// Seven rarity colours: the first is On and the other six are fixed RGB values.
			p.rarertyColor = new Color[]{ On, new Color(0.3f, 1f, 0.36f, 1f), new Color(0.29f, 0.82f, 1f, 1f),
				new Color(0.58f, 0f, 0.75f, 1f), new Color(1f, 0.84f, 0.18f, 1f), new Color(1f, 0.13f, 0f, 1f), new Color(0.73f, 1f, 0.68f, 1f) };
			p.noSaleColor = Off;
			p.ProtectColor = On;
			p.noProtectColor = Off;
			UIButton choice = UiKit.Button(pt, "ChoiceButton", "", p.ChoiceButton);
			// The choice button's sprite is added after the button is built. Sell is a child of
			// that button, so hiding the button also hides the sell price and its label.
			choice.gameObject.AddComponent<UISprite>().spriteName = "button";
			p.buttonObj = choice.gameObject;
			p.buttonLabel = Caption(choice);
			p.sellObj = UiKit.Obj(choice.transform, "Sell", false);
			p.sellLabel = UiKit.Label(p.sellObj.transform, "Price");
			p.sellButtonLabel = UiKit.Label(p.sellObj.transform, "Label");
			// Shown exactly on the row of the equipped item (type 3, whose ChoiceButton is hidden):
			// tapping it takes the item off.
			p.equipMark = UiKit.Button(pt, "EquippedMark", "Remove", p.ChoiceButton).gameObject;
			// The lock button calls ProtectionButton, not ChoiceButton. ProtectColor and
			// noProtectColor are set above.
			p.itemRockMark = UiKit.Button(pt, "LockButton", "Lock", p.ProtectionButton).gameObject;
			w.itemPlate[i] = p;
		}

		// The equip confirm shows the current item beside the new one.
		QuiteCheckWindowControoler q = UiKit.Obj(ui, "EquipCheck", false).AddComponent<QuiteCheckWindowControoler>();
		d.ItemChoiceWindow = q.gameObject;
		q.unitDetealWindow = d;
		// Three colours: green first, red second and On third.
		q.color = new Color[]{ new Color(0.3f, 1f, 0.36f, 1f), new Color(1f, 0.13f, 0f, 1f), On };
		Transform qt = q.transform;
		q.titleText = new UILabel[]{ UiKit.Label(qt, "ItemNow"), UiKit.Label(qt, "ItemNew") };
		// The order is HPNow, HPNew, ATKNow, ATKNew, so even indexes hold the current values and
		// odd indexes hold the new ones.
		q.text = new UILabel[]{ UiKit.Label(qt, "HPNow"), UiKit.Label(qt, "HPNew"), UiKit.Label(qt, "ATKNow"), UiKit.Label(qt, "ATKNew") };
		UiKit.Button(qt, "YesButton", "Equip", q.YesButton);
		UiKit.Button(qt, "NoButton", "Cancel", q.NoButton);
	}

	/// <summary>
	/// Builds the prestige, missions, shop, options, help, spirit power and formation windows under
	/// ui, in that order.
	/// </summary>
	static void CreateWindows(Transform ui, MenuControoler menu, JugeButtonController juge)
	{
		PreStageWindow pre = UiKit.Obj(ui, "Prestige", false).AddComponent<PreStageWindow>();
		menu.preStageWindow = pre;
		// The prestige window is linked both ways with the judge controller and is also held by
		// the menu.
		juge.preStageWindow = pre;
		pre.jugeButtonController = juge;
		pre.buttonColor = new Color[]{ On, Off };
		Transform t = pre.transform;
		pre.areaLabel = UiKit.Label(t, "Area");
		pre.backAreaLabel = UiKit.Label(t, "BackArea");
		pre.skillPointLabel = UiKit.Label(t, "Medals");
		pre.prestagePointLabel = UiKit.Label(t, "SpiritStars");
		pre.timeLabel = UiKit.Label(t, "Time");
		pre.button = UiKit.Button(t, "PrestigeButton", "Prestige", pre.PreStageButton);
		UiKit.Button(t, "CloseButton", "Close", menu.ClosePrestageWindow);

		MissiontWindowControoler quest = UiKit.Obj(ui, "Missions", false).AddComponent<MissiontWindowControoler>();
		menu.questWindow = quest;
		quest.menuControoler = menu;
		// There is one row per entry in the first dimension of GiftMissionDatas, and all three
		// arrays have that length. With zero missions the window has only its Close button.
		int missions = MissionData.GiftMissionDatas.GetLength(0);
		quest.progressLabel = new UILabel[missions];
		quest.rewardLabel = new UILabel[missions];
		quest.claimButton = new UIButton[missions];
		for (int i = 0; i < missions; i++) {
			// The lambda needs a per-iteration copy because a for loop variable is shared across
			// iterations. Without the copy, with 3 missions every Claim button would call
			// ClaimButton(3).
			int row = i;
			Transform mt = UiKit.Obj(quest.transform, "Mission" + i).transform;
			quest.progressLabel[i] = UiKit.Label(mt, "Progress");
			quest.rewardLabel[i] = UiKit.Label(mt, "Reward");
			quest.claimButton[i] = UiKit.Button(mt, "ClaimButton", "Claim", () => quest.ClaimButton(row));
		}
		UiKit.Button(quest.transform, "CloseButton", "Close", menu.CloseQuestWindow);

		ParkWindowControoler park = UiKit.Obj(ui, "Shop", false).AddComponent<ParkWindowControoler>();
		menu.parkWindow = park;
		park.menuControoler = menu;
		t = park.transform;
		park.parkPointLabel = UiKit.Label(t, "Diamonds");
		// The names give BuyChestButton and BuyAttackBoostButton. The kind passed on click is 0
		// for the chest and 1 for the attack boost.
		string[] goods = { "Chest", "AttackBoost" };
		park.priceLabel = new UILabel[2];
		park.buyButton = new UIButton[2];
		for (int i = 0; i < 2; i++) {
			int kind = i;
			park.buyButton[i] = UiKit.Button(t, "Buy" + goods[i] + "Button", "", () => park.BuyButton(kind));
			// Each buy button's caption is stored as that good's price label.
			park.priceLabel[i] = Caption(park.buyButton[i]);
		}
		UiKit.Button(t, "CloseButton", "Close", menu.CloseParkWindow);

		SettingWindow set = UiKit.Obj(ui, "Options", false).AddComponent<SettingWindow>();
		menu.optionWindow = set.gameObject;
		set.buttonColor = Off;
		t = set.transform;
		// The three toggles start with empty text. Their captions are stored in the *Lavel fields.
		set.LowCostLavel = Caption(UiKit.Button(t, "LowCostButton", "", set.LowCostButton));
		set.damageEffLavel = Caption(UiKit.Button(t, "DamageNumbersButton", "", set.DamageEffButton));
		set.ShowEffLavel = Caption(UiKit.Button(t, "HitEffectsButton", "", set.ShowEffButton));
		set.areaSkipTitle = UiKit.Label(t, "AreaSkipTitle", "Area skip");
		// Only the area skip button is kept as set.button. Its caption is stored separately as
		// areaSkipLavel.
		set.button = UiKit.Button(t, "AreaSkipButton", "", set.AreaSkipButton);
		set.areaSkipLavel = Caption(set.button);
		UiKit.Button(t, "CloseButton", "Close", menu.CloseOptionWindow);

		HelpControoler help = UiKit.Obj(ui, "Help", false).AddComponent<HelpControoler>();
		menu.helpControoler = help;
		help.helpListWindow = UiKit.Obj(help.transform, "List");
		t = help.helpListWindow.transform;
		help.titleLabel = new UILabel[8];
		// Eight topics, each with helpID i. The UIButton is added by hand and its click calls the
		// topic's own Button.
		for (int i = 0; i < 8; i++) {
			HelpButton topic = UiKit.Add<HelpButton>(t, "Topic" + i);
			topic.helpID = i;
			topic.helpControoler = help;
			UIButton b = topic.gameObject.AddComponent<UIButton>();
			b.onClick.Add(new EventDelegate(topic.Button));
			help.titleLabel[i] = UiKit.Label(topic.transform, "Label");
		}
		// The privacy and close buttons sit on the List page, so they hide with it.
		UiKit.Button(t, "PrivacyPolicyButton", "Privacy Policy", help.PrivacyPolicyJump);
		UiKit.Button(t, "CloseButton", "Close", menu.CloseHelpWindow);
		// The text page starts hidden. Its Close calls the help controller itself, while the
		// list's Close calls the menu.
		help.textWindow = UiKit.Obj(help.transform, "Page", false);
		t = help.textWindow.transform;
		help.TitleLabel = UiKit.Label(t, "Title");
		help.TextLabel = UiKit.Label(t, "Text");
		help.backButton = UiKit.Button(t, "BackButton", "Back", help.BackButton).gameObject;
		help.nextButton = UiKit.Button(t, "NextButton", "Next", help.NextButton).gameObject;
		UiKit.Button(t, "CloseButton", "Close", help.CloseHelpWindow);

		CreatePowers(ui, menu);

		FormationControoler form = UiKit.Obj(ui, "Formation", false).AddComponent<FormationControoler>();
		menu.formationControoler = form;
		// The formation controller's parentObj is its own root object.
		form.parentObj = form.gameObject;
		form.color = new Color[]{ On, new Color(1f, 0.8f, 0f, 1f) };
		t = form.transform;
		form.formationWindowLabel = new UILabel[]{ UiKit.Label(t, "Name"), UiKit.Label(t, "Text") };
		// There are six separate handlers, not one indexed closure, so Formation3 calls
		// FormationButton3. The array and both field arrays all have length 6.
		Action[] pick = { form.FormationButton0, form.FormationButton1, form.FormationButton2, form.FormationButton3, form.FormationButton4, form.FormationButton5 };
		form.button = new UIButton[6];
		form.buttonLabel = new UILabel[6];
		for (int i = 0; i < 6; i++) {
			form.button[i] = UiKit.Button(t, "Formation" + i, "", pick[i]);
			form.buttonLabel[i] = Caption(form.button[i]);
		}
		UiKit.Button(t, "CloseButton", "Close", menu.CloseFormationWindow);
	}

	/// <summary>
	/// Builds the spirit power grid and its detail window, which is a separate root under ui. The
	/// two windows are linked both ways.
	/// </summary>
	static void CreatePowers(Transform ui, MenuControoler menu)
	{
		PrestagePowerWindow w = UiKit.Obj(ui, "SpiritPowers", false).AddComponent<PrestagePowerWindow>();
		menu.PrestagePowerWindow = w;
		Transform t = w.transform;
		w.skillPoint = UiKit.Label(t, "Stars");
		// The Stars label object is also the menu's skillPoint. It starts inactive even though it
		// lives inside the powers window.
		menu.skillPoint = w.skillPoint.gameObject;
		menu.skillPoint.SetActive(false);
		// There is one icon per row of PrestagePowerData, with ID equal to the row index. Each
		// icon's click calls SkillOpenButton.
		for (int id = 0; id < UnitData.PrestagePowerData.GetLength(0); id++) {
			PrestagePowerIcon icon = UiKit.Add<PrestagePowerIcon>(t, "Power" + id);
			icon.ID = id;
			icon.prestagePowerWindow = w;
			icon.buttonColor = new Color[]{ On, Off };
			icon.button = icon.gameObject.AddComponent<UIButton>();
			icon.button.onClick.Add(new EventDelegate(icon.SkillOpenButton));
			icon.icon = UiKit.Sprite(icon.transform, "Icon");
			icon.levelLavel = UiKit.Label(icon.transform, "Level");
		}
		UiKit.Button(t, "CloseButton", "Close", menu.ClosePrestagePoweWindow);

		PrestagePowerDetealWindow d = UiKit.Obj(ui, "SpiritPowerDetail", false).AddComponent<PrestagePowerDetealWindow>();
		// The powers window holds the detail window only as a GameObject.
		w.prestagePowerDetealWindow = d.gameObject;
		d.prestagePowerWindow = w;
		d.buttonColor = new Color[]{ On, Off };
		t = d.transform;
		d.icon = UiKit.Sprite(t, "Icon");
		d.skillName = UiKit.Label(t, "Name");
		d.skillText = UiKit.Label(t, "Now");
		d.upGreadTitle = UiKit.Label(t, "NextTitle");
		d.upGreadText = UiKit.Label(t, "Next");
		d.skillPoint = UiKit.Label(t, "Stars");
		d.needSkillPoint = UiKit.Label(t, "Cost");
		d.button = UiKit.Button(t, "UnlockButton", "", d.UnLockButton);
		d.buttonText = Caption(d.button);
		// The UpgradeEffect label's object goes through Effect<TweenScale>. The field takes the
		// UILabel from the object that call returns.
		d.upGreadEffLabel = Effect<TweenScale>(UiKit.Label(t, "UpgradeEffect").gameObject).GetComponent<UILabel>();
		UiKit.Button(t, "CloseButton", "Close", d.CloseSkillDetealWindow);
	}
}

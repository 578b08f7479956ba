/*
 * Builds the menu bar, the menu panel, and the training, unit-detail, skill-detail and confirm
 * windows, then calls CreateItemWindows and CreateWindows for the rest. Create runs the builders
 * in a chain, so each one receives what an earlier one returned: the training window goes to the
 * unit detail, and the unit detail goes to the item windows and the confirm window. CreateJuge
 * reads the unit detail's itemWindowControoler, so it is called after CreateItemWindows. Wire must
 * run after Create. It finds sound, UnitGenerate, ArratWindow, ADController, BattleControoler and
 * GameControoler, and reaches each window through fields stored during Create.
 */
using System;
using UnityEngine;

/// <summary>
/// The menus part of the Battle scene, under "UI Root": the menu bar, MenuControoler's menu and every
/// window it opens (training, unit detail, titles and skills, confirm, items, prestige, missions,
/// shop, options, help, prestige powers, formation). Each window is a child of "UI Root", hidden
/// until its Open call; each handler a player reaches is the onClick of its UIButton.
/// BattleMenusWindows.cs builds the windows the menu opens besides training and the unit detail.
/// </summary>
public static partial class BattleMenus {

	/// <summary>
	/// On and Off form the two-entry color arrays given to the training window, the title rows and
	/// the class plates.
	/// </summary>
	static readonly Color On = Color.white;
	static readonly Color Off = new Color(0.5f, 0.5f, 0.5f, 1f);

	public static void Create()
	{
		Transform ui = EngineHost.Find<UIRoot>().transform;

		// The menu starts hidden, and its menuWindow field points at its own GameObject.
		MenuControoler menu = UiKit.Obj(ui, "Menu", false).AddComponent<MenuControoler>();
		menu.menuWindow = menu.gameObject;
		// The menu's slide tween takes 0.25 seconds and calls HideMenuWindow each time it
		// finishes.
		TweenPosition menuTween = BattleCore.Tween<TweenPosition>(menu.gameObject);
		menuTween.duration = 0.25f;
		menuTween.onFinished.Add(new EventDelegate(menu.HideMenuWindow));

		menu.uiButton = UiKit.Obj(ui, "MenuBar");
		BattleCore.Tween<TweenPosition>(menu.uiButton).duration = 0.25f;
		UiKit.Button(menu.uiButton.transform, "MenuButton", "Menu", menu.OpenMenuWindow);
		// The bar's Training button calls OpenUnitWindow_Shot, while the panel's Training button
		// below calls OpenTraningWindow.
		UiKit.Button(menu.uiButton.transform, "TrainingButton", "Training", menu.OpenUnitWindow_Shot);
		// Help opens from the battle only (BATTLE step, no menu), so its button sits on the bar.
		UiKit.Button(menu.uiButton.transform, "HelpButton", "Help", menu.OpenHelpWindow);

		Transform m = menu.transform;
		UiKit.Button(m, "TrainingButton", "Training", menu.OpenTraningWindow);
		UiKit.Button(m, "PrestigeButton", "Prestige", menu.OpenPrestageWindow);
		UIButton quest = UiKit.Button(m, "MissionsButton", "Missions", menu.OpenQuestWindow);
		// The missions badge is a child label of the Missions button and starts hidden.
		menu.missionBage = UiKit.Label(quest.transform, "Badge");
		menu.missionBage.gameObject.SetActive(false);
		UiKit.Button(m, "ShopButton", "Shop", menu.OpenParkWindow);
		UiKit.Button(m, "OptionsButton", "Options", menu.OpenOptionWindow);
		UiKit.Button(m, "SpiritPowersButton", "Spirit Powers", menu.OpenPrestagePoweWindow);
		UiKit.Button(m, "FormationButton", "Formation", menu.OpenFormationWindow);
		UiKit.Button(m, "SellItemsButton", "Sell Items", menu.OpenItemSellWindow);
		UiKit.Button(m, "CloseButton", "Close", menu.CloseMenuWindow);

		// The order matters: each builder takes a component returned by the one before, and
		// CreateJuge relies on the item windows built just before it.
		UnitWindowController unitWindow = CreateTraining(ui, menu);
		UnitDetealWindow deteal = CreateUnitDeteal(ui, unitWindow);
		CreateItemWindows(ui, menu, deteal);
		JugeButtonController juge = CreateJuge(ui, deteal);
		CreateWindows(ui, menu, juge);
	}

	static UnitWindowController CreateTraining(Transform ui, MenuControoler menu)
	{
		// The menu gets both the window's GameObject and its controller, and the controller's
		// unitListWindow points at its own object.
		UnitWindowController w = UiKit.Obj(ui, "Training", false).AddComponent<UnitWindowController>();
		menu.unitListWindow = w.gameObject;
		menu.unitWndowControoler = w;
		w.unitListWindow = w.gameObject;
		w.buttonColor = new Color[]{ On, Off };
		Transform t = w.transform;
		w.goldLabel = UiKit.Label(t, "Gold");

		// The character camera holder sits under UI Root and starts hidden. Its six positions run
		// x = i - 2.5, from -2.5 to 2.5 in steps of 1, at z 5.
		w.characterCamera = UiKit.Obj(ui, "CharacterCamera", false);
		w.characterPos = new GameObject[6];
		for (int i = 0; i < 6; i++) {
			w.characterPos[i] = UiKit.Obj(w.characterCamera.transform, "Pos" + i);
			w.characterPos[i].transform.localPosition = new Vector3(i - 2.5f, 0, 5);
		}
		w.unitDetealUnitObj = UiKit.Obj(w.characterCamera.transform, "DetailPos");
		w.unitDetealUnitObj.transform.localPosition = new Vector3(0, 0, 5);
		// Six empty slots, one per character position.
		w.instanceCharaObj = new GameObject[6];

		// Four step buttons, x1 to x1000, paired by index with RadioButton0 to RadioButton3. Each
		// gets its own UISprite, shown as radio_off in the normal state.
		w.rajioBox = new UIButton[4];
		Action[] radio = { w.RadioButton0, w.RadioButton1, w.RadioButton2, w.RadioButton3 };
		string[] steps = { "x1", "x10", "x100", "x1000" };
		for (int i = 0; i < 4; i++) {
			w.rajioBox[i] = UiKit.Button(t, "Step" + steps[i], steps[i], radio[i]);
			w.rajioBox[i].gameObject.AddComponent<UISprite>();
			w.rajioBox[i].normalSprite = "radio_off";
		}
		UiKit.Button(t, "AllLevelUpButton", "Level Up All", w.AllLevelUpButton);
		UiKit.Button(t, "CloseButton", "Close", menu.CloseTraningWindow);

		w.unitPlate = new GameObject[6];
		w.levelUpObj = new GameObject[6];
		for (int i = 0; i < 6; i++) {
			// One plate per unit slot, each pointing back at the training window.
			UnitPlate p = UiKit.Add<UnitPlate>(t, "Unit" + i);
			Transform pt = p.transform;
			p.unitWindowControoler = w;
			p.nameText = UiKit.Label(pt, "Name");
			p.LevelText = UiKit.Label(pt, "Level");
			// Stats in a fixed order: HP, ATK, Move, AttackSpeed.
			p.paramText = new UILabel[]{ UiKit.Label(pt, "HP"), UiKit.Label(pt, "ATK"), UiKit.Label(pt, "Move"), UiKit.Label(pt, "AttackSpeed") };
			UIButton levelUp = UiKit.Button(pt, "LevelUpButton", "Level Up", p.LevelUpDo);
			p.button = levelUp.gameObject;
			// Index 0 is the cost label added to the button, index 1 the button's own caption.
			p.buttonText = new UILabel[]{ UiKit.Label(levelUp.transform, "Cost"), Caption(levelUp) };
			p.infoButton = UiKit.Button(pt, "EquipmentButton", "Equipment", p.OpenDetealWindow).gameObject;
			p.levelUpObj = Effect<TweenScale>(UiKit.Sprite(pt, "LevelUpEffect", "levelup").gameObject);
			// The plate's GameObject and its level-up effect are stored in the window's arrays at
			// the same index.
			w.unitPlate[i] = p.gameObject;
			w.levelUpObj[i] = p.levelUpObj;
		}
		return w;
	}

	static UnitDetealWindow CreateUnitDeteal(Transform ui, UnitWindowController unitWindow)
	{
		UnitDetealWindow d = UiKit.Obj(ui, "UnitDetail", false).AddComponent<UnitDetealWindow>();
		unitWindow.detealWindow = d.gameObject;
		d.unitWindowControoler = unitWindow;
		d.unitListWindow = unitWindow.gameObject;
		d.charaCamera = unitWindow.characterCamera;
		Transform t = d.transform;
		d.nameText = UiKit.Label(t, "Name");
		d.LevelText = UiKit.Label(t, "Level");
		d.HPText = UiKit.Label(t, "HP");
		d.AtkText = UiKit.Label(t, "ATK");
		d.moveSpeedText = UiKit.Label(t, "MoveSpeed");
		d.attackSpeedText = UiKit.Label(t, "AttackSpeed");
		d.attackRangeLabel = UiKit.Label(t, "AttackRange");

		// The Weapon button calls CoiceQuiteItem0 and the Armor button CoiceQuiteItem1. Their
		// captions and icon sprites start empty.
		Action[] choice = { d.CoiceQuiteItem0, d.CoiceQuiteItem1 };
		string[] slots = { "Weapon", "Armor" };
		d.equipButton = new UIButton[2];
		d.ItemLabel = new UILabel[2];
		d.itemIconSprite = new UISprite[2];
		for (int i = 0; i < 2; i++) {
			d.equipButton[i] = UiKit.Button(t, slots[i] + "Button", "", choice[i]);
			d.ItemLabel[i] = Caption(d.equipButton[i]);
			d.itemIconSprite[i] = UiKit.Sprite(d.equipButton[i].transform, "Icon", "");
		}

		// One hidden mark per column of JobQuiteData's second dimension, so the count follows that
		// table's width.
		d.quiteMark = new GameObject[UnitData.JobQuiteData.GetLength(1)];
		for (int i = 0; i < d.quiteMark.Length; i++) {
			d.quiteMark[i] = UiKit.Obj(t, "Equippable" + i, false);
			UiKit.Label(d.quiteMark[i].transform, "Label");
		}
		UiKit.Button(t, "CloseButton", "Close", unitWindow.CloseUnitDetealWindow);

		// One title row per pair of ClassData columns, using integer division: a width of 10 gives
		// 5 rows, and a width of 7 gives 3.
		d.skillPlate = new SkillPlate[UnitData.ClassData.GetLength(1) / 2];
		for (int r = 0; r < d.skillPlate.Length; r++) {
			SkillPlate s = UiKit.Add<SkillPlate>(t, "Title" + r);
			d.skillPlate[r] = s;
			Transform st = s.transform;
			s.unitDetealWindow = d;
			s.classRank = r;
			s.color = new Color[]{ On, Off };
			s.className = UiKit.Label(st, "Name");
			s.line = new UISprite[]{ UiKit.Sprite(st, "Line0", "line"), UiKit.Sprite(st, "Line1", "line") };
			// The title is a bare UIButton. Its click is bound to the ClassPlate's Button after
			// that component is added.
			UIButton title = UiKit.Add<UIButton>(st, "TitleButton");
			s.classPlate = title.gameObject.AddComponent<ClassPlate>();
			s.classPlate.unitDetealWindow = d;
			s.classPlate.icon = UiKit.Sprite(title.transform, "Icon");
			s.classPlate.unLockLabel = UiKit.Label(title.transform, "Label");
			s.classPlate.classUpColor = new Color(1f, 0.8f, 0f, 1f);
			s.classPlate.defaltColor = On;
			title.onClick.Add(new EventDelegate(s.classPlate.Button));
			// Each title row has four skill icons, each bound to its own SkillIcon.Button.
			s.skillIcon = new SkillIcon[4];
			for (int k = 0; k < 4; k++) {
				UIButton b = UiKit.Add<UIButton>(st, "Skill" + k);
				SkillIcon icon = b.gameObject.AddComponent<SkillIcon>();
				icon.unitDetealWindow = d;
				icon.icon = UiKit.Sprite(b.transform, "Icon");
				icon.skillNumLabel = UiKit.Label(b.transform, "Label");
				b.onClick.Add(new EventDelegate(icon.Button));
				s.skillIcon[k] = icon;
			}
		}

		// The skill detail sits directly under UI Root, not inside the unit detail, and starts
		// hidden.
		SkillDetealWindow sk = UiKit.Obj(ui, "SkillDetail", false).AddComponent<SkillDetealWindow>();
		d.skillDetealWindow = sk;
		sk.unitWindowController = unitWindow;
		Transform kt = sk.transform;
		sk.icon = UiKit.Sprite(kt, "Icon");
		sk.button = UiKit.Button(kt, "LearnButton", "", sk.Button);
		// Label order is Name, Now, Cost, the learn button's caption, Next, Medals; the
		// SkillDetealWindow relies on these indexes.
		sk.label = new UILabel[]{ UiKit.Label(kt, "Name"), UiKit.Label(kt, "Now"), UiKit.Label(kt, "Cost"),
			Caption(sk.button), UiKit.Label(kt, "Next"), UiKit.Label(kt, "Medals") };
		sk.UpGreadEff = Effect<TweenScale>(UiKit.Label(kt, "UpgradeEffect").gameObject);
		UiKit.Button(kt, "CloseButton", "Close", sk.CloseSkillDetealWindow);
		return d;
	}

	static JugeButtonController CreateJuge(Transform ui, UnitDetealWindow d)
	{
		JugeButtonController j = UiKit.Obj(ui, "Confirm", false).AddComponent<JugeButtonController>();
		d.jugeButtonControoler = j;
		d.unitWindowControoler.jugeControoler = j;
		j.unitDetealWindow = d;
		// The confirm window shares the item window's back sheet.
		j.itemWindowBackSeet = d.itemWindowControoler.backSeet;
		Transform t = j.transform;
		j.messegeTextLabel = UiKit.Label(t, "Message");
		UIButton yes = UiKit.Button(t, "YesButton", "YES", j.YesButton);
		UIButton no = UiKit.Button(t, "NoButton", "NO", j.NoButton);
		j.yesButtonLabel = Caption(yes);
		j.noButtonLabel = Caption(no);
		// Entry 2 is a bare hidden object named Button2 that has no UIButton.
		j.button = new GameObject[]{ yes.gameObject, no.gameObject, UiKit.Obj(t, "Button2", false) };
		// The flash sprite sits under UI Root, hidden, with a 0.25 second alpha tween.
		j.flashEff = Effect<TweenAlpha>(UiKit.Sprite(ui, "TitleFlash", "flash").gameObject);
		return j;
	}

	// A button's own caption label (UiKit.Button's child "Label").
	static UILabel Caption(UIButton button)
	{
		// If no child named "Label" exists, Find returns null and the GetComponent call throws.
		return button.transform.Find("Label").GetComponent<UILabel>();
	}

	// An effect object the code switches on and plays: hidden, with its tween.
	static GameObject Effect<T>(GameObject obj) where T : UITweener
	{
		// The tween comes from BattleCore.Tween already stopped; only its duration is set here.
		BattleCore.Tween<T>(obj).duration = 0.25f;
		obj.SetActive(false);
		return obj;
	}

	public static void Wire()
	{
		SoundController sound = EngineHost.Find<SoundController>();
		UnitGenerate unitGenerate = EngineHost.Find<UnitGenerate>();
		ArratWindow arrat = EngineHost.Find<ArratWindow>();

		MenuControoler menu = EngineHost.Find<MenuControoler>();
		menu.soundControoler = sound;
		menu.adControoler = EngineHost.Find<ADController>();
		menu.hPPanel = unitGenerate.HPPanel;

		UnitWindowController unitWindow = menu.unitWndowControoler;
		unitWindow.soundControoler = sound;
		unitWindow.unitGenerate = unitGenerate;
		unitWindow.arratWindow = arrat.gameObject;

		// detealWindow is stored as a GameObject, so its controller is fetched again with
		// GetComponent.
		UnitDetealWindow deteal = unitWindow.detealWindow.GetComponent<UnitDetealWindow>();
		deteal.soundControoler = sound;
		deteal.ArrartWindow = arrat.gameObject;

		JugeButtonController juge = deteal.jugeButtonControoler;
		juge.soundControoler = sound;
		juge.arratWindow = arrat.gameObject;

		deteal.itemWindowControoler.soundControoler = sound;
		deteal.ItemChoiceWindow.GetComponent<QuiteCheckWindowControoler>().soundContorooler = sound;
		menu.preStageWindow.arratWindow = arrat;
		menu.parkWindow.battleControoler = EngineHost.Find<BattleControoler>();
		menu.parkWindow.goldObj = EngineHost.Find<GameControoler>().goldEff;
		menu.optionWindow.GetComponent<SettingWindow>().soundController = sound;
		menu.helpControoler.soundController = sound;
		menu.PrestagePowerWindow.soundController = sound;
		menu.PrestagePowerWindow.unitGenerate = unitGenerate;
		PrestagePowerDetealWindow powerDeteal = menu.PrestagePowerWindow.prestagePowerDetealWindow.GetComponent<PrestagePowerDetealWindow>();
		powerDeteal.soundController = sound;
		powerDeteal.gameControoler = EngineHost.Find<GameControoler>();
		menu.formationControoler.soundController = sound;
	}
}

/*
 * Builds the Battle scene's world, sound, HUD, controllers and result window in code, in two
 * passes. Create makes every object and fills the fields that point inside this scene, keeping the
 * main components in static fields. Wire then uses those fields to link in windows that other
 * builders make, found through EngineHost.Find, so it must run after Create and after those
 * builders. Sound, Tween and Bar are shared helpers. Sound makes the single SoundController handed
 * to every controller, Tween adds a stopped NGUI tween that a controller plays later, and Bar
 * makes a two-sprite slider. BattleMenus also calls Tween.
 */
using UnityEngine;

/// <summary>
/// The Battle scene's core: camera, light, ground, clouds, UI Root and the battle HUD, and the
/// objects holding GameControoler, BattleControoler + UnitGenerate, BattleView, PoolManerger,
/// SPAttackControoler, MagicControoler, ResultController, ShowGold, ADController, SoundController.
/// Created in GameControoler, BattleControoler, ADController order (their Awakes run in that order).
/// </summary>
public static class BattleCore {

	/// <summary>
	/// Shared tints for the color arrays below; MagicControoler and UnitGenerate both get the pair
	/// { white, grey } as buttonColor.
	/// </summary>
	static readonly Color white = new Color(1f, 1f, 1f, 1f);
	static readonly Color grey = new Color(0.5f, 0.5f, 0.5f, 1f);

	/// <summary>
	/// These static fields are set only by Create and read by Wire. If Wire ran first, these fields
	/// would still be null and the assignments to their members would throw NullReferenceException.
	/// </summary>
	static GameControoler gameControoler;
	static BattleControoler battleControoler;
	static UnitGenerate unitGenerate;
	static BattleView battleView;
	static ADController adController;
	static MagicControoler magicControoler;
	static ResultController resultController;
	/// <summary>
	/// Kept as a GameObject because its click handler can only be added once the ResultController
	/// exists, further down in Create.
	/// </summary>
	static GameObject rebattleButton;

	/// <summary>
	/// Builds top-down: world objects, sound, UI Root, the controller objects, then each UI block,
	/// and finally the cross-references between controllers. Every block is built before the
	/// controller fields that point at it are filled, so a field is never given an object that does
	/// not exist yet.
	/// </summary>
	public static void Create()
	{
		GameObject cameraObj = UiKit.Obj(null, "Main Camera");
		cameraObj.tag = "MainCamera";
		// The camera sits 10 units up and 1 unit behind the origin, and is pitched 45 degrees down
		// so it looks onto the ground box.
		cameraObj.transform.position = new Vector3(-9.5f, 10f, -1f);
		cameraObj.transform.rotation = Quaternion.Euler(45f, 0f, 0f);
		cameraObj.AddComponent<Camera>().fieldOfView = 60f;
		cameraObj.AddComponent<CameraControoler>();
		cameraObj.AddComponent<ScreenShot>();

		Light light = UiKit.Add<Light>(null, "Directional Light");
		light.intensity = 1f;

		GameObject ground = UiKit.Obj(null, "Ground");
		ground.tag = "Ground";
		ground.layer = 0;
		// The box is 1 unit tall and centred at y -0.5, so its top face lies at y 0. It spans x
		// from -200 to 200 and z from -16 to 24.
		ground.transform.position = new Vector3(0f, -0.5f, 4f);
		ground.AddComponent<BoxCollider>().size = new Vector3(400f, 1f, 40f);

		// Two clouds: cloud 0 at z 15 drifting 0.01 per step, cloud 1 at z 20 drifting 0.02. Both
		// move between x -30 and 10 and between y 8 and 9.
		for (int i = 0; i < 2; i++) {
			CloudMove cloud = UiKit.Add<CloudMove>(null, "Cloud" + i);
			cloud.transform.position = new Vector3(0f, 8f, 15f + i * 5f);
			cloud.StartPosX = -30f;
			cloud.endPosX = 10f;
			cloud.StartPosY = 8f;
			cloud.endPosY = 9f;
			cloud.speed = new Vector3(0.01f + i * 0.01f, 0f, 0f);
		}

		// Created before any UI so this one instance can be assigned to every controller and plate
		// below.
		SoundController sound = Sound();

		GameObject root = UiKit.Obj(null, "UI Root");
		// Layer 5 is Unity's built-in UI layer.
		root.layer = 5;
		root.AddComponent<UIRoot>();
		root.AddComponent<UIRoot_Custom>();
		Transform ui = root.transform;

		gameControoler = UiKit.Add<GameControoler>(null, "GameControoler");
		battleControoler = UiKit.Add<BattleControoler>(null, "BattleControoler");
		// UnitGenerate shares BattleControoler's GameObject rather than getting its own.
		unitGenerate = battleControoler.gameObject.AddComponent<UnitGenerate>();
		adController = UiKit.Add<ADController>(null, "ADController");
		adController.gameObject.AddComponent<AdBanner>();
		PoolManerger pool = UiKit.Add<PoolManerger>(null, "PoolManerger");
		SPAttackControoler spAttack = UiKit.Add<SPAttackControoler>(null, "SPAttackControoler");

		// Battle HUD
		battleView = UiKit.Add<BattleView>(ui, "Battle");
		Transform hud = battleView.transform;
		battleView.areaLabel = UiKit.Label(hud, "AreaLabel");
		battleView.charaName = UiKit.Label(hud, "BossName");
		// The same slider becomes BattleControoler.enemyHPBar and UnitGenerate.BossHPBar[1] below.
		UISlider bossHP = Bar(hud, "BossHP", "boss_hp");
		battleView.gameTimeLavel = UiKit.Label(hud, "TimeLabel");
		battleView.gameTimeLavel.gameObject.SetActive(false);
		battleView.costLavel = UiKit.Label(hud, "Cost");
		// Only the end scale of 1.3 is set; the tween stays stopped until the code enables it.
		Tween<TweenScale>(battleView.costLavel.gameObject).to = new Vector3(1.3f, 1.3f, 1.3f);
		UISlider costBar = Bar(hud, "CostBar", "cost_bar");
		UISprite spellIcon = UiKit.Sprite(hud, "SpellIcon", "magic1");
		battleView.gameTextPlate = UiKit.Sprite(hud, "GameTextPlate", "text_plate").gameObject;
		// The plate's tween starts from zero height (y scale 0), so the plate opens vertically
		// when played.
		Tween<TweenScale>(battleView.gameTextPlate).from = new Vector3(1f, 0f, 1f);
		battleView.gameTextPlate.SetActive(false);
		UILabel gameText = UiKit.Label(hud, "GameText");
		Tween<TweenScale>(gameText.gameObject).from = new Vector3(0.5f, 0.5f, 0.5f);
		gameText.gameObject.SetActive(false);
		battleView.GameText = gameText.gameObject;
		// Four text tints indexed by BattleView: white, gold, light red and dark red. The next
		// line gives its two duration values.
		battleView.textColor = new Color[] { white, new Color(1f, 0.8f, 0f, 1f), new Color(1f, 0.3f, 0.3f, 1f), new Color(0.6f, 0f, 0f, 1f) };
		battleView.gametextDurationTime = new float[] { 0.5f, 0.3f };
		GameObject blackSeet = UiKit.Sprite(hud, "BlackSeet", "black").gameObject;
		TweenAlpha fadeIn = blackSeet.AddComponent<TweenAlpha>();	// plays when GameReady shows the sheet
		fadeIn.from = 1f;
		fadeIn.to = 0f;
		fadeIn.duration = 0.5f;
		blackSeet.SetActive(false);
		GameObject textPanel = UiKit.Obj(hud, "TextPanel");
		// Two empty panel parents, handed to UnitGenerate.HPPanel as an array of two.
		GameObject[] hpPanel = { UiKit.Obj(hud, "HPPanel0"), UiKit.Obj(hud, "HPPanel1") };

		GetItemPlate itemPlate = UiKit.Add<GetItemPlate>(hud, "GetItemPlate", false);
		itemPlate.gameObject.AddComponent<Animation>();
		itemPlate.text = UiKit.Label(itemPlate.transform, "Text");
		itemPlate.itemIcon = UiKit.Sprite(itemPlate.transform, "Icon");
		itemPlate.newLavel = UiKit.Label(itemPlate.transform, "New", "NEW").gameObject;
		itemPlate.newLavel.SetActive(false);
		itemPlate.soundControoler = sound;
		battleView.getItemShowPlate = itemPlate.gameObject;
		battleView.battleControoler = battleControoler;
		battleView.soundControoler = sound;

		// Unit buttons: slot i's button, portrait, charge bar, blessing mark and RESURRECT label.
		// ChangeUnitButton6 indexes slot 6, so the button arrays have a seventh entry.
		Transform units = UiKit.Obj(hud, "Units").transform;
		unitGenerate.unitButton = new UIButton[7];
		unitGenerate.speedUpLavel = new GameObject[7];
		unitGenerate.unitSprite = new UISprite[6];
		unitGenerate.unitChargeBar = new UISlider[6];
		unitGenerate.stanbyLabel = new GameObject[6];
		// Listed in slot order so that button i calls ChangeUnitButton i; reordering this array
		// would swap which slot a button controls.
		System.Action[] unitHandlers = { unitGenerate.ChangeUnitButton0, unitGenerate.ChangeUnitButton1, unitGenerate.ChangeUnitButton2,
			unitGenerate.ChangeUnitButton3, unitGenerate.ChangeUnitButton4, unitGenerate.ChangeUnitButton5, unitGenerate.ChangeUnitButton6 };
		for (int i = 0; i < 7; i++) {
			UIButton button = UiKit.Button(units, "Unit" + i, "", unitHandlers[i]);
			// Buttons are spaced 40 apart on y -200: slot 0 at x -120, slot 3 at 0, slot 6 at 120.
			button.transform.localPosition = new Vector3(-120f + i * 40f, -200f, 0f);
			// The start point is copied after the button has been positioned, so the tween lifts
			// it from its own slot by 20 in 0.2 seconds.
			TweenPosition raise = Tween<TweenPosition>(button.gameObject);
			raise.from = button.transform.localPosition;
			raise.to = button.transform.localPosition + new Vector3(0f, 20f, 0f);
			raise.duration = 0.2f;
			unitGenerate.unitButton[i] = button;
			unitGenerate.speedUpLavel[i] = UiKit.Label(button.transform, "SpeedUp", "SPEED UP").gameObject;
			unitGenerate.speedUpLavel[i].SetActive(false);
			// Only slots 0 to 5 get a portrait, charge bar and standby label, matching the
			// six-entry arrays; slot 6 has just the button and its SPEED UP label.
			if (i < 6) {
				unitGenerate.unitSprite[i] = UiKit.Sprite(button.transform, "Portrait", "Unit_" + i);
				unitGenerate.unitChargeBar[i] = Bar(button.transform, "ChargeBar", "charge_bar");
				UILabel stanby = UiKit.Label(button.transform, "Stanby");
				// The standby label's tween starts at double size.
				Tween<TweenScale>(stanby.gameObject).from = new Vector3(2f, 2f, 2f);
				stanby.gameObject.SetActive(false);
				unitGenerate.stanbyLabel[i] = stanby.gameObject;
			}
		}
		// Created with no handler; ResultController.ReBattleButton is attached once the result
		// window exists.
		rebattleButton = UiKit.Button(hud, "RebattleButton", "Rebattle", null).gameObject;
		rebattleButton.SetActive(false);

		// Gold and medals
		ShowGold showGold = UiKit.Add<ShowGold>(ui, "Gold");
		showGold.getGoldLabel = UiKit.Label(showGold.transform, "GoldLabel");
		showGold.developPoint = UiKit.Label(showGold.transform, "MedalLabel");

		// Great magic
		magicControoler = UiKit.Add<MagicControoler>(ui, "Magic");
		string[] magicNames = { "Beam", "GoldRush", "MagicBurst" };
		string[] magicCaptions = { "Beam", "Gold Rush", "Magic Burst" };
		magicControoler.magicIcon = new MagicIcon[3];
		for (int i = 0; i < 3; i++) {
			// The button is made without a handler because the MagicIcon that owns DoMagic is
			// added to it afterwards.
			MagicIcon icon = UiKit.Button(magicControoler.transform, magicNames[i] + "Button", magicCaptions[i], null).gameObject.AddComponent<MagicIcon>();
			icon.button = icon.GetComponent<UIButton>();
			icon.button.onClick.Add(new EventDelegate(icon.DoMagic));
			// The ID follows magicNames: 0 Beam, 1 GoldRush, 2 MagicBurst.
			icon.ID = i;
			icon.magicControoler = magicControoler;
			icon.retyageLabel = UiKit.Label(icon.transform, "Cooldown");
			icon.retyageLabel.gameObject.SetActive(false);
			magicControoler.magicIcon[i] = icon;
		}
		magicControoler.buttonColor = new Color[] { white, grey };
		// Only Gold Rush and Magic Burst have a skill label, at indexes 0 and 1; Beam has none.
		magicControoler.magicSkillLabel = new GameObject[] {
			UiKit.Label(magicControoler.transform, "GoldRushLabel", "GOLD RUSH").gameObject,
			UiKit.Label(magicControoler.transform, "MagicBurstLabel", "MAGIC BURST").gameObject };
		magicControoler.magicSkillLabel[0].SetActive(false);
		magicControoler.magicSkillLabel[1].SetActive(false);
		magicControoler.soundController = sound;
		magicControoler.beam = Prefabs.beam;
		magicControoler.battleControoler = battleControoler;

		// GameControoler's buttons and windows
		UIButton boost = UiKit.Button(ui, "BoostButton", "Boost", gameControoler.BurstButton);
		// The two icons added below are sprites, so the only UILabel under the button is its own
		// caption.
		gameControoler.BurstButtonLabel = boost.GetComponentInChildren<UILabel>();
		gameControoler.burstButtonObj = boost;
		// Index 0 is the off icon, index 1 the on icon.
		gameControoler.burstButtonIcon = new GameObject[] {
			UiKit.Sprite(boost.transform, "IconOff", "boost_off").gameObject, UiKit.Sprite(boost.transform, "IconOn", "boost_on").gameObject };
		boost.gameObject.SetActive(false);
		// Three tints for GameControoler's buttons: white, grey and orange.
		gameControoler.buttonColor = new Color[] { white, grey, new Color(1f, 0.6f, 0f, 1f) };
		gameControoler.loginBunasButton = UiKit.Button(ui, "LoginBonusButton", "Login Bonus", gameControoler.LoginBunasWindowButton).gameObject;
		gameControoler.loginBunasButton.SetActive(false);
		gameControoler.loginBunasWindow = UiKit.Obj(ui, "LoginBonusWindow", false);
		UiKit.Label(gameControoler.loginBunasWindow.transform, "Text", "Login bonus!\nYou get 25 Miracle Diamonds and a treasure chest.");
		UiKit.Button(gameControoler.loginBunasWindow.transform, "GetButton", "Get", gameControoler.LoginBunasGetButton);
		gameControoler.SleepBunasButton = UiKit.Button(ui, "IdleGoldButton", "Idle Gold", gameControoler.GetSleepBunas).gameObject;
		gameControoler.SleepBunasButton.SetActive(false);
		gameControoler.AreaSkipWindow = UiKit.Obj(ui, "AreaSkipWindow", false);
		// The labels follow rewordNames: 0 Text, 1 Medals, 2 Gold.
		gameControoler.areaSkipReword = new UILabel[3];
		string[] rewordNames = { "Text", "Medals", "Gold" };
		for (int i = 0; i < 3; i++) {
			gameControoler.areaSkipReword[i] = UiKit.Label(gameControoler.AreaSkipWindow.transform, rewordNames[i]);
		}
		UiKit.Button(gameControoler.AreaSkipWindow.transform, "OkButton", "OK", gameControoler.AreaSkipButton);
		UIButton fairy = UiKit.Button(ui, "FairyButton", "Fairy", gameControoler.OpenYouseiButton);
		// The fairy's tween grows it from zero scale when played.
		Tween<TweenScale>(fairy.gameObject).from = new Vector3(0f, 0f, 0f);
		fearyAnimation fairyAnimation = fairy.gameObject.AddComponent<fearyAnimation>();
		fairyAnimation.texture = UiKit.Sprite(fairy.transform, "Sprite", "yousei0");
		// The sprite cycles yousei0, yousei1, yousei2 every 0.2 seconds and repeats.
		fairyAnimation.spriteName = new string[] { "yousei0", "yousei1", "yousei2" };
		fairyAnimation.interval = 0.2f;
		fairyAnimation.isLoop = true;
		fairy.gameObject.SetActive(false);
		gameControoler.youseiObj = fairy.gameObject;
		gameControoler.soundController = sound;
		gameControoler.battleControoler = battleControoler;
		gameControoler.unitGenerate = unitGenerate;
		gameControoler.goldEff = Prefabs.sleepGoldEff;

		// ShearButton is attached after the component is added, since the button is created before
		// its handler exists.
		ShearButtonScript share = UiKit.Button(ui, "ShareButton", "Share", null).gameObject.AddComponent<ShearButtonScript>();
		share.GetComponent<UIButton>().onClick.Add(new EventDelegate(share.ShearButton));

		// Result window (ResultController sits on the window BattleControoler.resultWindow shows)
		resultController = UiKit.Add<ResultController>(ui, "Result", false);
		Transform result = resultController.transform;
		resultController.victoryObj = new GameObject[] {
			UiKit.Sprite(result, "VictoryPlate", "victory_plate").gameObject, UiKit.Label(result, "Victory", "VICTORY!").gameObject,
			UiKit.Label(result, "VictoryText2", "ボス").gameObject, UiKit.Label(result, "VictoryText3", "撃破").gameObject,
			UiKit.Label(result, "VictoryText4", "成").gameObject, UiKit.Label(result, "VictoryText5", "功").gameObject,
			UiKit.Label(result, "VictoryText6", "BOSS").gameObject, UiKit.Label(result, "VictoryText7", "DEFEATED!").gameObject };
		resultController.loseObj = new GameObject[] {
			UiKit.Label(result, "LoseJp", "敗北").gameObject, UiKit.Label(result, "LoseTextJp", "残念…").gameObject,
			UiKit.Label(result, "Lose", "LOSE").gameObject, UiKit.Label(result, "LoseText", "Try again!").gameObject };
		// Every victory and lose object starts hidden, leaving ResultController to choose which
		// set to show.
		foreach (GameObject obj in resultController.victoryObj) {
			obj.SetActive(false);
		}
		foreach (GameObject obj in resultController.loseObj) {
			obj.SetActive(false);
		}
		resultController.getSkillObj = UiKit.Obj(result, "Medals", false);
		UiKit.Sprite(resultController.getSkillObj.transform, "Icon", "medal");
		resultController.getSkillLabel = UiKit.Label(resultController.getSkillObj.transform, "Label");
		resultController.getPrestageLabel = UiKit.Label(result, "SpiritStar", "Spirit Star x1");
		resultController.getPrestageLabel.gameObject.SetActive(false);
		resultController.soundControoler = sound;
		resultController.feddSprite = UiKit.Sprite(ui, "Fade", "black").gameObject;
		resultController.feddSprite.SetActive(false);
		gameControoler.resultController = resultController;
		// Attached here because rebattleButton was made before resultController existed.
		rebattleButton.GetComponent<UIButton>().onClick.Add(new EventDelegate(resultController.ReBattleButton));

		// BattleControoler
		battleControoler.unitGenerate = unitGenerate;
		battleControoler.battleView = battleView;
		// Two bar tints: green first, red second.
		battleControoler.unitButtonBarColor = new Color[] { new Color(0.3f, 1f, 0.3f, 1f), new Color(1f, 0.2f, 0.2f, 1f) };
		battleControoler.resultWindow = resultController.gameObject;
		battleControoler.blackSeet = blackSeet;
		// An empty wave-position array.
		battleControoler.wavePos = new float[0];
		battleControoler.enemyHPBar = bossHP;
		battleControoler.soundControoler = sound;
		battleControoler.cameraObj = cameraObj;
		battleControoler.slpashDamageObj = Prefabs.slpashDamage;
		battleControoler.poolManerger = pool;
		battleControoler.backObj = Prefabs.backObj;
		// The margin is the global enemy margin plus 3; for example, a margin of 2 gives 5.
		battleControoler.backObjMargin = GlobalParam.enemyObjMargin + 3f;
		battleControoler.light = light;
		battleControoler.gameControoler = gameControoler;
		battleControoler.bomBar = costBar;
		battleControoler.magicIcon = spellIcon;
		battleControoler.SPtorejarBox = Prefabs.SPtorejarBox;
		battleControoler.normalBox = Prefabs.normalBox;
		battleControoler.reBattleButton = rebattleButton;

		// UnitGenerate
		unitGenerate.TextPanel = textPanel;
		unitGenerate.HPPanel = hpPanel;
		unitGenerate.HPbar = Prefabs.HPbar;
		// Only index 1 holds a slider, the boss bar; index 0 is null.
		unitGenerate.BossHPBar = new UISlider[] { null, bossHP };
		unitGenerate.numberText = Prefabs.numberText;
		unitGenerate.SpornEff = Prefabs.spornEff;
		unitGenerate.skillText = Prefabs.skillText;
		unitGenerate.skillText2 = Prefabs.skillText2;
		unitGenerate.criticalHitEff = Prefabs.criticalHitEff;
		unitGenerate.buffEff = Prefabs.buffEff;
		unitGenerate.debuffEff = Prefabs.debuffEff;
		unitGenerate.healEff = Prefabs.healEff;
		unitGenerate.torejarBox = Prefabs.torejarBox;
		unitGenerate.goldEff = Prefabs.goldEff;
		unitGenerate.objBreakEff = Prefabs.objBreakEff;
		unitGenerate.deadEff = Prefabs.deadEff;
		unitGenerate.playerDeadEff = Prefabs.playerDeadEff;
		unitGenerate.XPosLimit = new float[2];
		unitGenerate.YPosLimit = new float[] { 0f, 0f };
		// Units are confined to z 1.8 to 5.8, well inside the ground's z range of -16 to 24.
		unitGenerate.ZPosLimit = new float[] { 1.8f, 5.8f };
		unitGenerate.costLavel = battleView.costLavel.gameObject;
		unitGenerate.stanbyColor = new Color[] { white, new Color(1f, 0.9f, 0.3f, 1f), new Color(0f, 0f, 0f, 1f) };
		unitGenerate.buttonColor = new Color[] { white, grey };
		unitGenerate.skillCollider = Prefabs.skillCollider;
		unitGenerate.battlecontrooler = battleControoler;

		// Three pools: number texts, hit effects and gold effects. Their arrays get 30, 10 and 10
		// slots and are left empty here.
		pool.instanceObj1 = Prefabs.numberText;
		pool.instanceObj2 = Prefabs.hitEff;
		pool.instanceObj3 = Prefabs.goldEff;
		pool.poolObj1 = new GameObject[30];
		pool.poolObj2 = new GameObject[10];
		pool.poolObj3 = new GameObject[10];
		pool.unitGenerate = unitGenerate;
		pool.battleControoler = battleControoler;

		spAttack.bom = Prefabs.bom;
		// 1 << 0 gives mask value 1, selecting only layer 0, the layer the ground was put on.
		spAttack.layerMask = 1 << ground.layer;
		spAttack.battleControoler = battleControoler;

		adController.gameControoler = gameControoler;
		adController.battleControoler = battleControoler;
	}

	// The sound controller: an AudioSource per sound effect and per music track.
	public static SoundController Sound()
	{
		SoundController sound = UiKit.Add<SoundController>(null, "SoundController");
		sound.gameObject.tag = "SoundController";
		sound.seAudio = new AudioSource[37];
		for (int i = 0; i < sound.seAudio.Length; i++) {
			sound.seAudio[i] = sound.gameObject.AddComponent<AudioSource>();
		}
		sound.bgmAudio = new AudioSource[] { sound.gameObject.AddComponent<AudioSource>(), sound.gameObject.AddComponent<AudioSource>() };
		return sound;
	}

	// A tween that waits for the code to play it (NGUI tweens play while enabled).
	public static T Tween<T>(GameObject obj) where T : UITweener
	{
		T tween = obj.AddComponent<T>();
		tween.enabled = false;
		return tween;
	}

	// A slider with two sprites: [0] background, [1] the bar the code tints.
	static UISlider Bar(Transform parent, string name, string spriteName)
	{
		UISlider slider = UiKit.Add<UISlider>(parent, name);
		UiKit.Sprite(slider.transform, "Background", spriteName + "_back");
		UiKit.Sprite(slider.transform, "Foreground", spriteName);
		return slider;
	}

	// Fields pointing at the other parts' objects.
	public static void Wire()
	{
		TyutorealControoler tyutoreal = EngineHost.Find<TyutorealControoler>();
		FormationControoler formation = EngineHost.Find<FormationControoler>();
		gameControoler.tyutorealControoler = tyutoreal;
		gameControoler.youseiWindow = EngineHost.Find<YouseiWindow>();
		battleControoler.tyutorealControoler = tyutoreal;
		battleControoler.formationControoler = formation;
		battleControoler.preStageWindow = EngineHost.Find<PreStageWindow>();
		resultController.preStageWindow = battleControoler.preStageWindow;
		unitGenerate.formationControoler = formation;
		AddMemberWindow addMember = EngineHost.Find<AddMemberWindow>();
		if (addMember != null) {
			battleControoler.addMemberWindow = addMember.gameObject;
		}
		ScialWindow review = EngineHost.Find<ScialWindow>();
		if (review != null) {
			battleControoler.reviewWindow = review.gameObject;
		}
		adController.arratWindow = EngineHost.Find<ArratWindow>();
	}
}

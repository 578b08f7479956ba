using UnityEngine;

/// <summary>
/// The Battle scene's tutorial, notice, fairy, review, new-ally and debug windows under "UI Root",
/// with the small UI helpers (English labels, level-up effect, item icon).
/// </summary>
public static class BattleExtras {

	static TyutorealControoler tyutoreal;
	static ArratWindow arrat;
	static YouseiWindow yousei;
	static UIButton youseiCloseButton;
	static ScialWindow scial;
	static AddMemberWindow addMember;
	static DebugProgram debug;
	static ItemIcon itemIcon;

	public static void Create()
	{
		Transform root = EngineHost.Find<UIRoot>().transform;

		// Tutorial pages: the text window pages with Next/Back; paging out of the group closes it.
		tyutoreal = UiKit.Add<TyutorealControoler>(root, "TyutorealControoler");
		Transform t = tyutoreal.transform;
		tyutoreal.textWindow = UiKit.Obj(t, "TextWindow", false);
		tyutoreal.TextLabel = UiKit.Label(tyutoreal.textWindow.transform, "TextLabel");
		UiKit.Button(tyutoreal.textWindow.transform, "NextButton", "Next", tyutoreal.NextButton);
		UiKit.Button(tyutoreal.textWindow.transform, "BackButton", "Back", tyutoreal.BackButton);
		// Hands point at: 0 the ground (spell), 1 the hero icons (blessing), 2 the idle-gold button,
		// 3 the menu button, 4 the great magic icons.
		tyutoreal.tyutorealHand = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			tyutoreal.tyutorealHand[i] = UiKit.Sprite(t, "Hand" + i, "hand").gameObject;
			tyutoreal.tyutorealHand[i].SetActive(false);
		}

		// Notice popup: ShowText picks the message, Button closes it.
		arrat = UiKit.Add<ArratWindow>(root, "ArratWindow", false);
		Transform a = arrat.transform;
		arrat.backSprite = UiKit.Sprite(a, "Back", "window").gameObject;
		arrat.text = UiKit.Label(a, "Text");
		UIButton arratButton = UiKit.Button(a, "Button", "OK", arrat.Button);
		arrat.buttonText = arratButton.transform.Find("Label").GetComponent<UILabel>();
		arrat.adButton = UiKit.Sprite(a, "AdButton", "ad").gameObject;
		arrat.adButton.SetActive(false);
		arrat.titterButton = UiKit.Sprite(a, "TwitterButton", "twitter").gameObject;
		arrat.titterButton.SetActive(false);
		arrat.socialContrroler = UiKit.Add<SocialController>(root, "SocialController");

		// Fairy: the video-offer window (the fairy sprite itself is BattleCore's FairyButton) and the
		// two objects shown while the video loads.
		yousei = UiKit.Add<YouseiWindow>(root, "Yousei");
		Transform y = yousei.transform;
		yousei.youseiWindow = UiKit.Obj(y, "YouseiWindow", false);
		yousei.text = UiKit.Label(yousei.youseiWindow.transform, "Text");
		English(UiKit.Button(yousei.youseiWindow.transform, "WatchButton", "動画を見る", yousei.ShowAdMoviewButton), "Watch");
		youseiCloseButton = UiKit.Button(yousei.youseiWindow.transform, "CloseButton", "閉じる", null);
		English(youseiCloseButton, "No thanks");
		yousei.adLoadObj = new GameObject[]{UiKit.Obj(y, "AdLoading", false), UiKit.Obj(y, "AdLoadingBack", false)};
		UiKit.Label(yousei.adLoadObj[0].transform, "Label", "Loading...");
		yousei.adLoadObj[1].AddComponent<UISprite>().spriteName = "black";

		// Review prompt.
		scial = UiKit.Add<ScialWindow>(root, "ScialWindow", false);
		scial.label = UiKit.Label(scial.transform, "Label");
		English(UiKit.Button(scial.transform, "ReviewButton", "レビューする", scial.ReviewWebJump), "Review");
		English(UiKit.Button(scial.transform, "CloseButton", "閉じる", scial.CloseReviewButton), "Close");

		// New ally joined.
		addMember = UiKit.Add<AddMemberWindow>(root, "AddMemberWindow", false);
		addMember.label = UiKit.Label(addMember.transform, "Label");
		English(UiKit.Button(addMember.transform, "CloseButton", "閉じる", addMember.CloseWindow), "Close");

		// Debug panel: shown at start (the first ShowDebug hides it), two pages turned by Log.
		debug = UiKit.Add<DebugProgram>(root, "DebugProgram");
		Transform d = debug.transform;
		UiKit.Button(d, "ShowDebugButton", "Debug", debug.ShowDebug);
		debug.debugObj = UiKit.Obj(d, "DebugPanel");
		Log log = debug.debugObj.AddComponent<Log>();
		Transform page0 = UiKit.Obj(debug.debugObj.transform, "Page0").transform;
		Transform page1 = UiKit.Obj(debug.debugObj.transform, "Page1").transform;
		log.list.Add(page0.gameObject);
		log.list.Add(page1.gameObject);
		UiKit.Button(debug.debugObj.transform, "NextPageButton", "Next page", log.TurnRight);
		UiKit.Button(debug.debugObj.transform, "PrevPageButton", "Prev page", log.TurnLeft);
		UiKit.Button(page0, "GoldAddButton", "Gold +400B", debug.GoldAdd);
		UiKit.Button(page0, "GoldResetButton", "Gold 0", debug.GoldReset);
		UiKit.Button(page0, "SkillPointButton", "Medals -100", debug.GoldSkillPoint);
		UiKit.Button(page0, "PrestagePointButton", "Stars 0", debug.GoldPrestagePoint);
		UiKit.Button(page0, "ParkPointButton", "Diamonds 100000", debug.GetParkPoint);
		UiKit.Button(page0, "SleepBunasButton", "Idle gold", debug.GetSleepBunas);
		UiKit.Button(page0, "TorejarButton", "Special chest", debug.GetTorejar);
		UiKit.Button(page1, "LevelUpButton", "Levels +1", debug.LevelUp);
		UiKit.Button(page1, "LevelDownButton", "Levels -1", debug.LevelDown);
		debug.input = UiKit.Add<UIInput>(page1, "ItemInput");
		UiKit.Button(page1, "ItemGetButton", "Get item", debug.ItemGet);
		UiKit.Button(page1, "GameSpeedButton", "Speed x1/x3", debug.changeGameSpeed);
		UiKit.Button(page1, "DetaResetButton", "Delete save", debug.DetaReset);

		// Level-up effect (its ShowEffect is an animation-event hook): the popping text and the
		// dark sheet behind it.
		LevelUpEffect levelUp = UiKit.Add<LevelUpEffect>(root, "LevelUpEffect", false);
		UILabel levelUpText = UiKit.Label(levelUp.transform, "Text", "Level Up!");
		TweenScale pop = levelUpText.gameObject.AddComponent<TweenScale>();
		pop.from = Vector3.zero;
		pop.to = Vector3.one;
		pop.duration = 0.5f;
		levelUp.text = levelUpText.gameObject;
		levelUp.brackObj = UiKit.Sprite(root, "LevelUpBlack", "black").gameObject;
		levelUp.brackObj.SetActive(false);

		// An item icon of the result window.
		itemIcon = UiKit.Add<ItemIcon>(EngineHost.Find<ResultController>().transform, "ItemIcon");
		itemIcon.itemIconSprite = itemIcon.gameObject.AddComponent<UISprite>();
		itemIcon.itemIconSprite.spriteName = "help";
		itemIcon.getNumLavel = UiKit.Label(itemIcon.transform, "Num");
	}

	public static void Wire()
	{
		SoundController sound = EngineHost.Find<SoundController>();
		GameControoler game = EngineHost.Find<GameControoler>();
		ParkWindowControoler park = EngineHost.Find<ParkWindowControoler>();
		GameObject menuWindow = EngineHost.Find<MenuControoler>().menuWindow;

		tyutoreal.soundController = sound;
		tyutoreal.menuWindow = menuWindow;
		tyutoreal.magicIcon = EngineHost.Find<MagicControoler>().magicIcon;

		arrat.soundController = sound;
		arrat.adMob = EngineHost.Find<ADController>().gameObject;

		yousei.soundController = sound;
		yousei.gameControoler = game;
		yousei.battleView = EngineHost.Find<BattleView>();
		yousei.parkWindowControoler = park;
		youseiCloseButton.onClick.Add(new EventDelegate(game.CloseYouseiButton));

		scial.menuWindow = menuWindow;
		addMember.menuWindow = menuWindow;

		debug.sleepButton = game.SleepBunasButton;
		debug.gameControoler = game.gameObject;
		debug.parkWindowControoler = park;

		itemIcon.resultControoler = EngineHost.Find<ResultController>();
	}

	// A Japanese caption that locaraizeText turns English outside Japanese.
	public static void English(UIButton button, string enText)
	{
		button.transform.Find("Label").gameObject.AddComponent<locaraizeText>().enText = enText;
	}
}

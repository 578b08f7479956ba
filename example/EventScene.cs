using UnityEngine;

/// <summary>
/// The Event scene: the story player. EventController shows each row in the text window of its
/// slot (0 left speaker, 1 right speaker, 2 narration, 3 extra), places the speakers' models at
/// the two stage points, and goes back to Battle at the end or on Skip.
/// </summary>
public static class EventScene {

	public static void Build()
	{
		GameObject camera = UiKit.Obj(null, "Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioListener>();
		camera.transform.position = new Vector3(0, 1.5f, -10);

		// Story music: 0 the journey, 1 the demon lord (EventData.eventCntorrolData column 4).
		SoundController soundController = BattleCore.Sound();

		EventController ev = UiKit.Add<EventController>(null, "EventController");
		ev.soundControoler = soundController;
		ev.audio = soundController.bgmAudio[0];

		// Stages by EventData.eventCntorrolData column 3, and the two points the models stand on.
		Transform stage = UiKit.Obj(null, "Stage").transform;
		ev.stageObj = new GameObject[]{UiKit.Obj(stage, "Stage0", false), UiKit.Obj(stage, "Stage1", false)};
		ev.chara = new GameObject[]{UiKit.Obj(stage, "CharaPos0"), UiKit.Obj(stage, "CharaPos1")};
		ev.chara[0].transform.position = new Vector3(-2, 0, 0);
		ev.chara[1].transform.position = new Vector3(2, 0, 0);
		ev.holyLight = UiKit.Obj(stage, "HolyLight", false);

		GameObject uiRoot = UiKit.Obj(null, "UI Root");
		uiRoot.AddComponent<UIRoot>();
		uiRoot.AddComponent<UIRoot_Custom>();
		Transform ui = uiRoot.transform;

		ev.textWindow = new GameObject[4];
		ev.text = new UILabel[4];
		ev.nameLabel = new UILabel[2];
		for (int i = 0; i < 4; i++) {
			ev.textWindow[i] = UiKit.Obj(ui, "TextWindow" + i, false);
			ev.text[i] = UiKit.Label(ev.textWindow[i].transform, "Text");
			TypewriterEffect typewriter = ev.text[i].gameObject.AddComponent<TypewriterEffect>();
			typewriter.onFinished.Add(new EventDelegate(ev.TextFinishOnFlg));
			ev.text[i].gameObject.AddComponent<locaraizeText>().enText = "";
			if (i < 2) {
				ev.nameLabel[i] = UiKit.Label(ev.textWindow[i].transform, "Name");
				ev.nameLabel[i].gameObject.SetActive(false);
			}
		}

		// Black from the start of a Japanese story, fading out (back in at the story's end).
		ev.blackFade = Fade(ui, "BlackFade", "black", 1, 0, 1);
		// The opening's black sheet (English stories too): it stays until its story row fades it out,
		// then it hides itself.
		ev.blackFade2 = Fade(ui, "BlackFade2", "black", 1, 0, 1);
		ev.blackFade2.GetComponent<TweenAlpha>().enabled = false;
		DestroySelf hide = ev.blackFade2.AddComponent<DestroySelf>();
		ev.blackFade2.GetComponent<TweenAlpha>().onFinished.Add(new EventDelegate(hide.OnDestroySelf));
		ev.flashEff = Fade(ui, "FlashEff", "white", 0, 1, 0.25f);
		ev.flashEff.GetComponent<TweenAlpha>().onFinished.Add(new EventDelegate(ev.EndFlashEffect));
		ev.flashSlowEff = Fade(ui, "FlashSlowEff", "white", 0, 1, 1);
		ev.flashSlowEff.GetComponent<TweenAlpha>().onFinished.Add(new EventDelegate(ev.EndFlashSlowEffect));
		// The fade to black before Battle loads again.
		ev.blackEff = Fade(ui, "BlackEff", "black", 0, 1, 1);

		UIButton skip = UiKit.Button(ui, "SkipButton", "スキップ", ev.SkipButton);
		BattleExtras.English(skip, "Skip");
		ev.skipButton = skip.gameObject;
		ev.SkipButtonObj = skip.gameObject;
		ev.soundButton = UiKit.Sprite(ui, "SoundButton", "sound").gameObject;

		// The last story ends here instead of going back to Battle: share the clear, or go on.
		ev.socialWindow = UiKit.Obj(ui, "SocialWindow", false);
		ShearButtonScript share = ev.socialWindow.AddComponent<ShearButtonScript>();
		BattleExtras.English(UiKit.Button(ev.socialWindow.transform, "ShareButton", "シェア", share.ClearShearButton), "Share");
		BattleExtras.English(UiKit.Button(ev.socialWindow.transform, "CloseButton", "閉じる", ev.EventEnd), "Close");
	}

	// A full-screen sprite with a TweenAlpha from -> to, inactive until the story shows it.
	static GameObject Fade(Transform parent, string name, string spriteName, float from, float to, float duration)
	{
		UISprite sprite = UiKit.Sprite(parent, name, spriteName);
		TweenAlpha tween = sprite.gameObject.AddComponent<TweenAlpha>();
		tween.from = from;
		tween.to = to;
		tween.duration = duration;
		sprite.gameObject.SetActive(false);
		return sprite.gameObject;
	}
}

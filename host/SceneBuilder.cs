// Builds the game's scene in code: the engine's scene loading, done by hand.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class SceneBuilder
{
	/// <summary>
	/// Mini-game type names, each looked up by Build in the game assembly. MainMenu.pooledGames,
	/// GameSelectionMenu.games and buttons, and the shop icons all follow this order, so index i
	/// means the same game in each.
	/// </summary>
	public static readonly string[] Games = { "ArrowBullseye", "Astroids", "Capitals", "CenterTheGauge", "CircleIllusion", "ColorTap", "ColorWords", "ConnectFour", "CountDown", "Flags", "HappyFaces", "HoleInTheWall", "LogoTap", "MatchThree", "MultiplyEquations", "MultiplyPattern", "PairMatch", "PlusPattern", "Population", "PuzzleConnect", "RedLightGreenLight", "ShapeCollision", "ShapeEquations", "SimpleEquations", "SlapJack", "StarCount", "TallyTap", "TicTacToe", "TLine", "WordRhyme" };

	// Creation order is the start order; the second list starts disabled.
	static readonly string[] Order = { "GroupController", "MainMenu", "GameSelectionMenu", "*", "ShopMenu", "SettingsMenu", "LoadOnline", "InterfaceController", "LocalMenu", "Score", "PauseMenu", "AudioControler", "Currency", "ChartboostAds", "LerpBar", "ResizeBot", "ResizeTop", "ResizeBox", "ResizeBoxTop", "ResizeTest", "ResizeTutorial", "ShowWinner", "Notifications", "GameCenter", "DVHustle", "AnalyticsIntegration", "Share", "CanvasFix", "FontFix", "PushBehaviour", "ParseCode", "FirstPlayTutorial", "NoHearts", "CustomPopUp", "LevelUp", "Activity", "SocialTab", "EmojiSelection", "InformationButtons", "CreditsMenu" };
	/// <summary>
	/// Only names listed in Order itself use this list; every game from the "*" entry starts
	/// disabled whether it is listed here or not.
	/// </summary>
	static readonly string[] StartDisabled = { "GameSelectionMenu", "LocalMenu", "NoHearts", "CustomPopUp", "LevelUp", "LoadOnline", "Activity", "SocialTab", "EmojiSelection", "InformationButtons", "CreditsMenu", "SettingsMenu", "ShopMenu" };

	/// <summary>
	/// canvas parents almost everything built here. prefabs is a separate inactive holder outside
	/// the scene root, so templates made under it stay inactive in the hierarchy and Commands.Show
	/// never lists their texts.
	/// </summary>
	static Transform canvas, prefabs;
	static Canvas mainCanvas;
	/// <summary>
	/// Holds each built script under its type name and is read by Get&lt;T&gt;, so each type can
	/// appear only once; a repeated name replaces the earlier entry.
	/// </summary>
	static Dictionary<string, MonoBehaviour> scripts;

	/// <summary>
	/// Resets the host and the three static managers first. The scene root then stays inactive
	/// while the scripts are created, wired and filled, and is activated only as the last step, so
	/// the scene goes live with every reference already set.
	/// </summary>
	public static GameObject Build()
	{
		EngineHost.Reset();
		ChartboostSDK.Chartboost.Reset();
		IOSSocialManager.Reset();
		GameCenterManager.Reset();
		GameObject root = new GameObject("Scene");
		root.SetActive(false);
		// Not parented to root, so activating the scene at the end leaves this holder and its
		// templates inactive.
		prefabs = new GameObject("Prefabs").transform;
		prefabs.gameObject.SetActive(false);
		Obj("Main Camera", root.transform).AddComponent<Camera>();
		GameObject c = Obj("Canvas", root.transform);
		canvas = c.transform;
		((RectTransform)canvas).sizeDelta = new Vector2(1080, 1920);
		// Putting the centre at half the size (540 = 1080 / 2 and 960 = 1920 / 2) places the
		// canvas's lower-left corner at the origin.
		canvas.localPosition = new Vector3(540, 960, 0);
		mainCanvas = c.AddComponent<Canvas>();
		// The reference resolution matches the canvas size; Wire later hands this scaler and the
		// raycaster to CanvasFix.
		c.AddComponent<CanvasScaler>().referenceResolution = new Vector2(1080, 1920);
		c.AddComponent<GraphicRaycaster>();

		scripts = new Dictionary<string, MonoBehaviour>();
		// Types are resolved by simple name in the assembly that holds MainMenu; a name absent
		// from it yields null from GetType.
		Assembly game = typeof(MainMenu).Assembly;
		foreach (string name in Order)
		{
			// The "*" placeholder expands in place to every entry of Games, so the games are
			// created after GameSelectionMenu and before ShopMenu.
			foreach (string n in name == "*" ? Games : new[] { name })
			{
				GameObject o = Obj(n, canvas);
				MonoBehaviour b = (MonoBehaviour)o.AddComponent(game.GetType(n));
				// For example, Score starts enabled, ShopMenu starts disabled through
				// StartDisabled, and ColorTap from the "*" expansion starts disabled;
				// GameControler's Play enables a game when it is drawn.
				b.enabled = name != "*" && !StartDisabled.Contains(n);
				scripts[n] = b;
			}
		}
		// Wire runs before Fill because Fill only sets fields that are still null. In this order
		// the shaped objects from Wire are kept, and Fill gives blanks only to the fields Wire
		// left unset.
		Wire();
		foreach (MonoBehaviour b in scripts.Values)
		{
			// GameObject fields become children of the script's own object; Fill puts the other
			// kinds under the canvas.
			Fill(b, b.transform);
		}
		root.SetActive(true);
		return root;
	}

	/// <summary>
	/// Looks the script up by the type's simple name; a type not created in Build makes the
	/// dictionary indexer throw.
	/// </summary>
	static T Get<T>() where T : MonoBehaviour { return (T)scripts[typeof(T).Name]; }

	/// <summary>
	/// SetParent with false keeps the new object's local position, rotation and scale, so it starts
	/// at the parent's origin.
	/// </summary>
	public static GameObject Obj(string name, Transform parent)
	{
		GameObject o = new GameObject(name);
		o.transform.SetParent(parent, false);
		return o;
	}

	/// <summary>
	/// The flag disables only the Image component; its GameObject stays active.
	/// </summary>
	static Image Img(string name, Transform parent, bool enabled = true)
	{
		Image i = Obj(name, parent).AddComponent<Image>();
		i.enabled = enabled;
		return i;
	}

	/// <summary>
	/// Text defaults to empty, and Commands.Show lists only enabled Texts that hold text, so such a
	/// Text stays out of its output until something writes to it.
	/// </summary>
	static Text Txt(string name, Transform parent, bool enabled = true, string text = "")
	{
		Text t = Obj(name, parent).AddComponent<Text>();
		t.enabled = enabled;
		t.text = text;
		return t;
	}

	/// <summary>
	/// The Button shares the Image's object, so callers reach the image with
	/// GetComponent&lt;Image&gt;().
	/// </summary>
	static Button Btn(string name, Transform parent, bool enabled = true)
	{
		Image i = Img(name, parent, enabled);
		return i.gameObject.AddComponent<Button>();
	}

	/// <summary>
	/// Makes a fresh 1×1 texture on each call and uses the whole texture as the sprite, with its
	/// pivot at the centre.
	/// </summary>
	static Sprite Blank() { return Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f)); }

	/// <summary>
	/// Every given image and text is disabled here, so a group starts hidden whatever enabled flag
	/// Img or Txt received; maxAplha and buttons start as empty arrays.
	/// </summary>
	static GroupLayout Group(string name, IEnumerable<Image> images, IEnumerable<Text> texts, GroupLayout.LerpDirection dir = GroupLayout.LerpDirection.none)
	{
		GroupLayout g = new GroupLayout { groupName = name, images = images.ToArray(), texts = texts.ToArray(), maxAplha = new float[0], buttons = new Button[0], lerpDirection = dir };
		foreach (Image i in g.images) i.enabled = false;
		foreach (Text t in g.texts) t.enabled = false;
		return g;
	}

	/// <summary>
	/// Makes a holder named after the group under the canvas, with images numbered from zero; for
	/// example, Blanks("TutorialTop", 1) gives one image named TutorialTop.image0. The given texts
	/// stay wherever their callers created them.
	/// </summary>
	static GroupLayout Blanks(string name, int images, params Text[] texts)
	{
		Transform p = Obj(name, canvas).transform;
		return Group(name, Enumerable.Range(0, images).Select(i => Img(name + ".image" + i, p)), texts);
	}

	/// <summary>The parts the code indexes or needs in a given shape.</summary>
	static void Wire()
	{
		MainMenu mm = Get<MainMenu>();
		Score sc = Get<Score>();
		GroupController gc = Get<GroupController>();
		// The two anchors sit at -540,-960 and 540,960 from the canvas centre, which are its
		// lower-left and upper-right corners.
		gc.leftAnchor = Img("GroupController.leftAnchor", canvas);
		gc.leftAnchor.transform.localPosition = new Vector3(-540, -960, 0);
		gc.rightAnchor = Img("GroupController.rightAnchor", canvas);
		gc.rightAnchor.transform.localPosition = new Vector3(540, 960, 0);

		// MainMenu: the games, the player-select slots and the results bars.
		mm.pooledGames = Games.Select(g => scripts[g]).ToList();
		// MainMenu and LoadOnline share the one canvas RectTransform.
		mm.theCanvas = Get<LoadOnline>().theCanvas = (RectTransform)canvas;
		Transform select = Obj("PlayerSelect", canvas).transform;
		mm.playerSelect = new List<Image>();
		mm.playerSelectBorder = new List<Image>();
		List<Text> selectTexts = new List<Text>();
		// Eight entries keep the lists indexable by slot, but indices 3 and 7 hold null; slots 0,
		// 1, 2, 4, 5 and 6 each get an image and a border.
		for (int i = 0; i < 8; i++)
		{
			bool slot = i != 3 && i != 7;
			mm.playerSelect.Add(slot ? Img("MainMenu.playerSelect" + i, select) : null);
			mm.playerSelectBorder.Add(slot ? Img("MainMenu.playerSelectBorder" + i, select) : null);
			// Slot 0 gets no join text, so five texts are made, named from i + 1; for example, i =
			// 4 gives Slot5.
			if (slot && i > 0) selectTexts.Add(Txt("Slot" + (i + 1), mm.playerSelect[i].transform, true, "Tap to Join"));
		}
		// Only player one starts selected, matching slot 0, the one slot without a join text.
		mm.selectedPlayers = new List<bool> { true, false, false, false, false, false, false, false };
		Image startButton = Img("StartButton", select);
		// Eight of each are created, all disabled; the texts are named Player1 bar through Player8
		// bar.
		mm.localScoreBars = Enumerable.Range(0, 8).Select(i => Img("MainMenu.localScoreBars" + i, canvas, false)).ToArray();
		mm.localScoreTexts = Enumerable.Range(0, 8).Select(i => Txt("Player" + (i + 1) + " bar", canvas, false)).ToArray();
		mm.localPlayerBarImage = Enumerable.Range(0, 8).Select(i => Img("MainMenu.localPlayerBarImage" + i, canvas, false)).ToArray();
		mm.tapColor = Color.white;

		// GroupController.allGroups.
		GroupLayout[] g = new GroupLayout[21];
		// The nulls for slots 3 and 7 are dropped, so the group has six slot images, six borders
		// and the start button (13 images), plus the five join texts.
		g[0] = Group("PlayerSelect", mm.playerSelect.Concat(mm.playerSelectBorder).Where(i => i != null).Concat(new[] { startButton }), selectTexts);
		// The index is the player count: n = 2 puts a two-button bottom row in g[2] and the
		// matching top row in g[6].
		for (int n = 1; n <= 4; n++)
		{
			g[n] = PlayerGroup("Bottom" + n, n, true);
			g[n + 4] = PlayerGroup("Top" + n, n, false);
		}
		g[9] = Blanks("TutorialTop", 1);
		g[10] = Blanks("TutorialBottom", 1);
		// The assignments inside the call also store each Text on MainMenu; those Texts hang under
		// the canvas, not under the group's holder.
		g[11] = Blanks("LocalResults", 1, mm.mostPointsText = Txt("MainMenu.mostPointsText", canvas), mm.bestAccuracyText = Txt("MainMenu.bestAccuracyText", canvas), mm.bestReflexText = Txt("MainMenu.bestReflexText", canvas), mm.coinBonus = Txt("MainMenu.coinBonus", canvas));
		SettingsMenu se = Get<SettingsMenu>();
		g[12] = Group("Settings", new[] { se.musicSwitch = Img("SettingsMenu.musicSwitch", canvas), se.effectsSwitch = Img("SettingsMenu.effectsSwitch", canvas) }, new Text[0]);
		g[13] = Blanks("Credits", 1);
		LoadOnline lo = Get<LoadOnline>();
		g[14] = Blanks("OnlineIntroTop", 1, lo.topNameText = Txt("LoadOnline.topNameText", canvas), lo.topLevelText = Txt("LoadOnline.topLevelText", canvas), lo.topWinsText = Txt("LoadOnline.topWinsText", canvas));
		g[15] = Blanks("OnlineIntroBottom", 1, lo.botNameText = Txt("LoadOnline.botNameText", canvas), lo.botLevelText = Txt("LoadOnline.botLevelText", canvas), lo.botWinsText = Txt("LoadOnline.botWinsText", canvas), lo.sendingChallengeText = Txt("LoadOnline.sendingChallengeText", canvas));
		LocalMenu lm = Get<LocalMenu>();
		Transform localMenu = Obj("LocalMenu.buttons", canvas).transform;
		int[] amounts = { 5, 10, 15, 20, 25, 30 }, points = { 0, 300, 500, 750, 1000, 1250, 1500, 1750, 2000, 2500 };
		lm.gameAmountButtons = amounts.Select(a => ChoiceButton(a + " games", localMenu)).ToList();
		lm.pointButtons = points.Select(p => ChoiceButton(p + " points", localMenu)).ToList();
		lm.defaultOrange = new Color(1f, 0.5f, 0f, 1f);
		// Each label is child 1 of its choice button because ChoiceButton adds the highlight image
		// first; this lookup depends on that child order.
		g[16] = Group("LocalMenu", lm.gameAmountButtons.Concat(lm.pointButtons).Select(b => b.GetComponent<Image>()), lm.gameAmountButtons.Concat(lm.pointButtons).Select(b => b.transform.GetChild(1).GetComponent<Text>()));
		// The play button is added after Group, so Group does not disable it, but it is created
		// disabled anyway; the group ends with 6 + 10 + 1 = 17 images.
		g[16].images = g[16].images.Concat(new[] { Img("LocalMenu.playButton", localMenu, false) }).ToArray();
		g[17] = GameSelection(mm);
		PauseMenu pm = Get<PauseMenu>();
		pm.soundImage = Img("PauseMenu.soundImage", canvas);
		g[18] = Group("Pause", new[] { pm.soundImage, Img("PauseMenu.panel", canvas) }, new Text[0]);
		pm.pauseButtonImage = Img("PauseMenu.pauseButtonImage", canvas);
		g[19] = Group("PauseButton", new[] { pm.pauseButtonImage }, new Text[0]);
		LevelUp lu = Get<LevelUp>();
		lu.arrowImages = Enumerable.Range(0, 3).Select(i => Img("LevelUp.arrowImages" + i, canvas)).ToArray();
		g[20] = Group("LevelUp", lu.arrowImages, new[] { lu.currentLevelText = Txt("LevelUp.currentLevelText", canvas), lu.coinRewardText = Txt("LevelUp.coinRewardText", canvas) });
		lu.backgroundFade = Img("LevelUp.backgroundFade", canvas, false);
		gc.allGroups = g;

		ShopMenu sh = Get<ShopMenu>();
		// One icon per game, in Games order; the back button's image joins the shop group, and the
		// title Text starts disabled.
		sh.gameIcons = Games.Select(n => Img("ShopMenu." + n, canvas)).ToList();
		sh.shopGroup = Group("Shop", sh.gameIcons.Concat(new[] { Btn("ShopMenu.backButton", canvas).GetComponent<Image>() }), new[] { Txt("ShopMenu.title", canvas, false, "Shop") });

		// Score: the player buttons' colour and its answer popups.
		sc.defaultColor = Color.white;

		// LoadOnline: the intro screen's halves.
		lo.middleOverlap = Img("LoadOnline.middleOverlap", canvas);
		// Makes a strip the canvas's full 1080 width and 100 high.
		lo.middleOverlap.rectTransform.sizeDelta = new Vector2(1080, 100);
		// PlayerGroup lists buttons first, so images[0] of the one-player bottom row is its
		// button. Child 2 of a player button is the emoji, added after the score and label texts.
		lo.playerButtonEmoji = g[1].images[0].transform.GetChild(2).GetComponent<Image>();

		// Activity: the challenge list and its row prefab.
		Activity ac = Get<Activity>();
		ac.challengeFolder = (RectTransform)Obj("Activity.challengeFolder", canvas).transform;
		// The notification rect sits inside the challenge folder, and its three images start
		// disabled.
		ac.notificationsRect = (RectTransform)Obj("Activity.notificationsRect", ac.challengeFolder).transform;
		ac.notifications = Enumerable.Range(0, 3).Select(i => Img("Activity.notifications" + i, ac.notificationsRect, false)).ToList();
		ac.activityNotificationsText = Txt("Activity.activityNotificationsText", canvas);
		// ChallengePrefab returns the row template already filled and registered as a prefab.
		ac.ButtonContainerPrefab = ChallengePrefab();

		// SocialTab: the friend list and its row prefab.
		SocialTab st = Get<SocialTab>();
		st.emojiButtonImage = Btn("SocialTab.emojiButtonImage", canvas).GetComponent<Image>();
		st.profileLevelText = Txt("SocialTab.profileLevelText", canvas, false);
		// The list holds the same Text as profileLevelText, not a second one.
		st.profileTexts = new List<Text> { st.profileLevelText };
		st.FriendContainerPrefab = FriendPrefab();

		// ShowWinner's buttons, Notifications' yes/no, EmojiSelection's pages.
		ShowWinner sw = Get<ShowWinner>();
		sw.shareButton = Btn("ShowWinner.shareButton", canvas).GetComponent<Image>();
		sw.chatButton = Btn("ShowWinner.chatButton", canvas).GetComponent<Image>();
		sw.continueButton = Btn("ShowWinner.continueButton", canvas).GetComponent<Image>();
		Notifications no = Get<Notifications>();
		no.noButton = Btn("Notifications.noButton", canvas).GetComponent<Image>();
		// The Yes and No labels are children of their buttons and start disabled, so Show leaves
		// them out.
		Txt("No", no.noButton.transform, false, "No");
		no.yesButton = Btn("Notifications.yesButton", canvas).GetComponent<Image>();
		Txt("Yes", no.yesButton.transform, false, "Yes");
		no.notificationText = Txt("Notifications.notificationText", canvas);
		no.notificationGroup = Group("Notification", new[] { no.notificationBox = Img("Notifications.notificationBox", canvas) }, new[] { no.notificationText });
		EmojiSelection es = Get<EmojiSelection>();
		es.emojiFolder = Img("EmojiSelection.emojiFolder", canvas);
		for (int i = 0; i < 24; i++)
		{
			// Six emojis per page, with pages 512 apart and emojis 80 apart; integer division
			// picks the page, so i = 13 gives 512 * 2 + 80 * 1 = 1104.
			Img("Emoji" + i, es.emojiFolder.transform, false).transform.localPosition = new Vector3(512 * (i / 6) + 80 * (i % 6), 0, 0);
		}
		// The 24 emojis form four rows of six, and four orbs are created here.
		es.selectionOrbs = Enumerable.Range(0, 4).Select(i => Img("EmojiSelection.selectionOrbs" + i, canvas, false)).ToList();
		es.selectionImage = Img("EmojiSelection.selectionImage", canvas, false);
		// Sets the full canvas width with zero height.
		es.selectionImage.rectTransform.sizeDelta = new Vector2(1080, 0);
		es.onColor = Color.white;
		es.offColor = new Color(1, 1, 1, 0.5f);

		// The other screens and their separate groups.
		CustomPopUp cp = Get<CustomPopUp>();
		cp.gameIcons = Enumerable.Range(0, 3).Select(i => Img("CustomPopUp.gameIcons" + i, canvas, false)).ToList();
		cp.customPopUpGroup = Group("CustomPopUp", new[] { Img("CustomPopUp.panel", canvas) }, new[] { cp.dealText = Txt("CustomPopUp.dealText", canvas) });
		NoHearts nh = Get<NoHearts>();
		nh.noHeartGroup = Group("NoHearts", new[] { Img("NoHearts.panel", canvas) }, new[] { nh.heartTimer = Txt("NoHearts.heartTimer", canvas) });
		ChartboostAds ca = Get<ChartboostAds>();
		ca.useVideoAds = true;
		ca.dvNum = 3;
		ca.defaultColor = Color.white;
		InformationButtons ib = Get<InformationButtons>();
		ib.allBlackBoxImages = new[] { Img("InformationButtons.allBlackBoxImages0", canvas, false) };
		// The single black box image starts disabled and fully transparent.
		ib.allBlackBoxImages[0].color = new Color(0, 0, 0, 0);
		ResizeTutorial rt = Get<ResizeTutorial>();
		// ResizeTutorial and MainMenu share one bar image and one Text.
		rt.curvedBar = mm.curvedBar = Img("MainMenu.curvedBar", canvas, false);
		rt.correctText = mm.correctText = Txt("MainMenu.correctText", canvas, false);
		InterfaceController ic = Get<InterfaceController>();
		// Thirteen elements; the last three, indices 10 to 12, become GameSelectionMenu's currency
		// images below.
		ic.interfaceElements = Enumerable.Range(0, 13).Select(i => Img("InterfaceController.interfaceElements" + i, canvas)).ToList();
		ic.interfaceElementsText = new List<Text> { Txt("Local tab", canvas, true, "Local"), Txt("Social tab", canvas, true, "Social"), Txt("Activity tab", canvas, true, "Activity") };
		Currency cu = Get<Currency>();
		cu.coinText = Txt("Coins", canvas);
		cu.heartText = Txt("Hearts", canvas);
		// The coin and heart Texts join the three tab labels, five in all, and are also shared
		// with GameSelectionMenu.currencyText.
		ic.interfaceElementsText.Add(cu.coinText);
		ic.interfaceElementsText.Add(cu.heartText);
		GameSelectionMenu gs = Get<GameSelectionMenu>();
		gs.currencyImages = ic.interfaceElements.GetRange(10, 3);
		gs.currencyText = new List<Text> { cu.coinText, cu.heartText };
		CanvasFix cf = Get<CanvasFix>();
		// These are the scaler and raycaster that Build added to the main canvas.
		cf.scaler = mainCanvas.GetComponent<CanvasScaler>();
		cf.raycaster = mainCanvas.GetComponent<GraphicRaycaster>();
	}

	/// <summary>A player group of n: n buttons (child 0 score text, 1 label, 2 emoji), n borders, n emojis; 3n texts.</summary>
	static GroupLayout PlayerGroup(string name, int n, bool bottom)
	{
		// Each row gets a holder under the canvas. Buttons, borders and extra texts are the
		// holder's children, while the score, label and emoji hang under each button.
		Transform p = Obj(name, canvas).transform;
		List<Image> buttons = new List<Image>(), borders = new List<Image>(), emojis = new List<Image>();
		List<Text> scores = new List<Text>(), labels = new List<Text>(), more = new List<Text>();
		for (int i = 0; i < n; i++)
		{
			Button b = Btn(name + ".player" + (i + 1), p);
			RectTransform r = b.GetComponent<RectTransform>();
			// Anchors each button at the bottom or top centre of the row holder.
			r.anchorMin = r.anchorMax = new Vector2(0.5f, bottom ? 0 : 1);
			// The buttons split the 1080 width evenly around the centre: n = 3 gives x = -360, 0
			// and 360. The y value of ±860 is 100 inside the canvas's ±960 edge.
			r.localPosition = new Vector3((i - (n - 1) / 2f) * 1080f / n, bottom ? -860 : 860, 0);
			buttons.Add(b.GetComponent<Image>());
			scores.Add(Txt(name + ".score" + (i + 1), b.transform));
			labels.Add(Txt(name + ".label" + (i + 1), b.transform));
			emojis.Add(Img(name + ".emoji" + (i + 1), b.transform));
			Image border = Img(name + ".border" + (i + 1), p);
			// The border is a sibling of the button under the row holder, so copying the local
			// position puts it at the button's spot.
			border.transform.localPosition = r.localPosition;
			borders.Add(border);
			more.Add(Txt(name + ".text" + (i + 1), p));
			// b is declared inside the loop, so each listener captures its own button and passes
			// it to Score.ButtonPressed.
			b.onClick.AddListener(() => Score.ss.ButtonPressed(b));
		}
		// Images are ordered buttons, then borders, then emojis, and texts are ordered scores,
		// labels, then extra texts. So images[0..n-1] are the buttons and texts[0..n-1] are the
		// score texts.
		return Group(name, buttons.Concat(borders).Concat(emojis), scores.Concat(labels).Concat(more));
	}

	/// <summary>
	/// Child 0 is the disabled highlight and child 1 is the label Text, which Wire reads by index;
	/// the button's own image starts disabled.
	/// </summary>
	static Button ChoiceButton(string label, Transform parent)
	{
		Button b = Btn(label, parent, false);
		Img(label + ".highlight", b.transform, false);
		Txt(label + ".label", b.transform, true, label);
		return b;
	}

	static GroupLayout GameSelection(MainMenu mm)
	{
		GameSelectionMenu gs = Get<GameSelectionMenu>();
		// Stores one zero per game, in Games order.
		gs.games = Games.Select(x => 0).ToList();
		gs.buttons = new List<Button>();
		for (int i = 0; i < Games.Length; i++)
		{
			// The buttons go under GameSelectionMenu's own object, 200 apart downwards from zero;
			// for example, i = 2 sits at y = -400. At 300 by 200 each, one row meets the next.
			Button b = Btn(Games[i] + " button", gs.transform, false);
			b.transform.localPosition = new Vector3(0, -200 * i, 0);
			b.GetComponent<RectTransform>().sizeDelta = new Vector2(300, 200);
			gs.buttons.Add(b);
		}
		// Two separate blank sprites make the on and off sprites distinct objects; the all-games
		// button starts with the on sprite.
		gs.gamesOnSprite = Blank();
		gs.gamesOffSprite = Blank();
		gs.allGamesButton = Btn("GameSelectionMenu.allGamesButton", canvas, false);
		gs.allGamesButton.GetComponent<Image>().sprite = gs.gamesOnSprite;
		gs.offColor = new Color(0.5f, 0.5f, 0.5f, 1f);
		// Built disabled inside the inactive prefabs holder, then handed to EngineHost.MakePrefab
		// as the lock template.
		Image lockImage = Img("GameSelectionMenu.lockImagePrefab", prefabs, false);
		EngineHost.MakePrefab(lockImage.gameObject);
		gs.lockImagePrefab = lockImage;
		// Lists the game buttons' images followed by the all-games button image; the group has no
		// texts.
		return Group("GameSelection", gs.buttons.Select(b => b.GetComponent<Image>()).Concat(new[] { gs.allGamesButton.GetComponent<Image>() }), new Text[0]);
	}

	static GameObject ChallengePrefab()
	{
		// The row lives under the prefabs holder. Its fields are set by hand first, then Fill
		// blanks the rest with children of the row, and only then is the template registered with
		// MakePrefab.
		GameObject o = Obj("ChallengeRow", prefabs);
		ChallengeButton cb = o.AddComponent<ChallengeButton>();
		cb.rectTransform = (RectTransform)o.transform;
		cb.challengeText = Txt("ChallengeButton.challengeText", o.transform);
		// A status Text nested under the challenge text, created disabled and not stored in any
		// field.
		Txt("ChallengeButton.status", cb.challengeText.transform, false);
		cb.acceptButton = Btn("ChallengeButton.acceptButton", o.transform);
		cb.acceptButtonImage = cb.acceptButton.GetComponent<Image>();
		cb.xButton = Btn("ChallengeButton.xButton", o.transform);
		cb.xButtonImage = cb.xButton.GetComponent<Image>();
		cb.completeButton = Btn("ChallengeButton.completeButton", o.transform);
		cb.completeButtonImage = cb.completeButton.GetComponent<Image>();
		// The complete button is the only one of the three made non-interactable.
		cb.completeButton.interactable = false;
		Fill(cb, o.transform);
		EngineHost.MakePrefab(o);
		return o;
	}

	static GameObject FriendPrefab()
	{
		// Follows the same order as the challenge row: fields set by hand, Fill for the rest, then
		// MakePrefab; the chat button, level image and crown start disabled.
		GameObject o = Obj("FriendRow", prefabs);
		FriendButton fb = o.AddComponent<FriendButton>();
		fb.rectTransform = (RectTransform)o.transform;
		fb.friendNameText = Txt("FriendButton.friendNameText", o.transform);
		fb.playButton = Btn("FriendButton.playButton", o.transform);
		fb.playButtonImage = fb.playButton.GetComponent<Image>();
		fb.chatButton = Btn("FriendButton.chatButton", o.transform, false);
		fb.chatButtonImage = fb.chatButton.GetComponent<Image>();
		fb.profileLevelImage = Img("FriendButton.profileLevelImage", o.transform, false);
		fb.levelCrownImage = Img("FriendButton.levelCrownImage", o.transform, false);
		Fill(fb, o.transform);
		EngineHost.MakePrefab(o);
		return o;
	}

	/// <summary>Gives every unset reference field a blank object named Owner.field, every list and array an empty one.</summary>
	static void Fill(object owner, Transform parent)
	{
		// Each blank object is named with the owner's type name, a dot, and the field name.
		string prefix = owner.GetType().Name + ".";
		foreach (FieldInfo f in owner.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
		{
			// Skips statics, private fields without SerializeField, and fields that already hold
			// something; value-type fields box to a non-null value, so they are always skipped.
			if (f.IsStatic || (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) || f.GetValue(owner) != null) continue;
			// SocialTab.profilePicture stays null whatever its type.
			if (owner is SocialTab && f.Name == "profilePicture") continue;
			Type t = f.FieldType;
			object v = null;
			// Strings become empty, an AudioClip is one second long (44100 samples at 44100 Hz),
			// Canvas fields share the main canvas, and Texts start disabled. Other engine
			// components each get their own object, and arrays and Lists start empty. Fields typed
			// as a game-assembly script match none of these cases and stay null.
			if (t == typeof(string)) v = "";
			else if (t == typeof(Sprite)) v = Blank();
			else if (t == typeof(Texture2D)) v = new Texture2D(1, 1);
			else if (t == typeof(AudioClip)) v = AudioClip.Create(prefix + f.Name, 44100, 1, 44100, false);
			else if (t == typeof(Font)) v = new Font();
			else if (t == typeof(Canvas)) v = mainCanvas;
			else if (t == typeof(GameObject)) v = Obj(prefix + f.Name, parent);
			else if (t == typeof(RectTransform) || t == typeof(Transform)) v = Obj(prefix + f.Name, canvas).transform;
			else if (t == typeof(Button)) v = Btn(prefix + f.Name, canvas);
			else if (t == typeof(Text)) v = Txt(prefix + f.Name, canvas, false);
			else if (typeof(Component).IsAssignableFrom(t) && t.Assembly != typeof(MainMenu).Assembly) v = Obj(prefix + f.Name, canvas).AddComponent(t);
			else if (t == typeof(GroupLayout)) v = Group(prefix + f.Name, new Image[0], new Text[0]);
			else if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
			else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) v = Activator.CreateInstance(t);
			// v is still null only when no case matched, and the field is then left unset.
			if (v != null) f.SetValue(owner, v);
		}
	}
}

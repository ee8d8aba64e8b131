// The start: a console player that does Unity's part for the game's scripts. It builds the four
// scenes in code (with only what the scripts look up, wire or show; sprites and clips are blank
// named placeholders), loads Splash, runs the frames and takes typed commands:
//   tap NAME[#K]   a frame with a tap on the (K-th) active object of that name that takes a tap
//   key KEYCODE    a frame with that key down (Escape is the phone's Back key)
//   wait SECONDS   the frames of that time, 30 a second
// After each command it prints the screen: each active object that shows something, by depth.
using System;
using System.Globalization;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Player
{
	/// <summary>
	/// Reads the flags, starts the game, prints the first screen, then hands each input line to Run
	/// until input ends or Run reports that the game quit; a bad argument prints usage and returns
	/// 2, otherwise it returns 0.
	/// </summary>
	public static int Main(string[] args)
	{
		string data = null;
		int notification = -1;
		for (int i = 0; i < args.Length; i++)
		{
			// The folder that holds saved progress; a --data or --notification with no value after
			// it falls through to the usage branch.
			if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
			else if (args[i] == "--notification" && i + 1 < args.Length && int.TryParse(args[i + 1], out notification)) i++;
			else
			{
				Console.Error.WriteLine("usage: Player [--data DIR] [--notification ID]");
				return 2;
			}
		}
		Player player = new Player(data, notification);
		player.PrintScreen();
		string line;
		// The body is empty: Run does the work and returns false once Application.Quit has been
		// called, which ends the loop.
		while ((line = Console.ReadLine()) != null && player.Run(line)) { }
		return 0;
	}

	/// <summary>Starts the app afresh, as a new process on the phone would, and runs its first frame.</summary>
	public Player(string dataDir = null, int notification = -1)
	{
		// Reset comes first because it resets static fields, among them the data folder, the scene
		// table and the plug-in instances, so any of them set before it would be lost.
		Engine.Reset(typeof(MainMenuUI).Assembly);
		if (dataDir != null) Application.persistentDataPath = dataDir;
		// Stored before Splash loads, so a later LocadAppLaunchNotificationId call hands this ID
		// to its listeners; -1 means the app was not started from a notification.
		SA_Singleton<AndroidNotificationManager>.Instance.LaunchNotificationId = notification;
		// Scene names map to the builders below; a load only queues the name, and the builder runs
		// inside the next frame.
		SceneManager.RegisterScene("Splash", Splash);
		SceneManager.RegisterScene("MainMenu", MainMenu);
		SceneManager.RegisterScene("LevelSelect", LevelSelect);
		SceneManager.RegisterScene("GamePlay_UI", GamePlay);
		Application.LoadLevel("Splash");
		// This frame builds Splash, then calls Awake and OnEnable on its active scripts, then
		// Start and Update.
		Engine.Frame();
	}

	/// <summary>Runs one command line; false once the game has quit.</summary>
	public bool Run(string line)
	{
		// Blank lines and lines starting with # do nothing, so a command file can hold comments.
		line = line.Trim();
		if (line.Length == 0 || line.StartsWith("#")) return true;
		// Splits at the first space only: "wait 1.5" gives "wait" and "1.5", and any further
		// spaces stay in the argument.
		string[] parts = line.Split(' ', 2);
		string arg = parts.Length > 1 ? parts[1].Trim() : string.Empty;
		// At most one branch runs; an unknown or untappable name, an unparsable or None key, or a
		// negative time ends in "can't do". Key names ignore case, and wait runs
		// Math.Round(seconds * 30) frames: 0.5 gives 15, 0.01 gives none, and it stops early if
		// the game quits.
		if (parts[0] == "tap" && Tappable(arg) is GameObject target)
			Engine.Tap(target);
		else if (parts[0] == "key" && Enum.TryParse(arg, true, out KeyCode key) && key != KeyCode.None)
			Engine.Key(key);
		else if (parts[0] == "wait" && float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) && seconds >= 0)
			for (int i = 0; i < Math.Round(seconds * 30) && !Engine.QuitRequested; i++) Engine.Frame();
		else
		{
			// Returns true without printing, so a mistyped command leaves the session running.
			Console.WriteLine("can't do: " + line);
			return true;
		}
		// Checked before printing: after the quitting frame no screen is printed and Main's loop
		// ends.
		if (Engine.QuitRequested) return false;
		PrintScreen();
		return true;
	}

	static GameObject Tappable(string name)
	{
		// "BtnBuyCoin#2" gives the name BtnBuyCoin and k 2. A # at the very start stays in the
		// name; a non-number after # keeps the whole text as the name and TryParse sets k to 0, so
		// Skip(-1) takes the first match, as #0 or a negative K also does.
		int hash = name.LastIndexOf('#');
		int k = 1;
		if (hash > 0 && int.TryParse(name.Substring(hash + 1), out k)) name = name.Substring(0, hash);
		// Searches roots in creation order, each depth first through active objects only, for an
		// interactable Button or an enabled Collider2D; that order decides which match #K picks,
		// and a null result makes Run answer "can't do".
		return Engine.Roots.SelectMany(r => Tree(r)).Where(g => g.name == name && (g.GetComponent<Button>() is Button b && b.interactable
			|| g.GetComponent<Collider2D>() is Collider2D c && c.enabled)).Skip(k - 1).FirstOrDefault();
	}

	/// <summary>The active objects under and with a root, depth first.</summary>
	static System.Collections.Generic.IEnumerable<GameObject> Tree(GameObject g) =>
		g.activeSelf ? new[] { g }.Concat(g.transform.Cast<Transform>().SelectMany(t => Tree(t.gameObject))) : Enumerable.Empty<GameObject>();

	/// <summary>
	/// One line per shown object, indented two spaces per ancestor: a Text named Coin under
	/// MenuBarMain holding "50" prints as   Coin "50"; an image adds its sprite name in brackets,
	/// and " off" marks a button that is not interactable or a disabled collider.
	/// </summary>
	public void PrintScreen()
	{
		Console.WriteLine("----");
		foreach (GameObject g in Engine.Roots.SelectMany(r => Tree(r)))
		{
			Text text = g.GetComponent<Text>();
			Image image = g.GetComponent<Image>();
			Button button = g.GetComponent<Button>();
			Collider2D collider = g.GetComponent<Collider2D>();
			// Objects with none of these four components are skipped, but their active children
			// still print at their own depth.
			if (text == null && image == null && button == null && collider == null) continue;
			int depth = 0;
			for (Transform t = g.transform.parent; t != null; t = t.parent) depth++;
			Console.WriteLine(new string(' ', 2 * depth) + g.name + (text != null ? " \"" + text.text + "\"" : string.Empty)
				+ (image != null && image.sprite != null ? " [" + image.sprite.name + "]" : string.Empty)
				+ (button != null && !button.interactable || collider != null && !collider.enabled ? " off" : string.Empty));
		}
	}

	/// <summary>
	/// The GameObject constructor makes a root and SetParent then moves it under the parent. While
	/// a scene builds, SetActive(false) only sets the flag, so no OnDisable is sent.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.SetParent(parent.transform);
		g.SetActive(active);
		return g;
	}

	static Text Txt(string name, GameObject parent, string text = "")
	{
		Text label = Obj(name, parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static Image Img(string name, GameObject parent, Sprite sprite = null, bool active = true)
	{
		Image image = Obj(name, parent, active).AddComponent<Image>();
		image.sprite = sprite;
		return image;
	}

	/// <summary>
	/// Listeners run in the order given, each in its own guard, so one that throws does not stop
	/// the next.
	/// </summary>
	static GameObject Btn(string name, GameObject parent, params UnityAction[] calls)
	{
		GameObject g = Obj(name, parent);
		Button button = g.AddComponent<Button>();
		foreach (UnityAction call in calls) button.onClick.AddListener(call);
		return g;
	}

	static Sprite Sprite(string name) => new Sprite { name = name };

	static AudioClip Clip(string name) => new AudioClip { name = name };

	/// <summary>
	/// Built like any object, then removed from the roots, so it is never printed, tapped or
	/// updated; only its Instantiate copies enter the scene.
	/// </summary>
	static GameObject Prefab(string name)
	{
		GameObject g = new GameObject(name);
		Engine.MakePrefab(g);
		return g;
	}

	static void Splash()
	{
		SplashScreen splash = Obj("SplashScreen").AddComponent<SplashScreen>();
		splash.loadingImg = Img("LoadingImg", splash.gameObject, Sprite("loading"), false).gameObject;
		splash.splashScr = Img("Splash", splash.gameObject, Sprite("splash")).gameObject;
	}

	/// <summary>
	/// Several names repeat across bars (BtnBuyCoin, BtnBack, BtnHome, Coin); as MenuBarLvl and
	/// MenuBar_JustCoin start inactive, tap counts only the copies on active bars.
	/// </summary>
	static void MainMenu()
	{
		Obj("AdHandler").AddComponent<AdHandler>();
		GameServices services = Obj("GameServices").AddComponent<GameServices>();
		IAPHandler iap = Obj("IAPHandler").AddComponent<IAPHandler>();
		Obj("LocalNotifHandler").AddComponent<LocalNotifHandler>();
		GameObject bgSound = Obj("BGSound");
		bgSound.AddComponent<BGSound>();
		bgSound.AddComponent<AudioSource>().clip = Clip("music");

		GameObject scripts = Obj("Scripts");
		MainMenuUI ui = scripts.AddComponent<MainMenuUI>();
		GlobalValue values = scripts.AddComponent<GlobalValue>();
		scripts.AddComponent<AudioSource>();
		ui.btnClip = Clip("button");
		values.coinClip = Clip("coin");

		ui.menuMain = Obj("MenuMain");
		Btn("BtnPlay", ui.menuMain, ui.PlaySoundBtn, ui.ButtonPlay);
		Btn("BtnSettings", ui.menuMain, ui.ButtonSettings);
		Btn("BtnLeaderboard", ui.menuMain, services.ShowLeaderboard);
		Btn("BtnAchievement", ui.menuMain, services.ShowAchievement);
		Btn("BtnShare", ui.menuMain, ui.ShareLink);
		Btn("BtnRate", ui.menuMain, ui.RateGame);
		Btn("BtnMoreGames", ui.menuMain, () => ui.GameLink("com.example.moregames"));
		ui.btnAds = Btn("BtnRemoveAds", ui.menuMain, iap.PurchaseAds);
		ui.bannerAds = Img("BannerAds", ui.menuMain, Sprite("banner")).gameObject;

		ui.settingPanel = Obj("SettingPanel", null, false);
		// BtnSound is created under SettingPanel and SoundImage under BtnSound; soundOn is stored
		// in its field and also shown as the starting sprite.
		ui.soundImage = Img("SoundImage", Btn("BtnSound", ui.settingPanel, ui.ButtonSound), ui.soundOn = Sprite("soundOn"));
		ui.soundOff = Sprite("soundOff");
		ui.menuSide = Obj("MenuSide");
		ui.sndSide = Txt("SoundSide", ui.menuSide);

		ui.menuBarMain = Obj("MenuBarMain");
		values.coinText = Txt("Coin", ui.menuBarMain);
		values.scoreText = Txt("Score", ui.menuBarMain);
		Btn("BtnBuyCoin", ui.menuBarMain, ui.BuyCoin);
		ui.menuBarLvl = Obj("MenuBarLvl", null, false);
		Btn("BtnBack", ui.menuBarLvl, ui.ButtonBack);
		Btn("BtnHome", ui.menuBarLvl, ui.ButtonHome);
		Btn("BtnBuyCoin", ui.menuBarLvl, ui.BuyCoin);
		ui.menuBar = Obj("MenuBar_JustCoin", null, false);
		values.coinMenuBarText = Txt("Coin", ui.menuBar);
		Btn("BtnBuyCoin", ui.menuBar, ui.BuyCoin);
		// The Button of this bar's BtnBack, which Loading also gets below, so both scripts refer
		// to one component.
		ui.btnBack = Btn("BtnBack", ui.menuBar, ui.ButtonBack).GetComponent<Button>();
		Btn("BtnHome", ui.menuBar, ui.ButtonHome);

		// shop is also ui.getCoinPanel. It starts inactive, so GetCoinUI and the SlotMachine under
		// it get Awake only when the panel is activated.
		GameObject shop = ui.getCoinPanel = Obj("GetCoinPanel", null, false);
		GetCoinUI coin = shop.AddComponent<GetCoinUI>();
		shop.AddComponent<AudioSource>();
		coin.buttonBGFree = Btn("BtnFree", shop, () => coin.activatePanel(true));
		coin.buttonBGBuy = Btn("BtnBuy", shop, () => coin.activatePanel(false));
		Btn("BtnBack", shop, ui.ButtonBack);
		coin.freePanel = Obj("FreePanel", shop);
		coin.slot_machine = Obj("SlotMachine", coin.freePanel);
		SlotMachine slot = coin.slotScript = coin.slot_machine.AddComponent<SlotMachine>();
		coin.slot_machine.AddComponent<Animator>();
		coin.slot_machine.AddComponent<AudioSource>();
		slot.arrayTextSlot = Enumerable.Range(0, 6).Select(i => Txt("Slot" + i, coin.slot_machine)).ToArray();
		slot.roll = Clip("roll");
		slot.stop = Clip("stop");
		// BtnSpin calls GetCoinUI's ButtonSpin(true) before the slot machine's ButtonSpin.
		coin.buttonSpin = Btn("BtnSpin", coin.freePanel, () => coin.ButtonSpin(true), slot.ButtonSpin);
		coin.buttonStopSpin = Btn("BtnStopSpin", coin.freePanel, () => coin.ButtonSpin(false));
		coin.buttonStopSpin.SetActive(false);
		coin.btnLikeFB = Btn("BtnLikeFB", coin.freePanel, coin.LikeFB);
		Btn("BtnRateCoin", coin.freePanel, coin.Rate);
		coin.buyPanel = Obj("BuyPanel", shop, false);
		// Each price Text is a child of its purchase button, and all five are named Price.
		iap.coin500Txt = Txt("Price", Btn("Btn500", coin.buyPanel, iap.Purchase500));
		iap.coin1700Txt = Txt("Price", Btn("Btn1700", coin.buyPanel, iap.Purchase1700));
		iap.coin3400Txt = Txt("Price", Btn("Btn3400", coin.buyPanel, iap.Purchase3400));
		iap.coin7000Txt = Txt("Price", Btn("Btn7000", coin.buyPanel, iap.Purchase7000));
		iap.coin15000Txt = Txt("Price", Btn("Btn15000", coin.buyPanel, iap.Purchase15000));
		ui.btnAdsGetCoin = Btn("BtnRemoveAds", coin.buyPanel, iap.PurchaseAds);

		ui.unlockNotif = Txt("UnlockNotif", null, "NEW LEVEL UNLOCKED").gameObject;
		ui.unlockNotif.SetActive(false);
		ui.exitPanel = Obj("ExitPanel", null, false);
		Btn("BtnYes", ui.exitPanel, ui.ExitApp);
		Btn("BtnNo", ui.exitPanel, () => ui.PanelHide(ui.exitPanel));

		Loading loading = Obj("Loading").AddComponent<Loading>();
		loading.panel = Obj("LoadingPanel", loading.gameObject, false);
		loading.progress = Img("Progress", loading.panel, Sprite("progress"));
		loading.btnBack = ui.btnBack;
	}

	static void LevelSelect()
	{
		GameObject menu = Obj("MenuLevel");
		LevelMenuUI levels = menu.AddComponent<LevelMenuUI>();
		menu.AddComponent<Animator>();
		// Ten, matching the ten sprites logo1 to logo10 on the next line.
		levels.jmlLvl = 10;
		levels.logoSprites = Enumerable.Range(1, 10).Select(i => Sprite("logo" + i)).ToArray();
		levels.icon = Sprite("icon");
		levels.iconLock = Sprite("iconLock");
		levels.iconClear = Sprite("iconClear");
		GameObject scroll = Obj("Scroll", menu);
		levels.scrollR = scroll.AddComponent<ScrollRect>();
		levels.scrollR.verticalScrollbar = Obj("Scrollbar", scroll).AddComponent<Scrollbar>();
		levels.lvlParent = Obj("Content", menu);

		GameObject prefab = levels.lvlPrefab = Prefab("Level");
		Level level = prefab.AddComponent<Level>();
		// The listener targets the prefab's Level; when Instantiate copies the Button,
		// UnityEvent.Copy points it at the copy's Level.
		prefab.AddComponent<Button>().onClick.AddListener(level.Selected);
		prefab.AddComponent<AudioSource>();
		// These children sit under the prefab, which is out of the scene, so they are out of it
		// too.
		level.icon = Img("Icon", prefab);
		level.logo = Img("Logo", prefab);
		level.tittle = Txt("Tittle", prefab);
		level.progress = Txt("Progress", prefab);
		level.progressBar = Img("ProgressBar", prefab, Sprite("bar"));
	}

	static void GamePlay()
	{
		// Everything in this scene hangs under one root, which PlayUI gets as sceneObj.
		GameObject root = Obj("GamePlay");
		Obj("WordDatabase", root).AddComponent<WordDatabase>();
		GameObject scriptPlay = Obj("ScriptPlay", root);
		Game_Handler game = scriptPlay.AddComponent<Game_Handler>();
		PlayUI ui = scriptPlay.AddComponent<PlayUI>();
		scriptPlay.AddComponent<AudioSource>();
		ui.sceneObj = root;
		Txt("Soal", root);
		game.levelText = Txt("LevelText", root);
		GameObject logo = Obj("Level", root);
		ui.levelAnim = logo.AddComponent<Animator>();
		Btn("BtnZoomIn", logo, () => ui.LogoZoom(true));
		Btn("BtnZoomOut", logo, () => ui.LogoZoom(false));
		game.parentJawabanAtas = Obj("JawabanAtas", root);
		game.parentJawabanTengah = Obj("JawabanTengah", root, false);
		game.parentJawabanBawah = Obj("JawabanBawah", root, false);
		game.parentHurufAtas = Obj("HurufAtas", root);
		game.parentHurufBawah = Obj("HurufBawah", root);
		ui.hintButton = Obj("HintButton", root);
		ui.hintButton.AddComponent<Animator>();
		Btn("BtnReveal", ui.hintButton, game.HintRevealLetter);
		Btn("BtnDelete", ui.hintButton, game.HintDeleteLetter);
		Btn("BtnSolve", ui.hintButton, game.HintSolveWord);
		game.btnVideoPlay = Btn("BtnVideo", root, game.WatchVideoPlay);
		Btn("BtnShare", root, ui.ShareFB);

		GameObject win = game.rightAnswerPanel = Obj("RightAnswerPanel", root, false);
		game.winTittle = Img("WinTittle", win);
		game.wordRight = Txt("WordRight", win);
		game.coinAddText = Txt("CoinAdd", win);
		game.scoreAddText = Txt("ScoreAdd", win);
		game.coinAddBigText = Txt("CoinAddBig", win);
		Btn("BtnContinue", win, ui.ButtonContinue);
		ui.notifRate = Obj("NotifRate", root, false);
		// Each answer runs its own handler first, then hides the panel; the coin buttons below
		// hide the panel first.
		Btn("BtnYes", ui.notifRate, ui.RateYes, () => ui.PanelHide(ui.notifRate));
		Btn("BtnNo", ui.notifRate, ui.RateNo, () => ui.PanelHide(ui.notifRate));
		ui.notifCoin = Obj("NotifCoin", root, false);
		Btn("BtnCoinFree", ui.notifCoin, () => ui.PanelHide(ui.notifCoin), () => ui.ButtonGetCoin(true));
		Btn("BtnCoinBuy", ui.notifCoin, () => ui.PanelHide(ui.notifCoin), () => ui.ButtonGetCoin(false));

		game.bgJawabanKosong = Sprite("slotEmpty");
		game.bgJawabanIsi = Sprite("slotFilled");
		game.winTittleObjs = new[] { Sprite("winTittle1"), Sprite("winTittle2") };
		ui.rightClip = new[] { Clip("right1"), Clip("right2") };
		ui.wrongClip = Clip("wrong");
		// Huruf's Button has no listeners; its Collider2D makes copies tappable, and a tap puts
		// the mouse at the copy's point, where Physics2D.Raycast finds that collider.
		game.hurufButtonPrefab = Prefab("Huruf");
		game.hurufButtonPrefab.AddComponent<Button>();
		game.hurufButtonPrefab.AddComponent<Collider2D>();
		Txt("Label", game.hurufButtonPrefab);
		game.jawabanButtonPrefab = Prefab("Jawaban");
		game.jawabanButtonPrefab.AddComponent<Image>().sprite = game.bgJawabanKosong;
		game.jawabanButtonPrefab.AddComponent<Collider2D>();
		game.jawabanButtonPrefab.AddComponent<Animator>();
		game.jawabanButtonPrefab.AddComponent<AudioSource>();
		Txt("Label", game.jawabanButtonPrefab);
	}
}

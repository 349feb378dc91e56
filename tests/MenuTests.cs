/*
 * Drives the menu screens through a headless host. Each test builds a scene's objects by hand with
 * HostScenes, wires the component's public fields to them, steps frames with Host.Frame, and then
 * checks texts, active flags, saved player data and the `scene` name a load leaves behind. Popups
 * are found by their instantiated clone names, and button handlers are called directly or through
 * onClick. Tests that raise the static tier count through stars end with Scenes.CheckTiers(0), so
 * later tests start from the zero-star state. The upload test captures the outgoing HTTP request
 * by pointing the default proxy at a local listener.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using EasyMobile;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// Runs one frame so that a popup requested earlier gets instantiated, then looks it up by the
	/// name Unity gives a prefab copy: the prefab name plus "(Clone)". GameObject.Find sees only
	/// active objects, so this returns null when the popup is not showing, and tests use that to
	/// prove a popup did not open.
	/// </summary>
	static T Opened<T>(string name) where T : Component
	{
		Host.Frame();
		GameObject popup = GameObject.Find(name + "(Clone)");
		return popup == null ? null : popup.GetComponent<T>();
	}

	/// <summary>
	/// Presses OK on the open OK popup, runs a frame and returns the message it showed, so one call
	/// both reads and dismisses a purchase result. If no OK popup opened, the call fails with a
	/// null reference.
	/// </summary>
	static string OkText()
	{
		PopupOk ok = Opened<PopupOk>(PopupManager.POPUP_OK);
		ok.Ok();
		Host.Frame();
		return ok.text.text;
	}

	/// <summary>
	/// Creates an empty child under parent, for fields that only need a GameObject to switch on and
	/// off.
	/// </summary>
	static GameObject Child(string name, Transform parent) { return HostScenes.Make(name, null, parent); }

	[Fact]
	public void J3_LevelSelect()
	{
		PlayerData data = Storage();
		// Opens levels 2 through 9 one at a time. ActivateNextLevel acts only from the newest open
		// level, so playingLevel has to walk up with it.
		for (data.playingLevel = 1; data.playingLevel < 9; data.playingLevel++) data.ActivateNextLevel();
		// Five stars is below the 17 that the Tiers test shows are needed for tier 2, where level
		// 9 sits, so level 9 starts out locked.
		data.AddStars(5);
		LevelManager2 manager = null;
		HostScenes.Make("LevelManager", go => manager = HostScenes.Add<LevelManager2>(go, m =>
		{
			m.textStars = HostScenes.MakeText("Stars", go.transform);
			m.popupMoreStars = HostScenes.Make("PopupMoreStars", p => p.AddComponent<PopupMoreStars>(), go.transform);
			m.popupMoreStars.SetActive(false);
			// Eight renderers form one page of levels, and the manager fills them starting from
			// the page's first level.
			m.renderers = Enumerable.Range(0, 8).Select(i => HostScenes.Make("Item", item =>
			{
				item.AddComponent<Button>();
				HostScenes.Add<LevelItemRenderer2>(item, r =>
				{
					r.lockShadowImage = HostScenes.MakeImage("Shadow", item.transform);
					r.lockImage = HostScenes.MakeImage("Lock", item.transform);
					r.levelText = HostScenes.MakeText("Text", item.transform);
					r.Star1 = Child("Star1", item.transform);
					r.Star2 = Child("Star2", item.transform);
					r.Star3 = Child("Star3", item.transform);
					r.textOverlay = Child("Overlay", item.transform);
				});
			}, go.transform)).ToList();
		}));
		// After the first frame the test expects the page that starts at level 9, the newest open
		// level. Because that level is locked by stars, the more-stars popup is already showing.
		Host.Frame();
		LevelItemRenderer2 first = manager.renderers[0].GetComponent<LevelItemRenderer2>();
		Assert.True(manager.popupMoreStars.activeSelf);
		Assert.Equal("5/17", manager.textStars.text);
		Assert.Equal("9", first.levelText.text);
		Assert.True(first.lockImage.gameObject.activeSelf && first.textOverlay.activeSelf);
		// Clicking a locked level loads nothing, so scene stays null.
		first.GetComponent<Button>().onClick.Invoke();
		Host.Frame();
		Assert.Null(scene);

		manager.popupMoreStars.GetComponent<PopupMoreStars>().Exit();
		Assert.False(manager.popupMoreStars.activeSelf);
		// Twelve more stars make 5 + 12 = 17, enough for tier 2. Paging right and then back
		// redraws the page at 9, and this time without the lock.
		data.AddStars(12);
		manager.PageRight();
		manager.PageLeft();
		Assert.False(first.lockImage.gameObject.activeSelf);
		// Paging stops at the ends. Five steps right from 9 go 17, 25 and then stay on the page of
		// levels 25 to 32; five steps left come back 17, 9, 1 and stop at 1.
		for (int i = 0; i < 5; i++) manager.PageRight();
		Assert.Equal("25", first.levelText.text);
		for (int i = 0; i < 5; i++) manager.PageLeft();
		Assert.Equal("1", first.levelText.text);

		// On the first page the second renderer is level 2. Clicking it stores 2 as playingLevel
		// and loads that level's scene.
		manager.renderers[1].GetComponent<Button>().onClick.Invoke();
		Host.Frame();
		Assert.Equal(2, data.playingLevel);
		Assert.Equal("Level2", scene);
		manager.OnClickBack();
		Host.Frame();
		Assert.Equal(Scenes.MAIN_MENU, scene);
		// The popup's store button still works after the popup was closed with Exit.
		manager.popupMoreStars.GetComponent<PopupMoreStars>().GoToStore();
		Host.Frame();
		Assert.Equal(Scenes.STORE, scene);
		// Puts the static tier count back after the 17 stars raised it.
		Scenes.CheckTiers(0);
	}

	[Fact]
	public void J4_LevelGrid()
	{
		PlayerData data = Storage();
		// Level 1 gets two stars and level 2 is opened, so the grid holds a starred item, an open
		// item and locked items.
		data.levelsData[0].numStars = 2;
		data.playingLevel = 1;
		data.ActivateNextLevel();
		GameObject viewport = HostScenes.Make("Viewport", go =>
		{
			go.AddComponent<RectTransform>().sizeDelta = new Vector2(600, 800);
			go.AddComponent<GridLayoutGroup>();
			go.AddComponent<ViewportScript>();
		});
		// On its first frame LevelManager fills the viewport with one button per level, 32 in all.
		HostScenes.Make("LevelManager", go => go.AddComponent<LevelManager>());
		Host.Frame();
		Assert.Equal(32, viewport.transform.childCount);
		// In both expected sizes the cell height is one and a half times the width. A 600-wide
		// viewport gives 100 by 150 and an 800-wide one gives 133 by 199.5, which matches the
		// width divided by six with the fraction dropped.
		Assert.Equal(new Vector2(100, 150), viewport.GetComponent<GridLayoutGroup>().cellSize);
		// No frame runs between this resize and the check, so the cell size has to follow the size
		// change at once.
		viewport.GetComponent<RectTransform>().sizeDelta = new Vector2(800, 800);
		Assert.Equal(new Vector2(133, 199.5f), viewport.GetComponent<GridLayoutGroup>().cellSize);

		var items = new List<LevelItemRendererScript>();
		// GameObject.Find returns only active objects, so hiding each button after taking it lets
		// the next search reach another one. The loop ends when none are left, and the check
		// expects the buttons in level order from 1 to 32.
		for (GameObject g; (g = GameObject.Find("LevelButton(Clone)")) != null; g.SetActive(false)) items.Add(g.GetComponent<LevelItemRendererScript>());
		Assert.Equal(Enumerable.Range(1, 32).Select(i => "" + i), items.Select(i => i.levelText.text));
		// Level 1 shows exactly two stars and level 2 has its overlay on, while locked level 3 has
		// neither an overlay nor stars.
		Assert.True(items[0].Star2.activeSelf && !items[0].Star3.activeSelf && items[1].textOverlay.activeSelf);
		Assert.False(items[2].textOverlay.activeSelf || items[2].Star1.activeSelf);
		// A click on locked level 3 changes no scene, but a click on level 2 loads Level2.
		items[2].GetComponent<Button>().onClick.Invoke();
		Host.Frame();
		Assert.Null(scene);
		items[1].GetComponent<Button>().onClick.Invoke();
		Host.Frame();
		Assert.Equal("Level2", scene);
	}

	[Fact]
	public void J15_Settings()
	{
		PlayerData data = Storage();
		data.totalCoins = 5;
		Settings settings = null;
		PopupFeedback feedback = null;
		HostScenes.Make("Settings", go => settings = HostScenes.Add<Settings>(go, s =>
		{
			s.popupFeedback = HostScenes.Make("PopupFeedback", p => feedback = HostScenes.Add<PopupFeedback>(p, f => f.textFeedback = HostScenes.MakeText("Text", p.transform)), go.transform);
			s.popupFeedback.SetActive(false);
		}));
		// Reset asks for confirmation first, and answering No keeps the 5 coins.
		settings.ResetPlayerData();
		Opened<PopupConferma>(PopupManager.POPUP_CONFERMA_RESET).ButtonNo();
		Assert.Equal(5, StorageControl.instance.playerData.totalCoins);
		settings.ResetPlayerData();
		// Answering Yes zeroes the data, writes it to the save file and closes the confirmation,
		// so looking for the popup again finds nothing.
		Opened<PopupConferma>(PopupManager.POPUP_CONFERMA_RESET).ButtonYes();
		Assert.Equal(0, StorageControl.instance.playerData.totalCoins);
		Assert.Contains("\"totalCoins\":0", File.ReadAllText(Path.Combine(folder, StorageControl.jsonName)));
		Assert.Null(Opened<PopupConferma>(PopupManager.POPUP_CONFERMA_RESET));

		// SendData only shows the feedback popup. Send logs a non-empty message as an analytics
		// event and hides the popup, while an empty message logs nothing about feedback.
		settings.SendData();
		Assert.True(feedback.gameObject.activeSelf);
		feedback.textFeedback.text = "nice game";
		Assert.Contains("Analytics: Feedback Message=nice game", Logged(feedback.Send));
		Assert.False(feedback.gameObject.activeSelf);
		feedback.textFeedback.text = "";
		Assert.DoesNotContain("Feedback", Logged(feedback.Send));

		// The commands work only in a debug build; elsewhere they are sent as feedback.
		data = StorageControl.instance.playerData;
		// The data is read again from StorageControl so these checks see the data in use after the
		// reset. In a debug build the three commands give 1000 coins, all 32 levels open and 10
		// stars; otherwise a fresh save's 0 coins, 1 level and 0 stars stay as they are.
		foreach (string command in new[] { "morecoins", "unlock", "morestars" })
		{
			feedback.textFeedback.text = "command " + command;
			Assert.Equal(!Debug.isDebugBuild, Logged(feedback.Send).Contains("Feedback"));
		}
		Assert.Equal(Debug.isDebugBuild ? new[] { 1000, 32, 10 } : new[] { 0, 1, 0 }, new[] { data.totalCoins, data.activeLevels, data.GetStars() });
		// Resets the tier count, which matters when the debug commands added stars.
		Scenes.CheckTiers(0);

		// Each navigation action runs in turn and must land on its own scene. Credits.Back only
		// needs a bare Credits component on a new object.
		foreach (var go in new Dictionary<Action, string> { { settings.GoCredits, Scenes.CREDITS }, { new GameObject().AddComponent<Credits>().Back, Scenes.SETTINGS },
			{ settings.GoControls, Scenes.CONTROLS_SETTINGS }, { settings.GoLanguage, Scenes.LANGUAGE }, { settings.MainMenu, Scenes.MAIN_MENU } })
		{
			go.Key();
			Host.Frame();
			Assert.Equal(go.Value, scene);
		}
	}

	[Fact]
	public void J15_ControlsAndLanguage()
	{
		LocalizationManager.GetInstance().SetLanguage("en.json");
		// A saved scale of 1.2 must reach the slider and its label on the first frame.
		PlayerPrefs.SetFloat(Constants.CONTROLS_SCALE, 1.2f);
		ControlsScaleSlider controls = null;
		HostScenes.Make("Controls", go => controls = HostScenes.Add<ControlsScaleSlider>(go, c =>
		{
			c.sliderScale = Child("Scale", go.transform).AddComponent<Slider>();
			c.sliderAlpha = Child("Alpha", go.transform).AddComponent<Slider>();
			c.textScale = HostScenes.MakeText("ScaleText", go.transform);
			c.textAlpha = HostScenes.MakeText("AlphaText", go.transform);
			c.leftImage = HostScenes.MakeImage("Left", go.transform);
			c.rightImage = HostScenes.MakeImage("Right", go.transform);
			c.JumpImage = HostScenes.MakeImage("Jump", go.transform);
		}));
		Host.Frame();
		Assert.Equal("Scale: 1.2", controls.textScale.text);
		Assert.Equal(1.2f, controls.sliderScale.value);
		controls.sliderScale.value = 1.5f;
		// Slider changes go to the images and labels at once, but only Back saves them, so the
		// saved scale reads 1.2 until then. The alpha slider holds transparency, so a value of 0.3
		// gives the jump image an alpha of 1 − 0.3 = 0.7, compared to three decimal places.
		controls.ChangeValueScale();
		controls.sliderAlpha.value = 0.3f;
		controls.ChangeValueAlpha();
		Assert.Equal(new Vector2(150, 300), controls.leftImage.rectTransform.sizeDelta);
		Assert.Equal("Transparency: 0.3", controls.textAlpha.text);
		Assert.Equal(0.7f, controls.JumpImage.color.a, 3);
		Assert.Equal(1.2f, PlayerPrefs.GetFloat(Constants.CONTROLS_SCALE));
		controls.Back();
		Host.Frame();
		// Back writes both values and returns to Settings.
		Assert.Equal(new[] { 1.5f, 0.3f }, new[] { PlayerPrefs.GetFloat(Constants.CONTROLS_SCALE), PlayerPrefs.GetFloat(Constants.CONTROLS_ALPHA) });
		Assert.Equal(Scenes.SETTINGS, scene);

		Language language = new GameObject().AddComponent<Language>();
		// Choosing a language loads its texts at once and saves the file name as the player's
		// choice.
		language.ChangeLanguage("it.json");
		Assert.Equal("Livello", LocalizationManager.GetInstance().GetLocalizedValue("level"));
		Assert.Equal("it.json", PlayerPrefs.GetString(Constants.LANGUAGE));
		language.GoToSettings();
		Host.Frame();
		Assert.Equal(Scenes.SETTINGS, scene);

		// A missing file leaves no texts and keeps the saved choice, which the next start reads back.
		Host.Start(folder);
		LocalizationManager.GetInstance().SetLanguage("missing.json");
		Assert.Equal("", LocalizationManager.GetInstance().GetLocalizedValue("level"));
		StartUp();
		Assert.Equal("Livello", LocalizationManager.GetInstance().GetLocalizedValue("level"));
	}

	[Fact]
	public void J16_Audio()
	{
		// The static flag is cleared first, and the test then expects the new manager to start the
		// menu track on its first frame.
		MusicManager.isPlayingBackgroundMusic = false;
		MusicManager music = MusicManager.getInstance();
		Host.Frame();
		Assert.Equal("menu", music.musicSource.clip.name);
		Assert.True(music.musicSource.isPlaying);
		// A second manager made from the same prefab is destroyed once a level loads. The first
		// one survives and is still the instance getInstance returns.
		GameObject copy = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/UI/MusicManager"));
		Load("Level1");
		// Unity's overloaded == treats a destroyed object as null, but Assert.Null compares plain
		// references and would not, so these checks use == and != instead.
		Assert.True(copy == null);
		Assert.Same(music, MusicManager.getInstance());
		Assert.True(music != null);
		// PlayRandomMusic picks a track from levelMusics, and PlayBackgroundMusic switches back to
		// the menu track.
		music.PlayRandomMusic();
		Assert.Contains(music.musicSource.clip, music.levelMusics);
		music.PlayBackgroundMusic();
		Assert.Equal("menu", music.musicSource.clip.name);

		Image musicIcon = HostScenes.Make("Music", go => { go.AddComponent<Image>(); go.AddComponent<MusicButton>(); }).GetComponent<Image>();
		Image fxIcon = HostScenes.Make("Fx", go => { go.AddComponent<Image>(); go.AddComponent<FxButton>(); }).GetComponent<Image>();
		Host.Frame();
		Assert.Equal(Resources.Load<Sprite>("Sprites/ui/musicyes"), musicIcon.sprite);
		// Switching both buttons turns music and effects off: the icons change, the music volume
		// drops to 0 and a sound effect is not played.
		musicIcon.GetComponent<MusicButton>().SwitchAudio();
		fxIcon.GetComponent<FxButton>().SwitchAudio();
		Assert.Equal(Resources.Load<Sprite>("Sprites/ui/musicno"), musicIcon.sprite);
		Assert.Equal(Resources.Load<Sprite>("Sprites/ui/fxno"), fxIcon.sprite);
		Assert.Equal(0f, music.musicSource.volume);
		music.PlaySingle(music.coin);
		Assert.Null(music.fxSource.lastPlayed);

		// After a restart both switches are still off, so the choice persists. Turning effects
		// back on lets the coin sound play.
		Host.Start(folder);
		music = MusicManager.getInstance();
		Assert.False(music.musicEnabled || music.fxEnabled);
		music.SwitchFxEnabled();
		music.PlaySingle(music.coin);
		Assert.Equal(music.coin, music.fxSource.lastPlayed);
	}

	[Fact]
	public void J17_Store()
	{
		PlayerData data = Storage();
		data.totalCoins = 1300;
		RuntimeManager.Init();
		LocalizationManager.GetInstance().SetLanguage("en.json");
		Store store = null;
		HostScenes.Make("Store", go => store = HostScenes.Add<Store>(go, s =>
		{
			// The five text fields are set by name through reflection, which works only because
			// they are public instance fields of Store.
			foreach (string t in new[] { "textCoins", "textStars", "textShields", "textNoadsPrice", "textCoinsPrice" })
				typeof(Store).GetField(t).SetValue(s, HostScenes.MakeText(t, go.transform));
			s.btnRestorePurchases = Child("Restore", go.transform);
		}));
		Host.Frame();
		Assert.Equal(new[] { "1300", "0", "3", "0.99", "0.19" }, new[] { store.textCoins, store.textStars, store.textShields, store.textNoadsPrice, store.textCoinsPrice }.Select(t => t.text));

		// Saying yes to the shield offer buys 5 shields for 250 coins: 1300 − 250 = 1050 coins and
		// 3 + 5 = 8 shields. The texts are read after 30 frames, and the new count is already in
		// the save file.
		store.MoreShields();
		PopupSiNo ask = Opened<PopupSiNo>("PopupSiNo");
		Assert.Equal("Buy 5 shields for 250 coins?", ask.text.text);
		ask.Yes();
		Host.Frames(30);
		Assert.Equal(new[] { "1050", "8" }, new[] { store.textCoins.text, store.textShields.text });
		Assert.Contains("\"totalShields\":8", File.ReadAllText(Path.Combine(folder, StorageControl.jsonName)));
		// Saying no to the stars offer leaves coins and stars as they were.
		store.MoreStars();
		Opened<PopupSiNo>("PopupSiNo").No();
		Host.Frame();
		Assert.Equal(new[] { 1050, 0 }, new[] { data.totalCoins, data.GetStars() });
		// Saying yes buys 3 stars and drops coins from 1050 to 50, so this offer costs 1000. The
		// texts are read after 110 frames.
		store.MoreStars();
		Opened<PopupSiNo>("PopupSiNo").Yes();
		Host.Frames(110);
		Assert.Equal(new[] { "50", "3" }, new[] { store.textCoins.text, store.textStars.text });
		// With 50 coins, below the 250 shield price, no offer popup opens. The coins ad then adds
		// 100 at once, for 150.
		store.MoreShields();
		Assert.Null(Opened<PopupSiNo>("PopupSiNo"));
		store.CoinsAd();
		Assert.Equal(150, data.totalCoins);

		// While purchases are not set to sell, both products fail. Restoring still reports success
		// but leaves the no-ads flag at 0.
		store.NoAds();
		Assert.Equal("Purchase failed", OkText());
		store.CashCoins();
		Assert.Equal("Purchase failed", OkText());
		store.RestorePurchases();
		Assert.Equal("Purchases restored", OkText());
		Assert.Equal(0, PlayerPrefs.GetInt(Constants.IS_NO_ADS));

		// With sales on, No Ads sets the flag and the coin pack adds 1500: 150 + 1500 = 1650.
		InAppPurchasing.SellForTest(true);
		store.NoAds();
		Assert.Equal("Purchase completed", OkText());
		Assert.Equal(1, PlayerPrefs.GetInt(Constants.IS_NO_ADS));
		store.CashCoins();
		Assert.Equal(1650, data.totalCoins);
		// The coin pack's OK popup is dismissed without reading it. With sales off again, No Ads
		// still reports that it is already owned.
		InAppPurchasing.SellForTest(false);
		OkText();
		store.NoAds();
		Assert.Equal("Already purchased", OkText());

		store.MainMenu();
		Host.Frame();
		Assert.Equal(Scenes.MAIN_MENU, scene);
	}

	[Fact]
	public void J19_LocalizedTexts()
	{
		LocalizationManager.GetInstance().SetLanguage("en.json");
		// A label with a known key gets the English text, while a label with an unknown key keeps
		// its editor text.
		Text known = HostScenes.Make("Label", go => { go.AddComponent<Text>().text = "Editor"; HostScenes.Add<LocalizedText>(go, l => l.key = "level"); }).GetComponent<Text>();
		Text unknown = HostScenes.Make("Label", go => { go.AddComponent<Text>().text = "Editor"; HostScenes.Add<LocalizedText>(go, l => l.key = "nokey"); }).GetComponent<Text>();
		GameObject ball = HostScenes.Make(Constants.PLAYER, go => go.AddComponent<CircleCollider2D>());
		Text infoText = HostScenes.Make("InfoText", go => go.AddComponent<Text>(), null, "infotext").GetComponent<Text>();
		Image infoImage = HostScenes.Make("InfoImage", go => go.AddComponent<Image>(), null, "infoimage").GetComponent<Image>();
		// There are two trigger signs: one with the key completed and one with an unknown key that
		// should fall back to defaultText.
		GameObject[] signs = new[] { "completed", "nokey" }.Select(key => HostScenes.Make("info", go =>
		{
			go.AddComponent<BoxCollider2D>().isTrigger = true;
			HostScenes.Add<InfoScript>(go, i => { i.text = key; i.defaultText = "Default"; });
		})).ToArray();
		Host.Frame();
		Assert.Equal(new[] { "Level", "Editor" }, new[] { known.text, unknown.text });
		// Touching a sign turns on the info text and image and shows the sign's text. Leaving it
		// turns both off, and the unknown-key sign shows Default.
		Host.Touch(ball, signs[0]);
		Assert.True(infoText.enabled && infoImage.enabled);
		Assert.Equal("completed", infoText.text);
		Host.Part(ball, signs[0]);
		Assert.False(infoText.enabled || infoImage.enabled);
		Host.Touch(ball, signs[1]);
		Assert.Equal("Default", infoText.text);
	}

	[Fact]
	public async System.Threading.Tasks.Task J18_SendJson()
	{
		Storage().totalCoins = 77;
		// Port 0 lets the system pick a free port. The HttpClient default proxy is pointed at that
		// port, so the upload arrives here with the full target URL in its request line, as it
		// would be sent to a proxy.
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		IWebProxy proxy = HttpClient.DefaultProxy;
		HttpClient.DefaultProxy = new WebProxy("http://localhost:" + ((IPEndPoint)listener.LocalEndpoint).Port);
		try
		{
			StorageControl.SendJson();
			using TcpClient client = await listener.AcceptTcpClientAsync().WaitAsync(TimeSpan.FromSeconds(10));
			NetworkStream stream = client.GetStream();
			string request = "";
			byte[] buffer = new byte[4096];
			while (!request.Contains("}")) request += Encoding.UTF8.GetString(buffer, 0, stream.Read(buffer));
			// Reading stopped once the JSON's closing brace arrived. An empty 200 answer then lets
			// the sender finish.
			stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 0\r\n\r\n"));
			Assert.StartsWith("POST http://data.example:82/unity.php", request);
			Assert.Contains("application/json", request);
			Assert.Contains("\"totalCoins\":77", request);
		}
		finally
		{
			// DefaultProxy is shared by the whole process, so it is restored even when an
			// assertion fails.
			HttpClient.DefaultProxy = proxy;
			listener.Stop();
		}
	}
}

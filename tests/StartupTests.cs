/*
 * Covers start-up, the main menu, saving, and the level and tier rules kept by PlayerData and
 * Scenes. Tests set player data through Storage(), restart the host on the same folder with
 * Host.Start to see what persists, and read the scene name after each load. Tests that change the
 * static tier count finish with Scenes.CheckTiers(0).
 */
using System.IO;
using EasyMobile;
using UnityEngine;
using Xunit;

public class StartupTests : GameTest
{
	[Fact]
	public void J1_StartUp()
	{
		Application.systemLanguage = SystemLanguage.Italian;
		// With no saved choice, the system language picks it.json, and that choice is saved.
		PlayerData data = StartUp();
		Assert.Equal(Scenes.MAIN_MENU, scene);
		Assert.Equal("it.json", PlayerPrefs.GetString(Constants.LANGUAGE));
		Assert.Equal("Livello", LocalizationManager.GetInstance().GetLocalizedValue("level"));
		Assert.Equal(3, data.totalShields);
		Assert.True(InAppPurchasing.IsInitialized());
		Assert.Equal(0, PlayerPrefs.GetInt(Constants.IS_NO_ADS));

		// A saved choice wins over the system's language at the next start.
		PlayerPrefs.SetString(Constants.LANGUAGE, "en.json");
		Host.Start(folder);
		scene = null;
		StartUp();
		Assert.Equal("Level", LocalizationManager.GetInstance().GetLocalizedValue("level"));
	}

	[Fact]
	public void J1_NoAdsOwnedSetsFlag()
	{
		InAppPurchasing.SellForTest(true);
		InAppPurchasing.Purchase("NoAds");
		// An owned NoAds purchase found when initialization succeeds sets the no-ads flag.
		HostScenes.Make("EasyMobile", go => go.AddComponent<EasyMobileInitializer>()).GetComponent<EasyMobileInitializer>().InitSuccessful();
		InAppPurchasing.SellForTest(false);
		Assert.Equal(1, PlayerPrefs.GetInt(Constants.IS_NO_ADS));
	}

	[Fact]
	public void J2_MainMenu()
	{
		PlayerData data = Storage();
		data.totalCoins = 120;
		data.AddStars(5);
		MenuScript menu = HostScenes.MainMenu();
		Host.Frame();
		Assert.Equal(new[] { "120", "5", "3" }, new[] { menu.textCoins.text, menu.textStars.text, menu.textShields.text });

		// With only level 1 open, the levels button goes straight into Level1; with two levels
		// open it shows the level select.
		menu.GoToLevels();
		Host.Frame();
		Assert.Equal("Level1", scene);

		data.activeLevels = 2;
		menu = HostScenes.MainMenu();
		menu.GoToLevels();
		Host.Frame();
		Assert.Equal(Scenes.LEVELS, scene);

		menu = HostScenes.MainMenu();
		menu.GoToSettings();
		Host.Frame();
		Assert.Equal(Scenes.SETTINGS, scene);
		HostScenes.MainMenu().GoToStore();
		Host.Frame();
		Assert.Equal(Scenes.STORE, scene);

		HostScenes.MainMenu();
		// Pressing Escape on the main menu quits within two frames.
		Host.Press(KeyCode.Escape);
		Host.Frames(2);
		Assert.True(Host.Quit);
		Host.Quit = false;
		new GameObject().AddComponent<ApplicationManager>().Quit();
		Assert.True(Host.Quit);
	}

	[Fact]
	public void J18_Saving()
	{
		PlayerData data = Storage();
		data.totalCoins = 42;
		data.playingLevel = 1;
		data.ActivateNextLevel();
		string file = Path.Combine(folder, StorageControl.jsonName);
		// The save is written as one single line.
		Assert.Single(File.ReadAllLines(file));

		Host.Start(folder);
		data = Storage();
		Assert.Equal(42, data.totalCoins);
		Assert.Equal(2, data.activeLevels);
		Assert.True(data.levelsData[1].isActive);
		// Coins and open levels survive a restart, but playingLevel comes back as 0.
		Assert.Equal(0, data.playingLevel);

		StorageControl.instance.ResetAllData();
		Host.Start(folder);
		Assert.Equal(0, Storage().totalCoins);

		// A save without levels gets level 1, open.
		File.WriteAllText(file, "{\"totalCoins\":7,\"levelsData\":[],\"activeLevels\":1}\n");
		Host.Start(folder);
		data = Storage();
		Assert.Equal(7, data.totalCoins);
		Assert.True(data.levelsData[0].isActive && data.levelsData[0].levelNumber == 1);
	}

	[Fact]
	public void Tiers()
	{
		// Each tier holds eight levels: 1 and 8 are in tier 1, 9 in tier 2 and 32 in tier 4. With
		// 16 stars one tier is open, 17 open the second and 141 open seven. isTierAllowed takes
		// the stars first and the level second.
		Assert.Equal(new[] { 1, 1, 2, 4 }, new[] { Scenes.GetTier(1), Scenes.GetTier(8), Scenes.GetTier(9), Scenes.GetTier(32) });
		Scenes.CheckTiers(16);
		Assert.Equal(1, Scenes.unlockedTiers);
		Scenes.CheckTiers(17);
		Assert.Equal(2, Scenes.unlockedTiers);
		Scenes.CheckTiers(141);
		Assert.Equal(7, Scenes.unlockedTiers);
		Assert.False(Scenes.isTierAllowed(16, 9));
		Assert.True(Scenes.isTierAllowed(17, 9));
		Assert.True(Scenes.isTierAllowed(0, 8));
		Scenes.CheckTiers(0);
	}

	[Fact]
	public void CurrentLevelFromSceneName()
	{
		PlayerData data = Storage();
		data.levelsData[0].numCoins = 9;
		Load("Level1");
		// Loading Level1 sets playingLevel from the scene name. The current level data starts with
		// 0 coins while the saved entry keeps its 9, so a run works on a record of its own.
		LevelData level = data.GetCurrentLevelData();
		Assert.Equal(1, data.playingLevel);
		Assert.Equal(0, level.numCoins);
		Assert.Equal(9, data.levelsData[0].numCoins);

		data.playingLevel = 0;
		// A level not yet in the list gets added, so Level2 leaves two entries. A scene name
		// without a number gives level 0.
		Load("Level2");
		Assert.Equal(2, data.GetCurrentLevelData().levelNumber);
		Assert.Equal(2, data.levelsData.Count);

		data.playingLevel = 0;
		Load("LevelGenerico");
		Assert.Equal(0, data.GetCurrentLevelData().levelNumber);
	}

	[Fact]
	public void ActivateNextLevelOnlyFromTheNewest()
	{
		PlayerData data = Storage();
		data.playingLevel = 1;
		data.ActivateNextLevel();
		Assert.Equal(2, data.activeLevels);
		Assert.Contains("\"activeLevels\":2", File.ReadAllText(Path.Combine(folder, StorageControl.jsonName)));

		// A second call from level 1, which is no longer the newest open level, changes nothing.
		data.ActivateNextLevel();
		Assert.Equal(2, data.activeLevels);
		Assert.Equal(2, data.levelsData.Count);
	}

	[Fact]
	public void LoadNextLevelChecksTier()
	{
		PlayerData data = Storage();
		data.playingLevel = 8;
		// Level 9 is in tier 2, which needs 17 stars, so with no stars the next-level load falls
		// back to the level select.
		data.LoadNextLevel();
		Host.Frame();
		Assert.Equal(Scenes.LEVELS, scene);

		data.AddStars(17);
		data.LoadNextLevel();
		Host.Frame();
		Assert.Equal("Level9", scene);
		Assert.Equal(9, data.playingLevel);

		// Asking for level 33, past the last level, goes to the main menu instead.
		data.LoadLevel(33);
		Host.Frame();
		Assert.Equal(Scenes.MAIN_MENU, scene);
		Scenes.CheckTiers(0);
	}
}

using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: does the Unity player's part for one short session and prints each step.
/// Usage: dotnet run --project example [data folder]
/// </summary>
public static class Program
{
	static string scene;

	public static void Main(string[] args)
	{
		// Without an argument the data go to a folder named save, which Host.Start makes full
		// against the working directory.
		string folder = args.Length > 0 ? args[0] : "save";
		Host.Start(folder);
		// Subscribed before FirstScene runs, so a load reported during the following frames sets
		// scene.
		Host.SceneLoaded += name => { scene = name; Console.WriteLine("== Scene " + name); };
		Console.WriteLine("Start-up, data in " + Application.persistentDataPath);
		HostScenes.FirstScene();
		// At most 120 frames, two seconds at the default 1/60 s step; if no load is reported,
		// scene stays null and the menu is still built.
		for (int i = 0; i < 120 && scene == null; i++) Host.Frame();

		MenuScript menu = HostScenes.MainMenu();
		Host.Frame();
		Console.WriteLine("Main menu: coins " + menu.textCoins.text + ", stars " + menu.textStars.text + ", shields " + menu.textShields.text);
		Console.WriteLine("Play");
		menu.GoToLevels();
		Host.Frame();
		if (scene == "Level1") PlayLevel();
		else Console.WriteLine("Level select opens; this session ends here.");
		Console.WriteLine("Quit");
	}

	static void PlayLevel()
	{
		HostScenes.Level level = HostScenes.MakeLevel();
		HostScenes.Play(level, 2);
		StorageControl storage = StorageControl.instance;
		Console.WriteLine("Level 1 started: shield " + (level.controls.isShield1 ? "on" : "off") + ", shields left " + storage.playerData.totalShields);

		// Press marks the key down from the next frame, so it stays held through all 60 frames of
		// the loop below.
		Host.Press(KeyCode.RightArrow);
		for (int i = 0; i < 4; i++)
		{
			HostScenes.Play(level, 15);
			Print(level, "Right held");
		}
		Host.Release(KeyCode.RightArrow);
		Host.Press(KeyCode.Space);
		HostScenes.Play(level, 1);
		Host.Release(KeyCode.Space);
		Print(level, "Space");
		// Up to 120 frames, checked after each batch of 15, so the ball may have landed partway
		// through the last batch.
		for (int i = 0; i < 8 && !level.onGround; i++)
		{
			HostScenes.Play(level, 15);
			Print(level, "In the air");
		}

		HostScenes.Pass(level, level.coins[0]);
		HostScenes.Pass(level, level.coins[1]);
		Console.WriteLine("Coin and super coin taken: CoinText " + level.coinText.text);
		foreach (GameObject star in level.stars) HostScenes.Pass(level, star);
		PanelStarsScript panel = level.starsPanel.GetComponent<PanelStarsScript>();
		int shown = new[] { panel.star1, panel.star2, panel.star3 }.Count(s => s.GetComponent<Image>().enabled);
		Console.WriteLine("Three stars taken: StarsPanel shows " + shown);
		HostScenes.Pass(level, level.checkpoint);
		Console.WriteLine("Checkpoint: startPoint at " + level.startPoint.transform.position);
		HostScenes.Pass(level, level.spikes);
		Console.WriteLine("Spikes: shield " + (level.controls.isShield1 ? "on" : "off") + ", ball visible " + (level.ball.GetComponent<SpriteRenderer>().color.a > 0));
		HostScenes.Play(level, 30);
		HostScenes.Pass(level, level.portal);
		Host.Frame();
		PopupCompletato popup = PopupManager.popupCompletato.GetComponent<PopupCompletato>();
		Console.WriteLine("Portal: " + popup.textCompletato.text + ", coins " + popup.coinText.text + ", stars " +
			new[] { popup.star1, popup.star2, popup.star3 }.Count(s => s.activeSelf) + ", time scale " + Time.timeScale);
		PlayerData data = storage.playerData;
		Console.WriteLine("Saved: coins " + data.totalCoins + ", stars " + data.GetStars() + ", shields " + data.totalShields + ", open levels " + data.activeLevels);
		Console.WriteLine("Next level");
		popup.NextLevel();
		Host.Frame();
	}

	static void Print(HostScenes.Level level, string step)
	{
		Console.WriteLine(step + ": ball " + level.ball.transform.position + " speed " + level.body.velocity + ", camera " + level.camera.transform.position);
	}
}

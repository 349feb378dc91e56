using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts an empty world with its own data folder and follows the scenes it loads.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string folder = Path.Combine(Path.GetTempPath(), "balltest-" + Guid.NewGuid());
	protected string scene;

	protected GameTest()
	{
		Host.Start(folder);
		Host.SceneLoaded += OnScene;
		Application.systemLanguage = SystemLanguage.English;
	}

	void OnScene(string name) { scene = name; }

	public void Dispose() { Host.SceneLoaded -= OnScene; }

	/// <summary>The first scene, run until the main menu opens.</summary>
	protected PlayerData StartUp()
	{
		HostScenes.FirstScene();
		for (int i = 0; i < 60 && scene != Scenes.MAIN_MENU; i++) Host.Frame();
		return StorageControl.instance.playerData;
	}

	/// <summary>Only the object that keeps the player's data.</summary>
	protected PlayerData Storage()
	{
		HostScenes.Make(Constants.PLAYER_CONTROL, go => go.AddComponent<StorageControl>());
		return StorageControl.instance.playerData;
	}

	/// <summary>What the scripts write to the log while the action runs.</summary>
	protected static string Logged(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try { action(); }
		finally { Console.SetOut(console); }
		return log.ToString();
	}

	protected void Load(string name)
	{
		SceneManager.LoadScene(name);
		Host.Frame();
	}

	/// <summary>Level n entered from the main menu, its objects made and started.</summary>
	protected HostScenes.Level Level(int n = 1)
	{
		if (StorageControl.instance == null) Storage();
		StorageControl.instance.playerData.playingLevel = n;
		Load(Scenes.LEVEL + n);
		HostScenes.Level level = HostScenes.MakeLevel();
		HostScenes.Play(level, 2);
		return level;
	}
}

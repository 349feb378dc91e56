// Stand-in for Unity's player services: Time, Input, Screen, Debug, Application, PlayerPrefs (kept in a
// file in persistentDataPath), Camera and SceneManager.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static float maximumDeltaTime { get { return 1f / 3f; } }
		internal static float fixedDeltaTime { get { return 0.02f; } }
		internal static int frameCount;
	}

	public enum KeyCode { Space, LeftArrow, RightArrow, Escape }

	public static class Input
	{
		internal static Dictionary<KeyCode, int> down = new Dictionary<KeyCode, int>(), up = new Dictionary<KeyCode, int>();
		public static Vector3 mousePosition { get { return Host.Mouse; } }
		public static bool GetKey(KeyCode key) { return down.ContainsKey(key) && down[key] <= Time.frameCount; }
		public static bool GetKeyDown(KeyCode key) { return down.ContainsKey(key) && down[key] == Time.frameCount; }
		public static bool GetKeyUp(KeyCode key) { return up.ContainsKey(key) && up[key] == Time.frameCount; }
	}

	public static class Screen
	{
		public static int width { get; set; } = 1920;
		public static int height { get; set; } = 1080;
	}

	public static class Debug
	{
#if DEBUG
		public static bool isDebugBuild { get { return true; } }
#else
		public static bool isDebugBuild { get { return false; } }
#endif
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("ERROR: " + message); }
	}

	public enum RuntimePlatform { LinuxPlayer, WindowsPlayer, OSXPlayer, Android }
	public enum SystemLanguage { English, Italian, Unknown }

	public static class Application
	{
		public static string persistentDataPath { get; internal set; } = Path.GetFullPath("save");
		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
		public static bool isPlaying { get { return true; } }
		public static RuntimePlatform platform { get; set; } = OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer
			: OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
		public static SystemLanguage systemLanguage { get; set; } = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "it"
			? SystemLanguage.Italian : CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "en" ? SystemLanguage.English : SystemLanguage.Unknown;
		public static void Quit() { Host.Quit = true; }
	}

	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}
		static Store store;
		static string loadedFrom;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

		static Store Data()
		{
			if (store == null || loadedFrom != FilePath)
			{
				loadedFrom = FilePath;
				store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
			}
			return store;
		}

		static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(store));
		}

		public static bool HasKey(string key) { return Data().ints.ContainsKey(key) || store.floats.ContainsKey(key) || store.strings.ContainsKey(key); }
		public static int GetInt(string key, int defaultValue = 0) { return Data().ints.TryGetValue(key, out int v) ? v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { return Data().floats.TryGetValue(key, out float v) ? v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return Data().strings.TryGetValue(key, out string v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { Data().ints[key] = value; Save(); }
		public static void SetFloat(string key, float value) { Data().floats[key] = value; Save(); }
		public static void SetString(string key, string value) { Data().strings[key] = value; Save(); }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public static Camera main
		{
			get { return World.Active().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single }
	public struct Scene { public string name; }

	public static class SceneManager
	{
		public static Scene GetActiveScene() { return new Scene { name = World.activeScene }; }
		public static void LoadScene(string sceneName) { World.pendingScene = sceneName; }
		public static void LoadScene(string sceneName, LoadSceneMode mode) { LoadScene(sceneName); }
	}
}

// Host API of the engine stand-in, used only by the example and the tests: they do the Unity player's
// part (making a scene's objects, running frames, feeding keys, the mouse and contacts).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Host
	{
		public static event Action<string> SceneLoaded;
		public static List<string> Labels = new List<string>();
		public static Vector3 Mouse;
		public static bool Quit;

		// Empties the world and points persistentDataPath at dataFolder.
		public static void Start(string dataFolder)
		{
			World.Reset();
			Input.down.Clear();
			Input.up.Clear();
			Time.time = 0;
			Time.timeScale = 1;
			Time.deltaTime = Time.unscaledDeltaTime = 0;
			Directory.CreateDirectory(dataFolder);
			Application.persistentDataPath = Path.GetFullPath(dataFolder);
			Labels.Clear();
			Quit = false;
		}

		internal static void RaiseSceneLoaded(string scene) { SceneLoaded?.Invoke(scene); }

		public static void Frame(float seconds = 1 / 60f) { World.Frame(seconds); }
		public static void Frames(int n, float seconds = 1 / 60f) { for (int i = 0; i < n; i++) World.Frame(seconds); }

		public static void Press(KeyCode key)
		{
			if (!Input.down.ContainsKey(key)) Input.down[key] = Time.frameCount + 1;
		}

		public static void Release(KeyCode key)
		{
			if (Input.down.Remove(key)) Input.up[key] = Time.frameCount + 1;
		}

		public static void Touch(GameObject a, GameObject b) { Physics2D.Touch(a, b); }
		public static void Part(GameObject a, GameObject b) { Physics2D.Part(a, b); }
	}
}

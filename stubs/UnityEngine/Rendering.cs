// Stand-in for Unity's rendering, audio and immediate-mode GUI: nothing is drawn or heard; renderers,
// lights, animators, particle systems, trails and audio sources keep their state, and GUI.Label adds its
// text to Host.Labels.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : IEngineCopy
	{
		public Color color = Color.white;
		object IEngineCopy.Copy() { return new Material { color = color }; }
	}

	public class Renderer : Behaviour
	{
		public Material material = new Material();
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
		public Sprite sprite;
	}

	public class TrailRenderer : Renderer
	{
		public bool emitting = true;
		public float minVertexDistance = 0.1f;
		[System.NonSerialized] List<Vector3> points = new List<Vector3>();
		[System.NonSerialized] Vector3? last;
		public int positionCount { get { return points.Count; } }

		public void Clear()
		{
			points.Clear();
			last = transform.position;
		}

		// Adds a point each time the object has moved minVertexDistance since the last one.
		internal override void EngineUpdate()
		{
			if (last == null) last = transform.position;
			if (!emitting || !enabled || (last.Value - transform.position).magnitude < minVertexDistance) return;
			points.Add(transform.position);
			last = transform.position;
		}
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
	}

	public class Animator : Behaviour
	{
		public string stateName { get; private set; }
		public void Play(string state) { stateName = state; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool isPlaying { get; private set; }
		public AudioClip lastPlayed { get; private set; }
		public void Play() { isPlaying = clip != null; lastPlayed = clip; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip shot) { lastPlayed = shot; }
	}

	public enum TextAnchor { UpperLeft }

	public class GUIStyleState { public Color textColor; }

	public class GUIStyle
	{
		public TextAnchor alignment;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	public static class GUI
	{
		public static void Label(Rect position, string text, GUIStyle style) { Host.Labels.Add(text); }
	}
}

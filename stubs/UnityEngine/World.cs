// Stand-in for the Unity engine's player loop: the scene's objects, the message calls (Awake, OnEnable,
// Start, FixedUpdate, Update, LateUpdate, OnGUI, OnDisable), Invoke timers, coroutines, Destroy at the
// end of the frame, scene loading and Instantiate. Host drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class World
	{
		internal class Timer { public MonoBehaviour target; public string method; public float due; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Timer> invokes = new List<Timer>();
		static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static List<Tuple<Behaviour, IEnumerator, int>> coroutines = new List<Tuple<Behaviour, IEnumerator, int>>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static string activeScene = "", pendingScene;
		static float fixedTime;

		internal static void Reset()
		{
			foreach (GameObject go in objects.Where(g => g.transform.parent == null && g.activeInHierarchy).ToList()) DeactivateTree(go);
			foreach (GameObject go in objects.ToArray()) MarkDestroyed(go);
			objects.Clear();
			invokes.Clear();
			destroys.Clear();
			coroutines.Clear();
			Physics2D.contacts.Clear();
			DG.Tweening.DOTween.tweens.Clear();
			activeScene = "";
			pendingScene = null;
			fixedTime = 0;
		}

		internal static List<GameObject> Active() { return objects.Where(g => g.activeInHierarchy).ToList(); }

		static List<Behaviour> ActiveBehaviours()
		{
			return Active().SelectMany(g => g.components.OfType<Behaviour>()).Where(b => b.enabled && b.awoken).ToList();
		}

		static MethodInfo Find(Type type, string name, int args)
		{
			string key = type.FullName + "." + name + args;
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
			{
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= args)
					.OrderByDescending(m => m.GetParameters().Length).FirstOrDefault();
			}
			return methods[key] = found;
		}

		// Calls a message on one behaviour; an IEnumerator result runs as a coroutine.
		internal static void Send(Behaviour b, string name, params object[] args)
		{
			if (!(b is MonoBehaviour) || b.destroyed) return;
			MethodInfo m = Find(b.GetType(), name, args.Length);
			if (m == null) return;
			object result = m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
			if (result is IEnumerator routine && routine.MoveNext()) coroutines.Add(Tuple.Create(b, routine, Time.frameCount));
		}

		internal static void SendAll(GameObject go, string name, params object[] args)
		{
			foreach (Behaviour b in go.components.OfType<Behaviour>().ToList()) Send(b, name, args);
		}

		internal static void Activate(Component c)
		{
			if (!(c is Behaviour b)) return;
			if (!b.awoken)
			{
				b.awoken = true;
				Send(b, "Awake");
			}
			if (b.enabled && !b.isEnabledNow && !b.destroyed)
			{
				b.isEnabledNow = true;
				Send(b, "OnEnable");
			}
		}

		static IEnumerable<GameObject> Tree(GameObject go, bool activeOnly)
		{
			yield return go;
			foreach (Transform child in go.transform.children.ToList())
				if (!activeOnly || child.gameObject.activeSelf)
					foreach (GameObject g in Tree(child.gameObject, activeOnly)) yield return g;
		}

		internal static void ActivateTree(GameObject go)
		{
			foreach (GameObject g in Tree(go, true).ToList())
				foreach (Component c in g.components.ToList()) Activate(c);
		}

		internal static void DeactivateTree(GameObject go)
		{
			foreach (GameObject g in Tree(go, true).ToList())
				foreach (Behaviour b in g.components.OfType<Behaviour>().Where(b => b.isEnabledNow).ToList())
				{
					b.isEnabledNow = false;
					Send(b, "OnDisable");
				}
		}

		internal static void Destroy(Object obj, float t)
		{
			if (!ReferenceEquals(obj, null)) destroys.Add(new KeyValuePair<Object, float>(obj, t > 0 ? Time.time + t : float.MinValue));
		}

		/// <summary>
		/// Only OnDisable is sent when an object is destroyed; this stub never sends OnDestroy,
		/// while Unity calls OnDestroy on a behaviour that is destroyed after it has been active.
		/// </summary>
		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is Component c)
			{
				if (c is Behaviour b && b.isEnabledNow && c.gameObject.activeInHierarchy) Send(b, "OnDisable");
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			GameObject go = (GameObject)obj;
			if (go.activeInHierarchy) DeactivateTree(go);
			go.transform.SetParent(null);
			MarkDestroyed(go);
		}

		static void MarkDestroyed(GameObject go)
		{
			foreach (GameObject g in Tree(go, false).ToList())
			{
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
				objects.Remove(g);
			}
		}

		internal static void Frame(float seconds)
		{
			Time.frameCount++;
			Time.unscaledDeltaTime = seconds;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;

			foreach (Behaviour b in ActiveBehaviours().Where(b => !b.started))
			{
				b.started = true;
				Send(b, "Start");
			}

			fixedTime += Time.deltaTime;
			while (fixedTime >= Time.fixedDeltaTime - 1e-5f)
			{
				fixedTime -= Time.fixedDeltaTime;
				foreach (Behaviour b in ActiveBehaviours().Where(b => b.started)) Send(b, "FixedUpdate");
				Physics2D.Step(Time.fixedDeltaTime);
			}

			foreach (Behaviour b in ActiveBehaviours().Where(b => b.started)) Send(b, "Update");

			foreach (Timer timer in invokes.Where(i => i.due <= Time.time).ToList())
			{
				invokes.Remove(timer);
				if (!timer.target.destroyed)
					timer.target.GetType().GetMethod(timer.method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
						.Invoke(timer.target, BindingFlags.DoNotWrapExceptions, null, null, null);
			}

			// Each coroutine steps once a frame, starting the frame after it began, and the value
			// it yields is never read, so a yielded WaitForSeconds resumes on the next frame;
			// Unity holds the coroutine until the wait ends.
			foreach (var routine in coroutines.ToList())
			{
				if (routine.Item3 == Time.frameCount) continue;
				if (routine.Item1.destroyed || !routine.Item1.gameObject.activeInHierarchy || !routine.Item2.MoveNext()) coroutines.Remove(routine);
			}

			DG.Tweening.DOTween.Update(Time.deltaTime, Time.unscaledDeltaTime);
			foreach (GameObject g in Active()) foreach (Component c in g.components.ToList()) c.EngineUpdate();
			foreach (Behaviour b in ActiveBehaviours().Where(b => b.started)) Send(b, "LateUpdate");
			Host.Labels.Clear();
			// OnGUI runs once per frame here, after LateUpdate, while Unity may call it several
			// times a frame, once for each GUI event.
			foreach (Behaviour b in ActiveBehaviours()) Send(b, "OnGUI");

			foreach (var pending in destroys.Where(d => d.Value <= Time.time).ToList())
			{
				destroys.Remove(pending);
				DestroyNow(pending.Key);
			}

			if (pendingScene != null)
			{
				string scene = pendingScene;
				pendingScene = null;
				foreach (GameObject root in objects.Where(g => g.transform.parent == null && !g.keep).ToList()) DestroyNow(root);
				activeScene = scene;
				Host.RaiseSceneLoaded(scene);
			}
		}

		// Instantiate: copies the object with its children and components; references into the original
		// point into the copy. Awake and OnEnable run once the copy is complete.
		internal static GameObject Clone(GameObject original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(original, map);
			copy.name = original.name + "(Clone)";
			foreach (var pair in map.Where(p => p.Key is Component).ToList()) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			foreach (GameObject g in map.Values.OfType<GameObject>())
			{
				g.asset = false;
				objects.Add(g);
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (copy.activeInHierarchy) ActivateTree(copy);
			return copy;
		}

		static GameObject CloneTree(GameObject original, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(original.name, true) { tag = original.tag };
			copy.activeSelf = original.activeSelf;
			map[original] = copy;
			foreach (Component c in original.components)
			{
				if (c is Transform) map[c] = c.GetType() == typeof(Transform) ? copy.transform : copy.AddComponent(c.GetType());
				else map[c] = copy.AddComponent(c.GetType());
			}
			foreach (Transform child in original.transform.children) CloneTree(child.gameObject, map).transform.SetParent(copy.transform);
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			bool engineType = from.GetType().Assembly == typeof(World).Assembly;
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute)) || !(engineType || f.IsPublic || f.IsDefined(typeof(SerializeField)))) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return o != null && map.TryGetValue(o, out Object mapped) ? mapped : value;
			if (value is IEngineCopy copy) return copy.Copy();
			if (value is Array array && array.GetType().GetElementType().IsSubclassOf(typeof(Object)))
			{
				Array result = (Array)array.Clone();
				for (int i = 0; i < result.Length; i++) result.SetValue(Remap(result.GetValue(i), map), i);
				return result;
			}
			if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericArguments()[0].IsSubclassOf(typeof(Object)))
			{
				IList result = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) result.Add(Remap(item, map));
				return result;
			}
			return value;
		}
	}

	internal interface IEngineCopy { object Copy(); }
}

// Stand-in for the Unity engine (UnityEngine.Object, GameObject, Component, Behaviour, MonoBehaviour):
// objects, their components and the lifecycle messages, run by World and driven by Host.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool destroyed;
		public virtual string name { get; set; }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && this == null; }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object obj, float t = 0f) { World.Destroy(obj, t); }
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj is Component c ? c.gameObject : obj as GameObject;
			if (go != null) go.transform.root.gameObject.keep = true;
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return Instantiate(original, ObjectOf(original).transform.position, ObjectOf(original).transform.rotation);
		}
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject clone = World.Clone(ObjectOf(original), position, rotation);
			if (original is Component c) return (T)(Object)clone.GetComponent(c.GetType());
			return (T)(Object)clone;
		}
		static GameObject ObjectOf(Object o) { return o is Component c ? c.gameObject : (GameObject)o; }
	}

	public class GameObject : Object
	{
		[NonSerialized] internal List<Component> components = new List<Component>();
		[NonSerialized] internal bool keep, asset;
		public string tag = "Untagged";
		public bool activeSelf { get; internal set; } = true;
		public Transform transform { get; internal set; }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name = "New Game Object") : this(name, false) { }
		internal GameObject(string name, bool asset)
		{
			this.name = name;
			this.asset = asset;
			transform = new Transform();
			transform.Attach(this);
			if (!asset) World.objects.Add(this);
		}

		public bool activeInHierarchy
		{
			get { return !asset && !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		internal Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			if (c is Transform t)
			{
				t.CopyFrom(transform);
				transform = t;
			}
			c.Attach(this);
			if (activeInHierarchy) World.Activate(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		internal Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c)); }

		public void SetActive(bool value)
		{
			if (value == activeSelf) return;
			bool was = activeInHierarchy;
			activeSelf = value;
			if (!was && activeInHierarchy) World.ActivateTree(this);
			else if (was && !activeInHierarchy) World.DeactivateTree(this);
		}

		public static GameObject Find(string name) { return World.Active().FirstOrDefault(g => g.name == name); }
		public static GameObject FindWithTag(string tag) { return World.Active().FirstOrDefault(g => g.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return World.Active().Where(g => g.tag == tag).ToArray(); }
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject owner;
		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public T GetComponent<T>() { return owner.GetComponent<T>(); }

		internal virtual void Attach(GameObject go)
		{
			owner = go;
			go.components.Add(this);
		}
		internal virtual void EngineUpdate() { }
	}

	public class Behaviour : Component
	{
		[NonSerialized] internal bool awoken, started, isEnabledNow;
		bool isEnabled = true;
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (gameObject != null && gameObject.activeInHierarchy) World.Send(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) { World.invokes.Add(new World.Timer { target = this, method = methodName, due = Time.time + time }); }
	}

	public class UnassignedReferenceException : Exception { }
	public class PropertyAttribute : Attribute { }
	public class ExecuteInEditMode : Attribute { }
	public class SerializeField : Attribute { }
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}

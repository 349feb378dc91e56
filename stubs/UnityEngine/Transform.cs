// Stand-in for Unity's Transform and RectTransform: positions are kept in world space and children move
// with their parent; RectTransform keeps its size and anchored position and reports size changes.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		[System.NonSerialized] internal List<Transform> children = new List<Transform>();
		[System.NonSerialized] Transform parentTransform;
		Vector3 worldPosition;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Vector3 position
		{
			get { return worldPosition; }
			set
			{
				Vector3 delta = value - worldPosition;
				worldPosition = value;
				foreach (Transform child in children) child.position += delta;
			}
		}
		public Quaternion localRotation { get { return rotation; } set { rotation = value; } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
		public Transform parent { get { return parentTransform; } }
		internal Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }

		public void SetParent(Transform newParent)
		{
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add(this);
		}

		public Transform Find(string childName) { return children.Find(c => c.name == childName); }
		public void Rotate(Vector3 eulers) { rotation = rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }

		internal void CopyFrom(Transform other)
		{
			worldPosition = other.worldPosition;
			rotation = other.rotation;
			localScale = other.localScale;
			Transform oldParent = other.parentTransform;
			other.SetParent(null);
			SetParent(oldParent);
			foreach (Transform child in other.children.ToArray()) child.SetParent(this);
			other.owner.components.Remove(other);
		}
	}

	public class RectTransform : Transform
	{
		Vector2 size;
		public Vector2 anchoredPosition;
		public Vector2 sizeDelta
		{
			get { return size; }
			set
			{
				size = value;
				if (gameObject.activeInHierarchy) World.SendAll(gameObject, "OnRectTransformDimensionsChange");
			}
		}
		public Rect rect { get { return new Rect(-size.x / 2, -size.y / 2, size.x, size.y); } }
	}
}

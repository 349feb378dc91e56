// Stand-in for Unity's UI (UnityEngine.UI): texts, images, buttons, sliders and grid layouts keep their
// state; a button's onClick runs its listeners when invoked.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		public RectTransform rectTransform
		{
			get { return GetComponent<RectTransform>() ?? gameObject.AddComponent<RectTransform>(); }
		}
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Button : Behaviour
	{
		public UnityEvent onClick = new UnityEvent();
	}

	public class Slider : Behaviour
	{
		public float value;
	}

	public class GridLayoutGroup : Behaviour
	{
		public Vector2 cellSize;
	}
}

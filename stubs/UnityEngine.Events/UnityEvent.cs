// Stand-in for Unity's UnityEvent: listeners added at run time, called by Invoke.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent : IEngineCopy
	{
		List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
		object IEngineCopy.Copy() { return new UnityEvent(); }
	}
}

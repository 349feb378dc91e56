// Stand-in for Unity's EventSystems types that the scripts name: pointer events carry no data here.
namespace UnityEngine.EventSystems
{
	public class BaseEventData { }
	public class PointerEventData : BaseEventData { }
	public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
}

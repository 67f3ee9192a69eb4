// Stands in for the Unity engine: the UnityEngine.EventSystems drag and drop handlers.
namespace UnityEngine.EventSystems
{
    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    public interface IDropHandler
    {
        void OnDrop(PointerEventData eventData);
    }

    public class PointerEventData
    {
        public Vector2 position { get; set; }

        /// <summary>The object being dragged.</summary>
        public GameObject pointerDrag { get; set; }
    }
}

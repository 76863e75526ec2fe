// Stand-in for UnityEngine.UI (Text, Image, VerticalLayoutGroup), UnityEngine.EventSystems (the
// pointer event and the drag and click handler interfaces) and UnityEngine.Analytics, which
// prints each event it is given.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
        public float fillAmount = 1;
    }

    public class VerticalLayoutGroup : Behaviour { }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position, delta;
    }

    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        /// <summary>
        /// Unity's CustomEvent sends the event to Unity Analytics and returns a result, but this
        /// stub only prints it and returns nothing.
        /// </summary>
        public static void CustomEvent(string eventName) => Console.WriteLine("ANALYTICS: " + eventName);

        public static void CustomEvent(string eventName, IDictionary<string, object> data) =>
            Console.WriteLine("ANALYTICS: " + eventName + " " + string.Join(", ", data.Select(p => p.Key + "=" + p.Value)));

        public static void FlushEvents() => Console.WriteLine("ANALYTICS: flush");
    }
}

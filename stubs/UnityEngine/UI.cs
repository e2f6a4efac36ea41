// A stand-in for the Unity engine's UI: images, texts and sliders on a RectTransform, and the
// pointer-click interface. Nothing is drawn.

namespace UnityEngine
{
    /// <summary>anchoredPosition is the local x and y; sizeDelta the element's size.</summary>
    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
        public Vector2 sizeDelta = new Vector2(100, 100);
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform => (RectTransform)transform;
        internal override void OnAdded() => gameObject.UseRectTransform();
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}

// Stand-in for Unity's UI and event system (UnityEngine.UI, UnityEngine.EventSystems): the widgets'
// values that the game's scripts read and write. Nothing is drawn; a host gives a click by calling
// OnPointerClick.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        string value = "";

        /// <summary>null is kept as an empty text, as the engine does.</summary>
        public string text { get => value; set => this.value = value ?? ""; }
    }

    public class InputField : Behaviour
    {
        string value = "";

        public string text { get => value; set => this.value = value ?? ""; }
    }

    public class Slider : Behaviour
    {
        float v;

        public float maxValue { get; set; } = 1;

        /// <summary>Kept between 0 and maxValue.</summary>
        public float value { get => v; set => v = System.Math.Clamp(value, 0, maxValue); }
    }

    public class ScrollRect : Behaviour
    {
        public float verticalNormalizedPosition { get; set; } = 1;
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

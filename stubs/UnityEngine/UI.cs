// Stand-in for the Unity engine's UI and event system. Nothing is laid out on a screen, so no pointer is
// ever over a UI object and nothing is selected.
using System;

namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        float amount;
        public float value { get { return amount; } set { amount = Math.Clamp(value, 0, 1); } }
    }

    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }

    public class Image : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public Sprite sprite { get; set; }
        public Sprite overrideSprite { get; set; }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; private set; }

        public GameObject currentSelectedGameObject { get { return null; } }

        void Awake() { current = this; }

        public bool IsPointerOverGameObject() { return false; }
    }
}

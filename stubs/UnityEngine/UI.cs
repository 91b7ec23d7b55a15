// Stand-in for the Unity engine's UI: texts, images and buttons, drawn nowhere.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Image : Graphic
    {
        float _fillAmount = 1f;

        public Sprite sprite;

        public float fillAmount { get { return _fillAmount; } set { _fillAmount = value < 0 ? 0 : value > 1 ? 1 : value; } }

        /// <summary>
        /// Does nothing in this stub, while Unity's SetNativeSize resizes the image's RectTransform
        /// to the sprite's own pixel size.
        /// </summary>
        public void SetNativeSize() { }
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent : Events.UnityEvent
        {
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    /// <summary>
    /// This stub can only add listeners and invoke them; Unity's UnityEvent also has RemoveListener
    /// and RemoveAllListeners.
    /// </summary>
    public class UnityEvent
    {
        readonly List<UnityAction> _listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { _listeners.Add(call); }

        public void Invoke()
        {
            foreach (var listener in _listeners.ToArray()) listener();
        }
    }
}

// Stand-in for Unity's UI package (UnityEngine.UI, UnityEngine.Events) and TextMeshPro (TMPro): the controls keep
// their values and raise their events; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal abstract void Clear();
        public void RemoveAllListeners() { Clear(); }
    }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        internal override void Clear() { calls.Clear(); }
        public void Invoke() { foreach (UnityAction call in calls.ToArray()) call(); }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        internal override void Clear() { calls.Clear(); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in calls.ToArray()) call(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    // The namespace the game's scripts bring in; none of its members is used.
    internal static class EventSystem
    {
    }
}

namespace UnityEngine.SocialPlatforms
{
    // The namespace Utils.cs brings in; none of its members is used.
    internal static class Social
    {
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public abstract class Graphic : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text;
    }

    public class Button : Component
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class InputField : Component
    {
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        string value = "";
        public OnChangeEvent onValueChanged = new OnChangeEvent();

        public string text
        {
            get { return value; }
            // Raises onValueChanged on every assignment, even when the text is unchanged, whereas
            // Unity skips the event when the new text equals the old.
            set { this.value = value ?? ""; onValueChanged.Invoke(this.value); }
        }
    }

    public class Scrollbar : Component
    {
        public class ScrollEvent : UnityEvent<float>
        {
        }

        float current;
        public ScrollEvent onValueChanged = new ScrollEvent();

        public float value
        {
            get { return current; }
            // Stores the value without clamping and raises the event on every assignment, whereas
            // Unity clamps to the 0 to 1 range and raises it only when the value changes.
            set { current = value; onValueChanged.Invoke(value); }
        }

        public void SetValueWithoutNotify(float input) { current = input; }
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Component
    {
        public string text;
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}

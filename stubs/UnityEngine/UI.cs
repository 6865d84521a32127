// Stand-in for the Unity engine's UI (UnityEngine.UI, UnityEngine.Events): plain components that hold what
// the screen would show; a button press and a toggle change call their listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<Action> listeners = new List<Action>();
        public void AddListener(Action call) { listeners.Add(call); }
        public void Invoke() { foreach (var call in listeners.ToArray()) call(); }
    }

    public class UnityEvent<T>
    {
        readonly List<Action<T>> listeners = new List<Action<T>>();
        public void AddListener(Action<T> call) { listeners.Add(call); }
        public void Invoke(T value) { foreach (var call in listeners.ToArray()) call(value); }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = new Color(0, 0, 0);
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class InputField : Behaviour
    {
        public Text textComponent;

        public string text
        {
            get { return textComponent.text; }
            set { textComponent.text = value; }
        }

        /// <summary>
        /// Select and ActivateInputField do nothing in this stub, whereas in Unity they give the
        /// field keyboard focus.
        /// </summary>
        public void Select() { }
        public void ActivateInputField() { }
    }

    public class Toggle : Behaviour
    {
        public readonly Events.UnityEvent<bool> onValueChanged = new Events.UnityEvent<bool>();
        bool value;

        public bool isOn
        {
            get { return value; }
            set
            {
                if (this.value == value) return;
                this.value = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Button : Behaviour
    {
        public readonly Events.UnityEvent onClick = new Events.UnityEvent();
    }
}

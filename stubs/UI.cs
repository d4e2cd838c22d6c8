// Stand-in for Unity's UI and event system: plain fields, and listeners that the scene adds and the host invokes.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        List<Action> listeners = new List<Action>();

        public void AddListener(Action call) { listeners.Add(call); }
        public void Invoke() { foreach (Action call in listeners.ToArray()) call(); }
    }

    public class UnityEvent<T>
    {
        List<Action<T>> listeners = new List<Action<T>>();

        public void AddListener(Action<T> call) { listeners.Add(call); }
        public void Invoke(T value) { foreach (Action<T> call in listeners.ToArray()) call(value); }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    public class Slider : Behaviour
    {
        /// <summary>
        /// A plain field here, so setting it neither clamps it nor fires onValueChanged, as Unity's
        /// Slider does.
        /// </summary>
        public float value;
        public Events.UnityEvent<float> onValueChanged = new Events.UnityEvent<float>();
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        public int pixelDragThreshold = 10;
    }

    public class StandaloneInputModule : Behaviour
    {
        public bool forceModuleActive;
    }
}

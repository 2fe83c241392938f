// Stand-in for Unity's UI package (UnityEngine.UI), not Unity's code: buttons, texts and the slider
// hold the state that the game's scripts set and read; the host clicks the buttons. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
    public struct ColorBlock
    {
        public Color normalColor;
    }

    public class Button : Component
    {
        public bool interactable = true;
        public ColorBlock colors;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();
            public void AddListener(Action call) => listeners.Add(call);
            /// <summary>Calls the listeners in the order they were added.</summary>
            public void Invoke() => listeners.ToList().ForEach(call => call());
        }
    }

    public class Text : Component
    {
        public string text = "";
    }

    /// <summary>The value is kept within minValue..maxValue, also when either bound moves.</summary>
    public class Slider : Component
    {
        float min, max = 1, current;

        public float minValue { get => min; set { min = value; this.value = current; } }
        public float maxValue { get => max; set { max = value; this.value = current; } }
        public float value { get => current; set => current = value < min ? min : value > max ? max : value; }
    }
}

// Stand-in for Unity's UI package (UnityEngine.UI) and its events (UnityEngine.Events), which are not rebuilt
// here: only the members that the project's scripts and the example host call.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Button : Behaviour
    {
        /// <summary>
        /// Cannot remove listeners, unlike Unity's UnityEvent.
        /// </summary>
        public class ButtonClickedEvent
        {
            private List<UnityAction> calls = new List<UnityAction>();

            public void AddListener(UnityAction call)
            {
                calls.Add(call);
            }

            public void Invoke()
            {
                foreach (UnityAction call in calls.ToArray()) { call(); }
            }
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}

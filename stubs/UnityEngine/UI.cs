// Stand-in for the engine's UI module: the members that src/ calls.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class RawImage : MonoBehaviour
    {
        /// <summary>
        /// In Unity this is a Texture, not a Texture2D.
        /// </summary>
        public Texture2D texture;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public readonly ClickEvent onClick = new ClickEvent();

        public class ClickEvent
        {
            private readonly List<Action> listeners = new List<Action>();
            public void AddListener(Action listener) => listeners.Add(listener);
            public void Invoke() => listeners.ForEach(l => l());
        }
    }
}

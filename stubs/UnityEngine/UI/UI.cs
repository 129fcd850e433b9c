// Stand-in for Unity's UI package (not available here): the controls the game's scripts use.
using System;

namespace UnityEngine.UI
{
    public enum FontStyle
    {
        Normal,
        Bold,
        Italic,
        BoldAndItalic
    }

    public class Text : Behaviour
    {
        public string text = "";
        public FontStyle fontStyle;
        public int resizeTextMaxSize;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Slider : Behaviour
    {
        float current;
        public float maxValue = 1f;
        // Fires when the value changes, as a drag does.
        public Action<float> onValueChanged;

        public float value
        {
            get => current;
            set
            {
                bool changed = value != current;
                current = value;
                if (changed)
                {
                    onValueChanged?.Invoke(value);
                }
            }
        }
    }

    public class Button : Behaviour
    {
        public bool interactable = true;

        public Image image => GetComponent<Image>();
    }
}

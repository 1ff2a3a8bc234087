// Stand-in for Unity's UI components: they keep what the scripts set; nothing is drawn.
using System;

namespace UnityEngine.UI
{
    public class Graphic : Component
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public Sprite overrideSprite;
        public float fillAmount = 1;

        /// <summary>
        /// Does nothing in this stub, unlike Unity, which sizes the RectTransform to the sprite's
        /// pixel size.
        /// </summary>
        public void SetNativeSize()
        {
        }
    }

    public class InputField : Component
    {
        public string text = "";
    }

    public class ToggleGroup : Component
    {
    }

    /// <summary>
    /// A change fires onValueChanged; turning one on turns the others of its group off.
    /// </summary>
    public class Toggle : Component
    {
        public ToggleGroup group;
        public Action<bool> onValueChanged;
        bool on;

        public bool isOn
        {
            get { return on; }
            set
            {
                if (on == value)
                {
                    return;
                }
                on = value;
                if (value && group != null)
                {
                    foreach (Toggle t in Object.FindObjectsOfType<Toggle>(true))
                    {
                        if (t != this && t.group == group)
                        {
                            t.isOn = false;
                        }
                    }
                }
                if (onValueChanged != null)
                {
                    onValueChanged(value);
                }
            }
        }
    }

    public class ScrollRect : Component
    {
        public RectTransform content;
        public Vector2 velocity;
    }

    public class HorizontalLayoutGroup : Component
    {
        public float spacing;
    }
}

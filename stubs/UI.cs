// Stands in for the Unity engine: the UnityEngine.UI components the scripts use (nothing is drawn).
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;

        public bool raycastTarget { get; set; } = true;
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public class Text : Graphic
    {
        public string text { get; set; }
    }

    public class ScrollRect : MonoBehaviour
    {
        public float verticalNormalizedPosition { get; set; }
    }

    public class VerticalLayoutGroup : MonoBehaviour
    {
        /// <summary>Nothing to lay out.</summary>
        public void SetLayoutHorizontal()
        {
        }

        /// <summary>Nothing to lay out.</summary>
        public void SetLayoutVertical()
        {
        }
    }

    public class ContentSizeFitter : MonoBehaviour
    {
    }

    public class Dropdown : MonoBehaviour
    {
        public class OptionData
        {
            public OptionData(string text)
            {
                this.text = text;
            }

            public string text { get; set; }
        }

        int selected;

        public List<OptionData> options { get; set; } = new List<OptionData>();

        /// <summary>
        /// Kept within the options, as Unity does. A dropdown whose options only a scene file would
        /// hold (none here) keeps the value as set.
        /// </summary>
        public int value
        {
            get => selected;
            set => selected = options.Count > 0 ? Mathf.Clamp(value, 0, options.Count - 1) : value;
        }

        public void AddOptions(List<string> texts)
        {
            foreach (string text in texts)
            {
                options.Add(new OptionData(text));
            }
        }

        public void ClearOptions()
        {
            options.Clear();
            selected = 0;
        }
    }
}

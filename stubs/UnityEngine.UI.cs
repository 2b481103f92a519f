// Stand-in for the Unity engine's UI module: a plain replacement, not the engine. The widgets only
// keep their text for the host to show.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour { }

    public class Dropdown : Behaviour
    {
        public class OptionData
        {
            public string text;

            public OptionData(string text) { this.text = text; }
        }

        public List<OptionData> options = new List<OptionData>();
        public int value;
        public Text captionText;

        // Shows the selected option's text in the caption.
        public void RefreshShownValue()
        {
            if (captionText != null && value < options.Count)
                captionText.text = options[value].text;
        }
    }
}

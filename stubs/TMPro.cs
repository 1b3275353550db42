// Stand-in for TextMesh Pro (TMPro): a text component that keeps its text, font, direction and
// alignment, and draws nothing.
using UnityEngine;

namespace TMPro
{
    public class TMP_FontAsset : Object { }

    public enum TextAlignmentOptions { Center, Baseline }

    public class TextMeshProUGUI : Component
    {
        public string text;
        public TMP_FontAsset font;
        public bool isRightToLeftText;
        public TextAlignmentOptions alignment;
    }
}

// Stand-in for the Unity engine's TextMesh Pro package (TMPro): text components holding their properties. Not Unity's code.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public enum TextAlignmentOptions
    {
        TopLeft = 257, Top = 258, TopRight = 260, Left = 513, Center = 514, Right = 516,
        BottomLeft = 1025, Bottom = 1026, BottomRight = 1028, Midline = 4610, Justified = 520
    }
    public enum FontStyles { Normal = 0, Bold = 1, Italic = 2, Underline = 4, LowerCase = 8, UpperCase = 16 }

    public abstract class TMP_Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
        public float fontSize { get; set; } = 36f;
        public bool enableAutoSizing { get; set; }
        public TextAlignmentOptions alignment { get; set; } = TextAlignmentOptions.TopLeft;
        public FontStyles fontStyle { get; set; }
        public bool richText { get; set; } = true;
        public bool enableWordWrapping { get; set; } = true;
        public int maxVisibleCharacters { get; set; } = 99999;
        public int sortingLayerID { get; set; }
        public int sortingOrder { get; set; }
        public float alpha { get => color.a; set { var c = color; c.a = value; color = c; } }
        public void SetText(string sourceText) => text = sourceText;
    }

    public class TextMeshProUGUI : TMP_Text { }
    public class TextMeshPro : TMP_Text { }
}

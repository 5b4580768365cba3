// Stand-in for TextMesh Pro (TMPro): text components that hold what the code writes.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    /// <summary>
    /// Only Left and Right exist here, unlike TMPro, which defines many more alignments.
    /// </summary>
    public enum TextAlignmentOptions { Left = 513, Right = 516 }

    public abstract class TMP_Text : Graphic
    {
        string content = "";
        public virtual string text { get => content; set => content = value ?? ""; }
        public float fontSize = 36;
        public TextAlignmentOptions alignment = TextAlignmentOptions.Left;
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_InputField : Selectable
    {
        string content = "";
        public string text { get => content; set => content = value ?? ""; }
        public void SetTextWithoutNotify(string input) => content = input ?? "";
    }
}

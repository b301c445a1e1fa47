// Stand-in for TextMesh Pro (TMPro): TMP_Text with its text (color comes from Graphic), TextMeshProUGUI for
// canvas text and TextMeshPro for text in the world. Nothing is drawn: they hold their values.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField] string m_text = "";
        public string text { get => m_text; set => m_text = value ?? ""; }
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TextMeshPro : TMP_Text { }
}

// Stand-in for TextMesh Pro's UI text: it keeps its text, font size, margins and font material and draws nothing.
// Its preferred height is measured without a font (see preferredHeight).
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : Graphic
    {
        [SerializeField] string m_text = string.Empty;
        [SerializeField] float m_fontSize = 36f;
        [SerializeField] Vector4 m_margin;
        Material _fontMaterial;

        public virtual string text { get { return m_text; } set { m_text = value; } }
        public float fontSize { get { return m_fontSize; } set { m_fontSize = value; } }

        /// <summary>The space kept free inside the rect: x left, y top, z right, w bottom.</summary>
        public virtual Vector4 margin { get { return m_margin; } set { m_margin = value; } }

        /// <summary>This text's own font material, made on first use; setting it shares another.</summary>
        public virtual Material fontMaterial
        {
            get
            {
                if (_fontMaterial == null) _fontMaterial = new Material("Font Material (Instance)");
                return _fontMaterial;
            }
            set { _fontMaterial = value; }
        }

        /// <summary>
        /// The height that the text needs, without a font: each character (rich-text tags left out) is taken as half the
        /// font size wide, lines wrap at the rect's width less the margins, each line is 1.2 × the font size high, and
        /// the top and bottom margins are added.
        /// </summary>
        public float preferredHeight
        {
            get
            {
                string plain = Regex.Replace(m_text ?? string.Empty, "<[^>]*>", string.Empty);
                if (plain.Length == 0) return m_margin.y + m_margin.w;
                float width = rectTransform.rect.width - m_margin.x - m_margin.z;
                int perLine = Math.Max(1, (int)(width / (0.5f * m_fontSize)));
                int lines = plain.Split('\n').Sum(line => width <= 0f ? 1 : Math.Max(1, (line.Length + perLine - 1) / perLine));
                return lines * 1.2f * m_fontSize + m_margin.y + m_margin.w;
            }
        }
    }

    public class TextMeshProUGUI : TMP_Text { }
}

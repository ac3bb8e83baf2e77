// Stand-in for Unity's UnityEngine.UI graphics (Graphic, Text, Image, RawImage) (see README).
// Nothing is drawn: each keeps its state; Text measures itself roughly (an ASCII character is half fontSize wide,
// any other fontSize, as TextGenerator) so that ContentSizeFitter and the code reading sizes get plausible numbers.
using System.Text.RegularExpressions;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public struct TextGenerationSettings
    {
        public int fontSize;
        public float lineSpacing;
        public bool richText;
        public TextAnchor textAnchor;
        public Vector2 generationExtents;
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        public RectTransform rectTransform => transform as RectTransform;
        protected virtual Vector2? nativeSize => null;
        public virtual void SetNativeSize() { if (nativeSize is Vector2 s) rectTransform.sizeDelta = s; }
    }

    public class Text : Graphic
    {
        string m_Text = "";
        int m_FontSize = 14;
        public TextAnchor alignment = TextAnchor.UpperLeft;
        public float lineSpacing = 1;
        public bool supportRichText = true;
        /// <summary>
        /// Resizes at once through ContentSizeFitter.Fit; Unity only marks the layout dirty and
        /// fits the size in the next layout rebuild.
        /// </summary>
        public string text { get => m_Text; set { m_Text = value ?? ""; ContentSizeFitter.Fit(gameObject); } }
        public int fontSize { get => m_FontSize; set { m_FontSize = value; ContentSizeFitter.Fit(gameObject); } }
        string[] lines => (supportRichText ? Regex.Replace(m_Text, "<[^<>]+>", "") : m_Text).Split('\n');
        public float preferredWidth
        {
            get
            {
                float w = 0;
                foreach (var l in lines) { float x = 0; foreach (char c in l) x += c < 128 ? fontSize / 2f : fontSize; w = Mathf.Max(w, x); }
                return w;
            }
        }
        public float preferredHeight => lines.Length * fontSize * lineSpacing;
        public TextGenerationSettings GetGenerationSettings(Vector2 extents) => new TextGenerationSettings
        { fontSize = fontSize, lineSpacing = lineSpacing, richText = supportRichText, textAnchor = alignment, generationExtents = extents };
    }

    public class Image : Graphic
    {
        float m_FillAmount = 1;
        public Sprite sprite;
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
        protected override Vector2? nativeSize => sprite ? sprite.rect.size : null;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
        public Rect uvRect = new Rect(0, 0, 1, 1);
        protected override Vector2? nativeSize => texture ? new Vector2(texture.width, texture.height) : null;
    }
}

// Stand-in for the Unity engine: Text holds its string and font settings; its preferred size and
// cachedTextGenerator come from TextGenerator's plain estimate (no glyphs are drawn).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [System.Serializable]
    public class FontData
    {
        public Font font;
        public int fontSize = 14;
        public FontStyle fontStyle = FontStyle.Normal;
        public bool bestFit;
        public int minSize = 10;
        public int maxSize = 40;
        public TextAnchor alignment = TextAnchor.UpperLeft;
        public bool alignByGeometry;
        public bool richText = true;
        public HorizontalWrapMode horizontalOverflow = HorizontalWrapMode.Wrap;
        public VerticalWrapMode verticalOverflow = VerticalWrapMode.Truncate;
        public float lineSpacing = 1f;

        public static FontData defaultFontData => new FontData();
        internal FontData Copy() => (FontData)MemberwiseClone();
    }

    public class Text : MaskableGraphic, ILayoutElement
    {
        [SerializeField] private FontData m_FontData = FontData.defaultFontData;
        [TextArea(3, 10)] [SerializeField] protected string m_Text = "";
        private TextGenerator m_TextCache;
        private TextGenerator m_TextCacheForLayout;
        private string cachedFor;
        private Vector2 cachedSize;
        private int cachedSettings;


        public TextGenerator cachedTextGenerator
        {
            get
            {
                m_TextCache ??= new TextGenerator();
                // Unity fills it when the canvas is rebuilt; here it follows the text and the rect at once.
                Vector2 size = rectTransform != null ? rectTransform.rect.size : Vector2.zero;
                int settings = SettingsKey();
                if (cachedFor != m_Text || cachedSize != size || cachedSettings != settings)
                {
                    m_TextCache.Populate(m_Text, GetGenerationSettings(size));
                    cachedFor = m_Text; cachedSize = size; cachedSettings = settings;
                }
                return m_TextCache;
            }
        }
        public TextGenerator cachedTextGeneratorForLayout => m_TextCacheForLayout ??= new TextGenerator();

        private int SettingsKey() => System.HashCode.Combine(m_FontData.fontSize, m_FontData.lineSpacing, m_FontData.richText,
            m_FontData.horizontalOverflow, m_FontData.verticalOverflow, m_FontData.bestFit, m_FontData.maxSize);

        public override Texture mainTexture => font != null && font.material != null && font.material.mainTexture != null ? font.material.mainTexture : base.mainTexture;

        // Scene texts always carry a font; a Text made in code starts with the built-in Arial.
        public Font font
        {
            get => m_FontData.font != null ? m_FontData.font : (m_FontData.font = Font.Builtin);
            set
            {
                if (m_FontData.font == value) return;
                m_FontData.font = value;
                SetAllDirty();
            }
        }

        public virtual string text
        {
            get => m_Text;
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    if (string.IsNullOrEmpty(m_Text)) return;
                    m_Text = "";
                    SetVerticesDirty();
                    SetLayoutDirty();
                }
                else if (m_Text != value)
                {
                    m_Text = value;
                    SetVerticesDirty();
                    SetLayoutDirty();
                }
            }
        }

        public bool supportRichText { get => m_FontData.richText; set { if (m_FontData.richText != value) { m_FontData.richText = value; SetAllDirty(); } } }
        public bool resizeTextForBestFit { get => m_FontData.bestFit; set { if (m_FontData.bestFit != value) { m_FontData.bestFit = value; SetAllDirty(); } } }
        public int resizeTextMinSize { get => m_FontData.minSize; set { if (m_FontData.minSize != value) { m_FontData.minSize = value; SetAllDirty(); } } }
        public int resizeTextMaxSize { get => m_FontData.maxSize; set { if (m_FontData.maxSize != value) { m_FontData.maxSize = value; SetAllDirty(); } } }
        public TextAnchor alignment { get => m_FontData.alignment; set { if (m_FontData.alignment != value) { m_FontData.alignment = value; SetVerticesDirty(); } } }
        public bool alignByGeometry { get => m_FontData.alignByGeometry; set { if (m_FontData.alignByGeometry != value) { m_FontData.alignByGeometry = value; SetVerticesDirty(); } } }
        public int fontSize { get => m_FontData.fontSize; set { if (m_FontData.fontSize != value) { m_FontData.fontSize = value; SetAllDirty(); } } }
        public HorizontalWrapMode horizontalOverflow { get => m_FontData.horizontalOverflow; set { if (m_FontData.horizontalOverflow != value) { m_FontData.horizontalOverflow = value; SetAllDirty(); } } }
        public VerticalWrapMode verticalOverflow { get => m_FontData.verticalOverflow; set { if (m_FontData.verticalOverflow != value) { m_FontData.verticalOverflow = value; SetAllDirty(); } } }
        public float lineSpacing { get => m_FontData.lineSpacing; set { if (m_FontData.lineSpacing != value) { m_FontData.lineSpacing = value; SetAllDirty(); } } }
        public FontStyle fontStyle { get => m_FontData.fontStyle; set { if (m_FontData.fontStyle != value) { m_FontData.fontStyle = value; SetAllDirty(); } } }

        public float pixelsPerUnit
        {
            get
            {
                Canvas c = canvas;
                // Unity returns the canvas scale factor only for dynamic fonts and, for a
                // non-dynamic font, the font's own size divided by fontSize; this stub always uses
                // the canvas scale factor.
                return c == null ? 1f : c.scaleFactor;
            }
        }

        public TextGenerationSettings GetGenerationSettings(Vector2 extents)
        {
            return new TextGenerationSettings
            {
                generationExtents = extents,
                font = font,
                fontSize = m_FontData.fontSize,
                fontStyle = m_FontData.fontStyle,
                textAnchor = m_FontData.alignment,
                alignByGeometry = m_FontData.alignByGeometry,
                scaleFactor = pixelsPerUnit,
                color = color,
                pivot = rectTransform != null ? rectTransform.pivot : new Vector2(0.5f, 0.5f),
                richText = m_FontData.richText,
                lineSpacing = m_FontData.lineSpacing,
                resizeTextForBestFit = m_FontData.bestFit,
                resizeTextMinSize = m_FontData.minSize,
                resizeTextMaxSize = m_FontData.maxSize,
                updateBounds = false,
                verticalOverflow = m_FontData.verticalOverflow,
                horizontalOverflow = m_FontData.horizontalOverflow,
                generateOutOfBounds = true,
            };
        }

        public static Vector2 GetTextAnchorPivot(TextAnchor anchor) =>
            new Vector2((int)anchor % 3 * 0.5f, 1f - (int)anchor / 3 * 0.5f);

        public void FontTextureChanged() => SetAllDirty();

        public virtual void CalculateLayoutInputHorizontal() { }
        public virtual void CalculateLayoutInputVertical() { }
        public virtual float minWidth => 0f;
        /// <summary>
        /// Unity divides the generator's preferred width by pixelsPerUnit; this stub returns it
        /// undivided, so the two differ whenever a canvas with a scale factor other than 1 is
        /// present.
        /// </summary>
        public virtual float preferredWidth => cachedTextGeneratorForLayout.GetPreferredWidth(m_Text, GetGenerationSettings(Vector2.zero));
        public virtual float flexibleWidth => -1f;
        public virtual float minHeight => 0f;
        public virtual float preferredHeight
        {
            get
            {
                // Unity measures with the pixel-adjusted rect width and divides the result by
                // pixelsPerUnit; here the plain rect width is used and the height is returned
                // undivided.
                float width = rectTransform != null ? rectTransform.rect.size.x : 0f;
                return cachedTextGeneratorForLayout.GetPreferredHeight(m_Text, GetGenerationSettings(new Vector2(width, 0f)));
            }
        }
        public virtual float flexibleHeight => -1f;
        public virtual int layoutPriority => 0;

        internal override Component CloneComponent()
        {
            var t = (Text)base.CloneComponent();
            t.m_FontData = m_FontData.Copy();
            t.m_TextCache = null;
            t.m_TextCacheForLayout = null;
            t.cachedFor = null;
            return t;
        }
    }
}

// Stand-in for the Unity engine: Font, CharacterInfo, TextGenerator and the text enums. There are no
// glyphs: a character's advance is a plain estimate (a wide CJK character is fontSize, others half of it),
// and TextGenerator lays text out into lines with that estimate.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum FontStyle { Normal = 0, Bold = 1, Italic = 2, BoldAndItalic = 3 }
    public enum TextAnchor { UpperLeft = 0, UpperCenter = 1, UpperRight = 2, MiddleLeft = 3, MiddleCenter = 4, MiddleRight = 5, LowerLeft = 6, LowerCenter = 7, LowerRight = 8 }
    public enum HorizontalWrapMode { Wrap = 0, Overflow = 1 }
    public enum VerticalWrapMode { Truncate = 0, Overflow = 1 }

    public struct CharacterInfo
    {
        public int index;
        public int size;
        public FontStyle style;
        [Obsolete("CharacterInfo.width is deprecated. Use advance instead.")] public float width;
        public int advance { get; set; }
        public int glyphWidth { get; set; }
        public int glyphHeight { get; set; }
        public int bearing { get; set; }
        public int minX { get; set; }
        public int maxX { get; set; }
        public int minY { get; set; }
        public int maxY { get; set; }
    }

    internal static class TextMetrics
    {
        internal const int DefaultFontSize = 14;

        internal static bool IsWide(char c) =>
            (c >= 0x1100 && c <= 0x115F) || (c >= 0x2E80 && c <= 0xA4CF) || (c >= 0xAC00 && c <= 0xD7A3) ||
            (c >= 0xF900 && c <= 0xFAFF) || (c >= 0xFE30 && c <= 0xFE4F) || (c >= 0xFF00 && c <= 0xFF60) ||
            (c >= 0xFFE0 && c <= 0xFFE6) || char.IsSurrogate(c);

        internal static float Advance(char c, int size)
        {
            if (size <= 0) size = DefaultFontSize;
            if (c < ' ') return 0f;
            return IsWide(c) ? size : size * 0.5f;
        }

        // Lengths of rich text tags at each position ("<b>", "</color>", "<size=20>" ...), which take no width.
        internal static int TagLength(string s, int i)
        {
            if (s[i] != '<') return 0;
            int end = s.IndexOf('>', i + 1);
            if (end < 0) return 0;
            string tag = s.Substring(i + 1, end - i - 1).TrimStart('/');
            int eq = tag.IndexOf('=');
            string name = (eq >= 0 ? tag.Substring(0, eq) : tag).Trim().ToLowerInvariant();
            return name == "b" || name == "i" || name == "size" || name == "color" || name == "material" || name == "quad" ? end - i + 1 : 0;
        }
    }

    public class Font : Object
    {
        private static Font builtin;
        public static event Action<Font> textureRebuilt;

        public Font() { }
        public Font(string name) { this.name = name; }

        public Material material { get; set; }
        public string[] fontNames { get; set; } = new string[0];
        public bool dynamic => true;
        public int ascent => fontSize;
        public int fontSize { get; internal set; } = 16;
        public int lineHeight => Mathf.CeilToInt(fontSize * 1.15f);
        public CharacterInfo[] characterInfo { get; set; } = new CharacterInfo[0];

        internal static Font Builtin => builtin ??= new Font("Arial") { fontNames = new[] { "Arial" } };

        public static Font CreateDynamicFontFromOSFont(string fontname, int size) =>
            new Font(fontname) { fontNames = new[] { fontname }, fontSize = size };
        public static Font CreateDynamicFontFromOSFont(string[] fontnames, int size) =>
            new Font(fontnames.Length > 0 ? fontnames[0] : "Arial") { fontNames = fontnames, fontSize = size };
        /// <summary>
        /// Only Arial is listed here, and GetPathsToOSFonts gives no paths. Unity returns the names
        /// and paths of the fonts installed on the machine.
        /// </summary>
        public static string[] GetOSInstalledFontNames() => new[] { "Arial" };
        public static string[] GetPathsToOSFonts() => new string[0];
        public static int GetMaxVertsForString(string str) => str.Length * 4 + 4;

        /// <summary>
        /// Any character from space upward counts as present in this stub, whatever the font. Unity
        /// checks the font's own character set.
        /// </summary>
        public bool HasCharacter(char c) => c >= ' ';
        public void RequestCharactersInTexture(string characters) => RequestCharactersInTexture(characters, 0, FontStyle.Normal);
        public void RequestCharactersInTexture(string characters, int size) => RequestCharactersInTexture(characters, size, FontStyle.Normal);
        /// <summary>
        /// Requests do nothing here: no glyphs are rendered and textureRebuilt is never raised.
        /// Unity adds the characters to the font texture and raises textureRebuilt when that
        /// texture is rebuilt.
        /// </summary>
        public void RequestCharactersInTexture(string characters, int size, FontStyle style) { }

        public bool GetCharacterInfo(char ch, out CharacterInfo info) => GetCharacterInfo(ch, out info, 0, FontStyle.Normal);
        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size) => GetCharacterInfo(ch, out info, size, FontStyle.Normal);
        /// <summary>
        /// The info is built from the advance estimate, and true is returned for every character
        /// from space upward without any prior request. Unity returns false for a character that
        /// has not yet been requested into the font texture.
        /// </summary>
        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size, FontStyle style)
        {
            int s = size > 0 ? size : fontSize;
            int advance = Mathf.RoundToInt(TextMetrics.Advance(ch, s));
            info = new CharacterInfo
            {
                index = ch, size = size, style = style, advance = advance,
                glyphWidth = advance, glyphHeight = s, minX = 0, maxX = advance, minY = 0, maxY = s,
            };
            return HasCharacter(ch);
        }
    }

    public struct TextGenerationSettings
    {
        public Font font;
        public Color color;
        public int fontSize;
        public float lineSpacing;
        public bool richText;
        public float scaleFactor;
        public FontStyle fontStyle;
        public TextAnchor textAnchor;
        public bool alignByGeometry;
        public bool resizeTextForBestFit;
        public int resizeTextMinSize;
        public int resizeTextMaxSize;
        public bool updateBounds;
        public VerticalWrapMode verticalOverflow;
        public HorizontalWrapMode horizontalOverflow;
        public Vector2 generationExtents;
        public Vector2 pivot;
        public bool generateOutOfBounds;
    }

    public struct UILineInfo
    {
        public int startCharIdx;
        public int height;
        public float topY;
        public float leading;
    }

    public sealed class TextGenerator : IDisposable
    {
        private readonly List<UILineInfo> lineList = new List<UILineInfo>();
        private bool populated;

        public TextGenerator() { }
        public TextGenerator(int initialCapacity) { }

        // Counts include the end of the string, as Unity's do: -1 visible characters before Populate.
        public int characterCount { get; private set; }
        public int characterCountVisible => populated ? visibleCount : -1;
        private int visibleCount;
        public int lineCount => lineList.Count;
        public IList<UILineInfo> lines => lineList.AsReadOnly();
        public Rect rectExtents { get; private set; }
        public int fontSizeUsedForBestFit { get; private set; }
        public int vertexCount => Math.Max(0, visibleCount) * 4;

        public void Invalidate() { populated = false; lineList.Clear(); characterCount = 0; visibleCount = 0; }
        public void Dispose() { }

        public bool PopulateWithErrors(string str, TextGenerationSettings settings, GameObject context) => Populate(str, settings);

        // Lays the string out into lines (wrapping at the width when horizontalOverflow is Wrap) and
        // counts the characters on the lines that fit the height (all of them when verticalOverflow is Overflow).
        public bool Populate(string str, TextGenerationSettings settings)
        {
            str ??= "";
            Layout(str, settings, out List<(int start, float width)> lineStarts, out float lineHeight, out int size);
            lineList.Clear();
            float maxWidth = 0f;
            for (int i = 0; i < lineStarts.Count; i++)
            {
                lineList.Add(new UILineInfo { startCharIdx = lineStarts[i].start, height = Mathf.CeilToInt(lineHeight), topY = -i * lineHeight, leading = 0f });
                maxWidth = Math.Max(maxWidth, lineStarts[i].width);
            }
            int fitting = lineStarts.Count;
            float height = settings.generationExtents.y;
            if (settings.verticalOverflow == VerticalWrapMode.Truncate && height > 0f)
                fitting = Math.Min(fitting, (int)Math.Floor(height / lineHeight + 1e-3f));
            visibleCount = fitting >= lineStarts.Count ? str.Length : fitting <= 0 ? 0 : lineStarts[fitting].start;
            characterCount = str.Length + 1;
            fontSizeUsedForBestFit = size;
            rectExtents = new Rect(0f, 0f, maxWidth, lineStarts.Count * lineHeight);
            populated = true;
            return true;
        }

        public float GetPreferredWidth(string str, TextGenerationSettings settings)
        {
            settings.horizontalOverflow = HorizontalWrapMode.Overflow;
            Layout(str ?? "", settings, out List<(int start, float width)> lineStarts, out _, out _);
            float w = 0f;
            foreach (var l in lineStarts) w = Math.Max(w, l.width);
            return w;
        }

        public float GetPreferredHeight(string str, TextGenerationSettings settings)
        {
            Layout(str ?? "", settings, out List<(int start, float width)> lineStarts, out float lineHeight, out _);
            return lineStarts.Count * lineHeight;
        }

        private static void Layout(string str, TextGenerationSettings s, out List<(int start, float width)> lines, out float lineHeight, out int size)
        {
            size = s.fontSize > 0 ? s.fontSize : TextMetrics.DefaultFontSize;
            // Best fit only caps the size at resizeTextMaxSize, so a fontSize of 30 with a maximum
            // of 20 gives 20, and nothing shrinks toward resizeTextMinSize. Unity searches that
            // range for the largest size that fits the extents.
            if (s.resizeTextForBestFit && s.resizeTextMaxSize > 0) size = Math.Min(size, s.resizeTextMaxSize);
            float spacing = s.lineSpacing > 0f ? s.lineSpacing : 1f;
            lineHeight = size * 1.15f * spacing;
            float maxWidth = s.generationExtents.x;
            bool wrap = s.horizontalOverflow == HorizontalWrapMode.Wrap && maxWidth > 0f;
            lines = new List<(int, float)>();
            int start = 0;
            float width = 0f;
            for (int i = 0; i < str.Length; i++)
            {
                char c = str[i];
                if (c == '\n')
                {
                    lines.Add((start, width));
                    start = i + 1;
                    width = 0f;
                    continue;
                }
                int tag = s.richText ? TextMetrics.TagLength(str, i) : 0;
                if (tag > 0) { i += tag - 1; continue; }
                float advance = TextMetrics.Advance(c, size);
                if (wrap && width > 0f && width + advance > maxWidth + 1e-3f)
                {
                    lines.Add((start, width));
                    start = i;
                    width = 0f;
                }
                width += advance;
            }
            lines.Add((start, width));
        }
    }
}

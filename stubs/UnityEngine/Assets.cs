// Stand-in for the Unity engine: textures, sprites, audio clips and other assets are blank placeholders (no image codec).
using System;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, ETC2_RGBA8 = 47 }
    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
    public enum TextureWrapMode { Repeat = 0, Clamp = 1, Mirror = 2 }
    public enum AudioType { UNKNOWN = 0, ACC = 1, AIFF = 2, MPEG = 13, OGGVORBIS = 14, WAV = 20 }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode { get; set; }
        public TextureWrapMode wrapMode { get; set; }
        public int anisoLevel { get; set; }
        public Vector2 texelSize => new Vector2(width == 0 ? 0f : 1f / width, height == 0 ? 0f : 1f / height);
        public bool isReadable => true;
        public IntPtr GetNativeTexturePtr() => IntPtr.Zero;
    }

    public class Texture2D : Texture
    {
        internal byte[] encoded;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { this.format = format; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain, bool linear) : this(width, height, format, mipChain) { }
        public TextureFormat format { get; private set; } = TextureFormat.RGBA32;
        public static Texture2D whiteTexture => new Texture2D(4, 4);
        public static Texture2D blackTexture => new Texture2D(4, 4);

        // Keeps the bytes; with no image codec the size stays as it was.
        public bool LoadImage(byte[] data) => LoadImage(data, false);
        public bool LoadImage(byte[] data, bool markNonReadable)
        {
            if (data == null || data.Length == 0) return false;
            encoded = data;
            return true;
        }
        /// <summary>
        /// EncodeToPNG and both EncodeToJPG calls give back the bytes last passed to LoadImage or
        /// LoadRawTextureData, unchanged, or an empty array; Unity encodes the pixels.
        /// </summary>
        public byte[] EncodeToPNG() => encoded ?? Array.Empty<byte>();
        public byte[] EncodeToJPG() => EncodeToPNG();
        public byte[] EncodeToJPG(int quality) => EncodeToPNG();
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
        public void LoadRawTextureData(byte[] data) { encoded = data; }
        public void LoadRawTextureData(IntPtr data, int size) { }
        public byte[] GetRawTextureData() => encoded ?? Array.Empty<byte>();
        public bool Resize(int w, int h) { width = w; height = h; return true; }
        /// <summary>
        /// No pixels are kept: GetPixel gives clear and GetPixels an array of clear colors, where
        /// Unity reads the texture.
        /// </summary>
        public Color GetPixel(int x, int y) => Color.clear;
        public void SetPixel(int x, int y, Color color) { }
        public Color[] GetPixels() => new Color[width * height];
        public void SetPixels(Color[] colors) { }
        public void ReadPixels(Rect source, int destX, int destY) { }
    }

    public class AudioClip : Object
    {
        public float length { get; set; }
        public int samples { get; set; }
        public int channels { get; set; } = 1;
        public int frequency { get; set; } = 44100;
        internal byte[] data;
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, length = (float)lengthSamples / frequency };
        public bool SetData(float[] data, int offsetSamples) => true;
        /// <summary>
        /// Neither call touches the array, so GetData leaves it as it was; Unity copies the
        /// samples.
        /// </summary>
        public bool GetData(float[] data, int offsetSamples) => true;
    }
}

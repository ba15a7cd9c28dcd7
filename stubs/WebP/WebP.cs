// Stand-in for the unity.webp decoder (libwebp bindings): with no image codec, a WebP image becomes
// a blank placeholder texture of the size its header gives.
using System;
using UnityEngine;

namespace WebP
{
    public enum Error { Success = 0, InvalidHeader = 1, DecodingError = 2 }

    public enum Status { Success = 0, InvalidHeader = 1, DecodingError = 2 }

    public delegate void ScalingFunction(ref int width, ref int height);

    public static class Texture2DExt
    {
        public static ScalingFunction ScaleBy(float scale) =>
            (ref int width, ref int height) => { width = (int)(width * scale); height = (int)(height * scale); };

        public static Texture2D CreateTexture2DFromWebP(this byte[] data, bool mipmaps, bool linear, ref Error error, ScalingFunction scaling)
        {
            Texture2D t = Create(data, scaling, out Status status);
            error = (Error)status;
            return t;
        }

        /// <summary>
        /// mipmaps and linear are ignored here, while the library uses them for the mip chain and
        /// colour space.
        /// </summary>
        public static Texture2D CreateTexture2DFromWebP(this byte[] data, bool mipmaps, bool linear, out Status status, ScalingFunction scaling = null) =>
            Create(data, scaling, out status);

        // Reads the canvas size from a RIFF/WEBP header (VP8, VP8L or VP8X chunk).
        private static Texture2D Create(byte[] d, ScalingFunction scaling, out Status status)
        {
            status = Status.InvalidHeader;
            if (d == null || d.Length < 30 || d[0] != 'R' || d[1] != 'I' || d[8] != 'W' || d[9] != 'E') return null;
            string chunk = System.Text.Encoding.ASCII.GetString(d, 12, 4);
            int w, h;
            if (chunk == "VP8X") { w = 1 + (d[24] | d[25] << 8 | d[26] << 16); h = 1 + (d[27] | d[28] << 8 | d[29] << 16); }
            else if (chunk == "VP8L") { int b = BitConverter.ToInt32(d, 21); w = 1 + (b & 0x3FFF); h = 1 + ((b >> 14) & 0x3FFF); }
            else if (chunk == "VP8 ") { w = BitConverter.ToUInt16(d, 26) & 0x3FFF; h = BitConverter.ToUInt16(d, 28) & 0x3FFF; }
            else return null;
            scaling?.Invoke(ref w, ref h);
            status = Status.Success;
            return new Texture2D(w, h);
        }
    }
}

namespace WebP.Extern
{
    public static class NativeBindings
    {
        /// <summary>
        /// Fixed at 0 here; libwebp returns its packed version number.
        /// </summary>
        public static int WebPGetDecoderVersion() => 0;
        public static int WebPGetEncoderVersion() => 0;
    }
}

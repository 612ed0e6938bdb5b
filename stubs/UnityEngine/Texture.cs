// Stand-in for the Unity engine (Texture, Texture2D, RenderTexture): the engine can't be had here; pixels kept in memory, nothing drawn.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class Texture : Object
    {
        internal int m_width;
        internal int m_height;

        public virtual int width { get => m_width; set => m_width = value; }
        public virtual int height { get => m_height; set => m_height = value; }
        public TextureWrapMode wrapMode { get; set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public int anisoLevel { get; set; } = 1;
        public float mipMapBias { get; set; }
        public Vector2 texelSize => new Vector2(m_width > 0 ? 1f / m_width : 0f, m_height > 0 ? 1f / m_height : 0f);
        /// <summary>
        /// The native pointer is always IntPtr.Zero here, while Unity returns the graphics API's
        /// handle for the texture.
        /// </summary>
        public IntPtr GetNativeTexturePtr() => IntPtr.Zero;
    }

    public class Texture2D : Texture
    {
        Color[] m_pixels;
        byte[] m_encoded;
        int m_pixelsOwner; // instance id the pixel array belongs to: an Instantiate copy takes its own on first change

        void Own()
        {
            if (m_pixelsOwner == GetInstanceID()) return;
            m_pixels = (Color[])m_pixels.Clone();
            m_pixelsOwner = GetInstanceID();
        }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height, format, mipmap, false) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear)
        {
            m_pixelsOwner = GetInstanceID();
            m_width = Math.Max(0, width);
            m_height = Math.Max(0, height);
            this.format = format;
            mipmapCount = mipmap ? 1 + (int)Math.Floor(Math.Log(Math.Max(1, Math.Max(m_width, m_height)), 2)) : 1;
            m_pixels = new Color[m_width * m_height];
            for (int i = 0; i < m_pixels.Length; i++) m_pixels[i] = new Color(1f, 1f, 1f, 1f);
        }

        public TextureFormat format { get; private set; }
        public int mipmapCount { get; private set; }
        public bool alphaIsTransparency { get; set; }

        public static Texture2D whiteTexture => new Texture2D(4, 4, TextureFormat.RGBA32, false);
        public static Texture2D blackTexture
        {
            get
            {
                var t = new Texture2D(4, 4, TextureFormat.RGBA32, false);
                for (int i = 0; i < t.m_pixels.Length; i++) t.m_pixels[i] = new Color(0f, 0f, 0f, 0f);
                return t;
            }
        }

        int Index(int x, int y)
        {
            if (m_width == 0 || m_height == 0) return -1;
            if (wrapMode == TextureWrapMode.Repeat)
            {
                x = ((x % m_width) + m_width) % m_width;
                y = ((y % m_height) + m_height) % m_height;
            }
            else
            {
                x = Mathf.Clamp(x, 0, m_width - 1);
                y = Mathf.Clamp(y, 0, m_height - 1);
            }
            return y * m_width + x;
        }

        public Color GetPixel(int x, int y) { int i = Index(x, y); return i < 0 ? Color.clear : m_pixels[i]; }
        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= m_width || y >= m_height) return;
            Own();
            m_pixels[y * m_width + x] = color;
        }
        public Color GetPixelBilinear(float u, float v)
        {
            float x = u * m_width - 0.5f, y = v * m_height - 0.5f;
            int x0 = (int)Math.Floor(x), y0 = (int)Math.Floor(y);
            float fx = x - x0, fy = y - y0;
            Color a = Color.Lerp(GetPixel(x0, y0), GetPixel(x0 + 1, y0), fx);
            Color b = Color.Lerp(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), fx);
            return Color.Lerp(a, b, fy);
        }

        public Color[] GetPixels() => (Color[])m_pixels.Clone();
        /// <summary>
        /// The mip level is ignored, so this gives the full-size pixels, while Unity returns the
        /// pixels of the requested mip level.
        /// </summary>
        public Color[] GetPixels(int miplevel) => GetPixels();
        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            var r = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++)
                    r[j * blockWidth + i] = GetPixel(x + i, y + j);
            return r;
        }
        public void SetPixels(Color[] colors) { SetPixels(0, 0, m_width, m_height, colors); }
        /// <summary>
        /// The mip level is ignored and the full-size pixels are written, while Unity writes only
        /// into the given mip level.
        /// </summary>
        public void SetPixels(Color[] colors, int miplevel) { SetPixels(colors); }
        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            if (colors == null) throw new ArgumentNullException(nameof(colors));
            if (colors.Length < blockWidth * blockHeight) throw new ArgumentException("Array size must be at least width*height");
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++)
                    SetPixel(x + i, y + j, colors[j * blockWidth + i]);
        }
        public Color32[] GetPixels32()
        {
            var r = new Color32[m_pixels.Length];
            for (int i = 0; i < r.Length; i++) r[i] = m_pixels[i];
            return r;
        }
        public void SetPixels32(Color32[] colors)
        {
            if (colors == null) throw new ArgumentNullException(nameof(colors));
            Own();
            for (int i = 0; i < Math.Min(colors.Length, m_pixels.Length); i++) m_pixels[i] = colors[i];
        }

        /// <summary>
        /// Nothing is uploaded, while Unity copies the pixels to the GPU. Apply only drops the kept
        /// encoded bytes, so a later EncodeToPNG encodes the current pixels.
        /// </summary>
        public void Apply() { m_encoded = null; }
        public void Apply(bool updateMipmaps) { Apply(); }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { Apply(); }

        public bool Resize(int width, int height)
        {
            m_width = width; m_height = height;
            m_pixels = new Color[width * height];
            m_pixelsOwner = GetInstanceID();
            m_encoded = null;
            return true;
        }
        public bool Resize(int width, int height, TextureFormat format, bool hasMipMap)
        {
            this.format = format;
            return Resize(width, height);
        }

        // Nothing is ever rendered, so the active render target holds no picture: the read block comes back as clear pixels.
        public void ReadPixels(Rect source, int destX, int destY) { ReadPixels(source, destX, destY, true); }
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
            int w = (int)source.width, h = (int)source.height;
            for (int j = 0; j < h; j++)
                for (int i = 0; i < w; i++)
                    SetPixel(destX + i, destY + j, Color.clear);
        }

        // Keeps the encoded bytes; the size comes from a PNG or JPEG header, the picture is not decoded.
        public bool LoadImage(byte[] data) => LoadImage(data, false);
        public bool LoadImage(byte[] data, bool markNonReadable)
        {
            if (data == null || data.Length == 0) return false;
            int w, h;
            // Data that is neither PNG nor JPEG still returns true with an 8x8 texture of zeroed
            // pixels, while Unity returns false for data it cannot read.
            if (!ReadImageSize(data, out w, out h)) { w = 8; h = 8; }
            m_width = w; m_height = h;
            m_pixels = new Color[w * h];
            m_pixelsOwner = GetInstanceID();
            m_encoded = (byte[])data.Clone();
            format = TextureFormat.RGBA32;
            return true;
        }
        public void LoadRawTextureData(byte[] data)
        {
            if (data == null) return;
            Own();
            int n = Math.Min(m_pixels.Length, data.Length / 4);
            for (int i = 0; i < n; i++)
                m_pixels[i] = new Color32(data[i * 4], data[i * 4 + 1], data[i * 4 + 2], data[i * 4 + 3]);
        }

        static bool ReadImageSize(byte[] d, out int w, out int h)
        {
            w = h = 0;
            if (d.Length >= 24 && d[0] == 0x89 && d[1] == (byte)'P' && d[2] == (byte)'N' && d[3] == (byte)'G')
            {
                w = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
                h = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
                return w > 0 && h > 0;
            }
            if (d.Length > 4 && d[0] == 0xFF && d[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < d.Length)
                {
                    if (d[i] != 0xFF) { i++; continue; }
                    byte marker = d[i + 1];
                    int len = (d[i + 2] << 8) | d[i + 3];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        h = (d[i + 5] << 8) | d[i + 6];
                        w = (d[i + 7] << 8) | d[i + 8];
                        return w > 0 && h > 0;
                    }
                    i += 2 + len;
                }
            }
            return false;
        }

        public byte[] EncodeToPNG()
        {
            // A PNG loaded by LoadImage, with no Apply since, comes back byte for byte, while
            // Unity always re-encodes from the texture.
            if (m_encoded != null && m_encoded.Length > 8 && m_encoded[0] == 0x89) return (byte[])m_encoded.Clone();
            using (var ms = new MemoryStream())
            {
                ms.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
                var ihdr = new byte[13];
                WriteBE(ihdr, 0, m_width); WriteBE(ihdr, 4, m_height);
                ihdr[8] = 8; ihdr[9] = 6; // 8-bit RGBA
                WriteChunk(ms, "IHDR", ihdr);
                byte[] raw = new byte[(m_width * 4 + 1) * m_height];
                int p = 0;
                for (int y = m_height - 1; y >= 0; y--) // PNG rows run top to bottom, texture rows bottom to top
                {
                    raw[p++] = 0;
                    for (int x = 0; x < m_width; x++)
                    {
                        Color32 c = m_pixels[y * m_width + x];
                        raw[p++] = c.r; raw[p++] = c.g; raw[p++] = c.b; raw[p++] = c.a;
                    }
                }
                using (var z = new MemoryStream())
                {
                    using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) zs.Write(raw, 0, raw.Length);
                    WriteChunk(ms, "IDAT", z.ToArray());
                }
                WriteChunk(ms, "IEND", new byte[0]);
                return ms.ToArray();
            }
        }

        static void WriteBE(byte[] b, int o, int v) { b[o] = (byte)(v >> 24); b[o + 1] = (byte)(v >> 16); b[o + 2] = (byte)(v >> 8); b[o + 3] = (byte)v; }

        static uint[] s_crcTable;
        static uint Crc(byte[] type, byte[] data)
        {
            if (s_crcTable == null)
            {
                var t = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    t[n] = c;
                }
                s_crcTable = t;
            }
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in type) crc = s_crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            foreach (byte b in data) crc = s_crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            return crc ^ 0xFFFFFFFFu;
        }

        static void WriteChunk(Stream s, string type, byte[] data)
        {
            var len = new byte[4]; WriteBE(len, 0, data.Length);
            byte[] t = System.Text.Encoding.ASCII.GetBytes(type);
            s.Write(len, 0, 4); s.Write(t, 0, 4); s.Write(data, 0, data.Length);
            var crc = new byte[4]; WriteBE(crc, 0, (int)Crc(t, data));
            s.Write(crc, 0, 4);
        }
    }

    public class RenderTexture : Texture
    {
        static RenderTexture s_active;
        bool m_created;

        public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default) { }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            m_width = width; m_height = height; this.depth = depth; this.format = format;
        }

        public static RenderTexture active { get => s_active; set => s_active = value; }
        public int depth { get; set; }
        public RenderTextureFormat format { get; set; }
        public int antiAliasing { get; set; } = 1;
        public bool useMipMap { get; set; }
        public bool isPowerOfTwo { get; set; }

        public bool Create() { m_created = true; return true; }
        public void Release() { m_created = false; }
        public bool IsCreated() => m_created;
        public void DiscardContents() { }

        public static RenderTexture GetTemporary(int width, int height) => GetTemporary(width, height, 0);
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer) => GetTemporary(width, height, depthBuffer, RenderTextureFormat.Default);
        /// <summary>
        /// A new texture on each call, while Unity reuses pooled temporaries.
        /// </summary>
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format) => new RenderTexture(width, height, depthBuffer, format);
        public static void ReleaseTemporary(RenderTexture temp) { if (temp != null) temp.Release(); }
    }
}

// Stand-in for Unity's drawing types, as data: the Camera draws nothing (Render only calls the
// OnPostRender of its object's scripts), a RenderTexture holds blank pixels, Texture2D keeps its pixels
// and encodes a real PNG, Terrain and TerrainData keep plain detail arrays.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    public enum TextureFormat { RGB24, ARGB32 }

    public class Camera : Behaviour
    {
        public RenderTexture targetTexture;
        public bool isOrthoGraphic;
        public float depth, aspect, orthographicSize;
        public int cullingMask;

        public void Render()
        {
            foreach (MonoBehaviour m in gameObject.GetComponents<MonoBehaviour>()) Engine.Message(m, "OnPostRender");
        }
    }

    public class RenderTexture : Object
    {
        public static RenderTexture active;
        public int width, height;
        internal Color[] pixels;
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; pixels = new Color[width * height]; }
    }

    public class Texture2D : Object
    {
        public int width, height;
        Color[] pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, false, false) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear)
        {
            // The format, mipmap and linear arguments are ignored here, and every pixel is kept as
            // a full Color, whereas Unity stores and mipmaps the texture in the format given.
            this.width = width; this.height = height; pixels = new Color[width * height];
        }

        public Color[] GetPixels(int x, int y, int w, int h)
        {
            Color[] r = new Color[w * h];
            // The rectangle is not checked: with width 4, x 2 and w 4, each row copy runs on into
            // the next row instead of giving the error Unity reports for a block out of bounds.
            for (int j = 0; j < h; j++) Array.Copy(pixels, (y + j) * width + x, r, j * w, w);
            return r;
        }

        public void SetPixels(int x, int y, int w, int h, Color[] colors)
        {
            for (int j = 0; j < h; j++) Array.Copy(colors, j * w, pixels, (y + j) * width + x, w);
        }

        /// <summary>Reads from RenderTexture.active, as Unity does (its pixels are blank here).</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            RenderTexture rt = RenderTexture.active;
            for (int j = 0; j < (int)source.height; j++)
                for (int i = 0; i < (int)source.width; i++)
                    pixels[(destY + j) * width + destX + i] = rt.pixels[((int)source.y + j) * rt.width + (int)source.x + i];
        }

        public void Apply() { }

        /// <summary>A real PNG (8-bit RGBA) of the pixels, bottom row last, as Unity writes it.</summary>
        public byte[] EncodeToPNG()
        {
            MemoryStream raw = new MemoryStream();
            using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true))
                for (int j = height - 1; j >= 0; j--)
                {
                    z.WriteByte(0);
                    for (int i = 0; i < width; i++)
                    {
                        Color c = pixels[j * width + i];
                        foreach (float f in new[] { c.r, c.g, c.b, c.a }) z.WriteByte((byte)Mathf.RoundToInt(Mathf.Clamp(f, 0f, 1f) * 255f));
                    }
                }
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            Chunk(png, "IHDR", BigEndian(width).Concat(BigEndian(height)).Concat(new byte[] { 8, 6, 0, 0, 0 }).ToArray());
            Chunk(png, "IDAT", raw.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static byte[] BigEndian(int v) { return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] body = type.Select(ch => (byte)ch).Concat(data).ToArray();
            uint crc = 0xFFFFFFFF;
            foreach (byte b in body)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            s.Write(BigEndian(data.Length), 0, 4);
            s.Write(body, 0, body.Length);
            s.Write(BigEndian((int)~crc), 0, 4);
        }
    }

    public class Sprite : Object { }

    public class Terrain : Behaviour
    {
        public TerrainData terrainData;
    }

    public class TerrainData : Object
    {
        public Vector3 size;
        public int detailWidth, detailHeight;
        readonly Dictionary<int, int[,]> layers = new Dictionary<int, int[,]>();

        /// <summary>
        /// resolutionPerPatch is ignored here, whereas Unity uses it as the patch size of the
        /// detail grid.
        /// </summary>
        public void SetDetailResolution(int detailResolution, int resolutionPerPatch) { detailWidth = detailHeight = detailResolution; layers.Clear(); }

        int[,] Layer(int layer)
        {
            if (!layers.ContainsKey(layer)) layers[layer] = new int[detailHeight, detailWidth];
            return layers[layer];
        }

        /// <summary>The layer's cells as [y, x], as Unity returns them.</summary>
        public int[,] GetDetailLayer(int xBase, int yBase, int width, int height, int layer)
        {
            int[,] r = new int[height, width];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++) r[y, x] = Layer(layer)[yBase + y, xBase + x];
            return r;
        }

        public void SetDetailLayer(int xBase, int yBase, int layer, int[,] details)
        {
            for (int y = 0; y < details.GetLength(0); y++)
                for (int x = 0; x < details.GetLength(1); x++) Layer(layer)[yBase + y, xBase + x] = details[y, x];
        }
    }
}

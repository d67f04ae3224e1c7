// Stand-in for the Unity engine: Texture, the base of textures, with the mip-chain helpers they share.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Base of the textures: it holds width, height and filter mode, and gives subclasses such as
    /// Texture2D static helpers that allocate, read, write and box-filter a chain of per-level
    /// colour arrays.
    /// </summary>
    public class Texture : Object
    {
        protected int m_width;
        protected int m_height;

        protected Texture()
        {
        }

        public virtual int width { get { return m_width; } }
        public virtual int height { get { return m_height; } }
        FilterMode m_filterMode = FilterMode.Bilinear;

        public FilterMode filterMode { get { return m_filterMode; } set { m_filterMode = value; } }

        // Level i is max(1, w >> i) by max(1, h >> i); a full chain ends at 1x1.
        internal static Color[][] MakeChain(int w, int h, bool mipmap)
        {
            if (w <= 0 || h <= 0)
                throw new ArgumentException("Texture size must be positive: " + w + "x" + h);
            int levels = 1;
            if (mipmap)
            {
                int m = Math.Max(w, h);
                while (m > 1) { m >>= 1; levels++; }
            }
            Color[][] chain = new Color[levels][];
            for (int i = 0; i < levels; i++)
                chain[i] = new Color[MipSize(w, i) * MipSize(h, i)];
            return chain;
        }

        internal static int MipSize(int size, int level)
        {
            return Math.Max(1, size >> level);
        }

        internal static Color[] GetLevel(Color[][] chain, int level)
        {
            CheckLevel(chain, level);
            return (Color[])chain[level].Clone();
        }

        internal static void SetLevel(Color[][] chain, Color[] colors, int level)
        {
            CheckLevel(chain, level);
            if (colors == null || colors.Length != chain[level].Length)
                throw new ArgumentException("SetPixels: mip " + level + " needs " + chain[level].Length + " colours, got " + (colors == null ? 0 : colors.Length));
            Array.Copy(colors, chain[level], colors.Length);
        }

        // Each lower level becomes the 2x2 box average of the level above.
        internal static void RebuildMips(Color[][] chain, int w, int h)
        {
            for (int i = 1; i < chain.Length; i++)
            {
                int pw = MipSize(w, i - 1), ph = MipSize(h, i - 1);
                int cw = MipSize(w, i), ch = MipSize(h, i);
                Color[] src = chain[i - 1], dst = chain[i];
                for (int y = 0; y < ch; y++)
                {
                    for (int x = 0; x < cw; x++)
                    {
                        float r = 0f, g = 0f, b = 0f, a = 0f;
                        int n = 0;
                        for (int dy = 0; dy < 2; dy++)
                        {
                            for (int dx = 0; dx < 2; dx++)
                            {
                                int sx = Math.Min(x * 2 + dx, pw - 1), sy = Math.Min(y * 2 + dy, ph - 1);
                                Color c = src[sy * pw + sx];
                                r += c.r; g += c.g; b += c.b; a += c.a;
                                n++;
                            }
                        }
                        dst[y * cw + x] = new Color(r / n, g / n, b / n, a / n);
                    }
                }
            }
        }

        static void CheckLevel(Color[][] chain, int level)
        {
            if (level < 0 || level >= chain.Length)
                throw new ArgumentException("Mip level " + level + " does not exist; the texture has " + chain.Length);
        }
    }
}

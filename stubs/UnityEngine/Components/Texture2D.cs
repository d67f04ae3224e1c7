// Stand-in for the Unity engine: Texture2D, with real pixel storage per mip level.
namespace UnityEngine
{
    public class Texture2D : Texture
    {
        Color[][] m_mips;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        // Colours are stored as given whatever the format.
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            m_width = width;
            m_height = height;
            m_mips = MakeChain(width, height, mipmap);
        }

        public int mipmapCount { get { return m_mips.Length; } }

        public Color[] GetPixels(int miplevel) { return GetLevel(m_mips, miplevel); }
        public void SetPixels(Color[] colors, int miplevel) { SetLevel(m_mips, colors, miplevel); }

        // With true the lower mips are rebuilt from level 0; with false they are left as set.
        public void Apply(bool updateMipmaps)
        {
            if (updateMipmaps)
                RebuildMips(m_mips, m_width, m_height);
        }
    }
}

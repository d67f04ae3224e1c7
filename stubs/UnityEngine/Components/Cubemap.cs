// Stand-in for the Unity engine: Cubemap, six square faces each with its own mip chain.
namespace UnityEngine
{
    public class Cubemap : Texture
    {
        readonly Color[][][] m_faces = new Color[6][][];

        /// <summary>
        /// The format argument is ignored here, unlike Unity, which keeps it as the cubemap's
        /// format.
        /// </summary>
        public Cubemap(int size, TextureFormat format, bool mipmap)
        {
            m_width = size;
            m_height = size;
            for (int f = 0; f < 6; f++)
                m_faces[f] = MakeChain(size, size, mipmap);
        }

        public Color[] GetPixels(CubemapFace face, int miplevel) { return GetLevel(Face(face), miplevel); }
        public void SetPixels(Color[] colors, CubemapFace face, int miplevel) { SetLevel(Face(face), colors, miplevel); }

        public void Apply(bool updateMipmaps)
        {
            if (updateMipmaps)
                for (int f = 0; f < 6; f++)
                    RebuildMips(m_faces[f], m_width, m_height);
        }

        Color[][] Face(CubemapFace face)
        {
            int f = (int)face;
            if (f < 0 || f > 5)
                throw new System.ArgumentException("No cubemap face " + face);
            return m_faces[f];
        }
    }
}

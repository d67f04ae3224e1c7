// Stand-in for the Unity engine: Material, which keeps its shader and named properties.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps a material's shader, render queue and named float, vector, texture and texture offset
    /// values in dictionaries; a property that was never set reads back as zero, a zero vector,
    /// null or a zero offset.
    /// </summary>
    public class Material : Object
    {
        Shader m_shader;
        /// <summary>
        /// The queue stays 2000 until set and does not follow the shader, unlike Unity, whose
        /// renderQueue reports the shader's own queue by default.
        /// </summary>
        int m_renderQueue = 2000;
        readonly Dictionary<string, float> m_floats = new Dictionary<string, float>();
        // Colours and vectors share one store, as in the engine.
        readonly Dictionary<string, Vector4> m_vectors = new Dictionary<string, Vector4>();
        readonly Dictionary<string, Texture> m_textures = new Dictionary<string, Texture>();
        readonly Dictionary<string, Vector2> m_offsets = new Dictionary<string, Vector2>();

        public Material(Shader shader)
        {
            if (shader == null)
                throw new System.ArgumentNullException("shader", "Material needs a shader");
            m_shader = shader;
            name = shader.name;
        }

        public Material(Material source)
        {
            if (source == null)
                throw new System.ArgumentNullException("source", "Material needs a material to copy");
            name = source.name;
            m_shader = source.m_shader;
            m_renderQueue = source.m_renderQueue;
            foreach (var kv in source.m_floats) m_floats[kv.Key] = kv.Value;
            foreach (var kv in source.m_vectors) m_vectors[kv.Key] = kv.Value;
            foreach (var kv in source.m_textures) m_textures[kv.Key] = kv.Value;
            foreach (var kv in source.m_offsets) m_offsets[kv.Key] = kv.Value;
        }

        public Shader shader { get { return m_shader; } set { m_shader = value; } }
        public int renderQueue { get { return m_renderQueue; } set { m_renderQueue = value; } }

        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        public void SetFloat(string propertyName, float value) { m_floats[propertyName] = value; }
        public float GetFloat(string propertyName)
        {
            float f;
            return m_floats.TryGetValue(propertyName, out f) ? f : 0f;
        }

        public void SetVector(string propertyName, Vector4 vector) { m_vectors[propertyName] = vector; }
        public Vector4 GetVector(string propertyName)
        {
            Vector4 v;
            return m_vectors.TryGetValue(propertyName, out v) ? v : new Vector4(0f, 0f, 0f, 0f);
        }

        public void SetColor(string propertyName, Color color) { m_vectors[propertyName] = new Vector4(color.r, color.g, color.b, color.a); }
        public Color GetColor(string propertyName)
        {
            Vector4 v = GetVector(propertyName);
            return new Color(v.x, v.y, v.z, v.w);
        }

        public void SetTexture(string propertyName, Texture texture) { m_textures[propertyName] = texture; }
        public Texture GetTexture(string propertyName)
        {
            Texture t;
            return m_textures.TryGetValue(propertyName, out t) ? t : null;
        }

        public void SetTextureOffset(string propertyName, Vector2 offset) { m_offsets[propertyName] = offset; }
        public Vector2 GetTextureOffset(string propertyName)
        {
            Vector2 o;
            return m_offsets.TryGetValue(propertyName, out o) ? o : Vector2.zero;
        }
    }
}

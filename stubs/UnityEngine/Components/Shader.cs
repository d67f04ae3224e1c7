// Stand-in for the Unity engine: Shader, found by name, plus the global shader values.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> s_byName = new Dictionary<string, Shader>();
        internal static readonly Dictionary<string, Texture> globalTextures = new Dictionary<string, Texture>();

        Shader(string shaderName)
        {
            name = shaderName;
        }

        // Every name is found; the same name gives the same Shader.
        public static Shader Find(string name)
        {
            Shader s;
            if (!s_byName.TryGetValue(name, out s) || s == null)
            {
                s = new Shader(name);
                s_byName[name] = s;
            }
            return s;
        }

        public static void SetGlobalTexture(string propertyName, Texture tex)
        {
            globalTextures[propertyName] = tex;
        }
    }
}

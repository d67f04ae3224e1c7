// Stand-in for the Unity engine: LayerMask, a bit mask of layers, and the project's layer-name table.
namespace UnityEngine
{
    public struct LayerMask
    {
        // Engine built-ins, then the game's own layers from 8 on (alphabetical).
        static readonly string[] names = BuildNames();

        static string[] BuildNames()
        {
            string[] n = new string[32];
            n[0] = "Default";
            n[1] = "TransparentFX";
            n[2] = "Ignore Raycast";
            n[4] = "Water";
            n[5] = "UI";
            string[] game = { "ArtMesh", "Collectible", "Debris", "LockedCollectible", "PGMesh",
                "PlayerTrigger", "Respawn", "UGConstruct", "WorkBench", "WorldConstructs" };
            for (int i = 0; i < game.Length; i++)
                n[8 + i] = game[i];
            return n;
        }

        int m_Mask;

        public int value { get { return m_Mask; } set { m_Mask = value; } }

        public static implicit operator int(LayerMask mask)
        {
            return mask.m_Mask;
        }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask m;
            m.m_Mask = intVal;
            return m;
        }

        // -1 for an unknown name.
        public static int NameToLayer(string layerName)
        {
            for (int i = 0; i < names.Length; i++)
                if (names[i] != null && names[i] == layerName)
                    return i;
            return -1;
        }

        // "" for an unnamed or out-of-range layer.
        public static string LayerToName(int layer)
        {
            if (layer < 0 || layer >= names.Length || names[layer] == null)
                return "";
            return names[layer];
        }
    }
}

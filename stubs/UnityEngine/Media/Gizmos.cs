// Stand-in for the Unity engine: Gizmos, editor drawing helpers that do nothing.
namespace UnityEngine
{
    public static class Gizmos
    {
        public static void DrawIcon(Vector3 center, string name)
        {
        }
    }
}

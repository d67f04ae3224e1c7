// Stand-in for the Unity engine: AsyncOperation; every operation here completes at once.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal AsyncOperation()
        {
        }

        public bool isDone { get { return true; } }

        public float progress { get { return 1f; } }
    }
}

// Stand-in for the Unity engine: ScriptableObject, the base of data objects that live outside GameObjects.
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        // Awake then OnEnable run on creation.
        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            MessageTable.Send(so, "Awake");
            if (Object.IsAlive(so))
                MessageTable.Send(so, "OnEnable");
            return so;
        }

        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }
    }
}

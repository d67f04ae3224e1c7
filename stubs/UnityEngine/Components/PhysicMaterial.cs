// Stand-in for the Unity engine: PhysicMaterial, friction and bounce values that are only kept.
namespace UnityEngine
{
    public class PhysicMaterial : Object
    {
        public PhysicMaterial()
        {
            dynamicFriction = 0.6f;
            staticFriction = 0.6f;
        }

        public float dynamicFriction { get; set; }
        public float staticFriction { get; set; }
        public float bounciness { get; set; }

        internal PhysicMaterial Duplicate()
        {
            PhysicMaterial m = new PhysicMaterial();
            m.name = name;
            m.dynamicFriction = dynamicFriction;
            m.staticFriction = staticFriction;
            m.bounciness = bounciness;
            return m;
        }
    }
}

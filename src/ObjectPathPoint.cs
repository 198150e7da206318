using UnityEngine;

namespace TimeManagerEngine
{
    public static class ObjectPathPoint
    {
        public static Vector3 PointPosition;
    }
}

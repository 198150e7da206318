/*
 * Lazily created plain singleton, not a component, that maps object types to production seconds;
 * only Obj_Farm_Corn is listed, at 10 s, so any other type throws KeyNotFoundException.
 */
using System.Collections.Generic;

namespace TimeManagerEngine
{
    public class ObjectsDataManager
    {
        private static ObjectsDataManager instance;

        // секунды производства
        private Dictionary<ObjectType, float> productionTimes = new Dictionary<ObjectType, float>
        {
            { ObjectType.Obj_Farm_Corn, 10f }
        };

        public static ObjectsDataManager Instance
        {
            get
            {
                if (instance == null)
                    instance = new ObjectsDataManager();
                return instance;
            }
        }

        public float GetProductionTime(ObjectType objType)
        {
            return productionTimes[objType];
        }
    }
}

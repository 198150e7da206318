using UnityEngine;

namespace TimeManagerEngine
{
    /// <summary>
    /// Базовый объект: тип, спрайт, доп. информация
    /// </summary>
    public class BaseObject : MonoBehaviour
    {
        [Header("BaseObject Fields")]
        public UIItem uiItem;
        public tk2dBaseSprite spriteObject;
        public tk2dSpriteCollectionData objectsAtlas;
        public int additionalInfo_1;
        public int additionalInfo_2;
        public ActionType currentAction_passive;

        public ObjectType ObjectType { get; private set; }
        public bool IsHall { get { return ObjectType == ObjectType.Obj_Hall; } }

        /// <summary>
        /// Инициализация по типу объекта
        /// </summary>
        /// <param name="objType"></param>
        public virtual void Init(ObjectType objType)
        {
            ObjectType = objType;
        }

        public virtual WorkPoint GetClosestFreeWorkPoint(Vector3 workerPosition)
        {
            return null;
        }

        /// <summary>
        /// Имя спрайта: тип без "Obj_" в нижнем регистре и, если задан, номер additionalInfo_2
        /// </summary>
        public static string GetSpriteName(ObjectType objType, int additionalInfo_1, int additionalInfo_2)
        {
            string spriteName = objType.ToString().Replace("Obj_", "").ToLower();
            return additionalInfo_2 > 0 ? spriteName + "_" + additionalInfo_2 : spriteName;
        }
    }
}

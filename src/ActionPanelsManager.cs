using UnityEngine;

namespace TimeManagerEngine
{
    public class ActionPanelsManager : wqLocalSingletonBehaviour<ActionPanelsManager>
    {
        public GameObject workPanel;        // префаб панели таймера работы
        public GameObject panelsContainer;
        public Vector3 PanelOffset;

        /// <summary>
        /// Инфо показывается, только если объект принимает клики, т.е. не в работе
        /// </summary>
        public bool IsCanShowInfo(BaseMapObject obj)
        {
            return !wqLocalSingletonBehaviour<ObjectsManager>.I.objectsInWork.Contains(obj);
        }
    }
}

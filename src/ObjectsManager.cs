/*
 * Scene singleton tracking halls and objects in work: starting work adds the object and disables
 * its UIItem, and finishing removes one occurrence but leaves the UIItem disabled. An object
 * started twice needs two finishes before ActionPanelsManager.IsCanShowInfo allows info again.
 */
using System.Collections.Generic;

namespace TimeManagerEngine
{
    public class ObjectsManager : wqLocalSingletonBehaviour<ObjectsManager>
    {
        public List<Hall> hallsList = new List<Hall>();
        public List<BaseMapObject> objectsInWork = new List<BaseMapObject>();

        /// <summary>
        /// Объект взят в работу: до BaseMapObject.WorkFinished он не принимает кликов
        /// </summary>
        public void HandleWorkStarted(BaseMapObject obj, ActionType action)
        {
            objectsInWork.Add(obj);
            obj.uiItem.enabled = false;
        }

        public void HandleWorkFinished(BaseMapObject obj, ActionType action)
        {
            objectsInWork.Remove(obj);
        }
    }
}

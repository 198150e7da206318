/*
 * Hall building: Init registers it in ObjectsManager.hallsList, and the info panel toggles the
 * replace tower, which ShowInfoPanel leaves hidden while buildingsToReplace is empty.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TimeManagerEngine
{
    public class Hall : BaseBuilding
    {
        public GameObject replaceTower;     // башня выбора заменяемых зданий
        public List<ObjectType> buildingsToReplace = new List<ObjectType>();

        #region BaseMapObject

        public override void Init(ObjectType objType)
        {
            base.Init(objType);
            // Each Init call adds the hall again, so Init must run only once per hall.
            wqLocalSingletonBehaviour<ObjectsManager>.I.hallsList.Add(this);
        }

        #endregion

        /// <summary>
        /// Показать башню заменяемых зданий; если зданий нет - окно не выводится
        /// </summary>
        public void ShowInfoPanel()
        {
            if (buildingsToReplace.Count > 0)
                replaceTower.SetActive(true);
        }

        public void HideInfoPanel()
        {
            replaceTower.SetActive(false);
        }
    }
}

/*
 * Shows a fishing net as broken until Restore swaps in the intact sprite and sets isRestore. As in
 * Init, ForceCreateCollider is called again right after the sprite changes.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class FishNet : BaseBuilding
    {

		[HideInInspector]
		public bool isRestore;

        #region BaseMapObject

        /// <summary>
        /// Метод будет переопределен в классах наследниках
        /// </summary>
        /// <param name="objType"></param>
        public override void Init(ObjectType objType)
        {
            base.Init(objType);

            spriteObject.SetSprite(objectsAtlas, "fish_net_broken");
			spriteObject.ForceCreateCollider();
        }

        #endregion

        /// <summary>
        /// Восстановление здания
        /// </summary>
        public void Restore()
        {
            spriteObject.SetSprite(objectsAtlas, "fish_net");
			spriteObject.ForceCreateCollider();
			isRestore = true;
        }
    }
}

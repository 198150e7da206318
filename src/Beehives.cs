/*
 * Shows a beehive in its destroyed form until Restore swaps in the intact sprite and sets
 * isRestore. Both sprite names are built from additionalInfo_2, so a value of 3 gives
 * "beehive_3_destroy" first and "beehive_3" after restoring.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class Beehives : BaseBuilding
    {
		
		[HideInInspector]
		public bool isRestore;
		
		
        #region BaseMapObject

        /// <summary>
        /// Метод будет переопределен в классах наследников
        /// </summary>
        /// <param name="objType"></param>
        public override void Init(ObjectType objType)
        {
            base.Init(objType);

            spriteObject.SetSprite(objectsAtlas, "beehive_" + additionalInfo_2.ToString() + "_destroy");

        }

        #endregion
		
		
		/// <summary>
		/// Восстановление
		/// </summary>
		public void Restore()
		{
			spriteObject.SetSprite(objectsAtlas, "beehive_" + additionalInfo_2.ToString());
			isRestore = true;
		}

    }
}

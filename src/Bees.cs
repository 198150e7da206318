/*
 * Bees picks its sprite variant at Init and can spawn a magic effect on request.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class Bees : BaseMapObject
    {


        #region BaseMapObject

        /// <summary>
        /// Метод будет переопределен в классах наследников
        /// </summary>
        /// <param name="objType"></param>
        public override void Init(ObjectType objType)
        {
            base.Init(objType);

            // The sprite name appends additionalInfo_2, so a value of 3 selects "bees_3".
            spriteObject.SetSprite(objectsAtlas, "bees_" + additionalInfo_2.ToString());
        }
                
        #endregion

        public void HideBees()
        {
            Vector3 effectPos = this.transform.position;
            // Places the effect 60 below and 10 lower in z; this method does not deactivate the
            // object itself.
            effectPos.y -= 60; effectPos.z -= 10;
            wqLocalSingletonBehaviour<EffectManager>.I.CreateEffect(EffectType.kEffect_CommonMagic, effectPos, null, true);
        }
    }

}

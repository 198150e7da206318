/*
 * Keeps a dead tree with its flower overlay hidden until Restore plays the leaf particles, waits
 * 0.6 seconds, then switches to the "garden_tress_" sprite chosen by additionalInfo_2 and shows
 * the flowers. isRestored turns true only after that delay.
 */
using UnityEngine;
using System.Collections;

namespace TimeManagerEngine
{
    [ExecuteInEditMode]
    public class DeadTree : BaseMapObject
    {
        public bool isRestored;
        public tk2dSprite sprite_flowers;
        public ParticleSystem leafParticles;

        #region BaseMapObject

        /// <summary>
        /// Метод будет переопределен в классах наследниках
        /// </summary>
        /// <param name="objType"></param>
        public override void Init(ObjectType objType)
        {
            base.Init(objType);

            isRestored = false;
            sprite_flowers.GetComponent<Renderer>().enabled = false;
        }

        #endregion

        /// <summary>
        /// Восстановление здания
        /// </summary>
        public void Restore()
        {
            StartCoroutine(IE_Restoring());
        }

        protected override void Update()
        {
            base.Update();

            if (sprite_flowers != null)
            {
                // Because of ExecuteInEditMode this also runs in the editor. DontRequireReceiver
                // keeps the message from raising an error when no component handles UpdateColors.
                sprite_flowers.SendMessage("UpdateColors", SendMessageOptions.DontRequireReceiver);
            }
        }

        private IEnumerator IE_Restoring()
        {
            leafParticles.Play();
            yield return new WaitForSeconds(0.6f);

            isRestored = true;
            spriteObject.SetSprite(objectsAtlas, "garden_tress_" + additionalInfo_2.ToString());
            sprite_flowers.GetComponent<Renderer>().enabled = true;
        }

    }
}

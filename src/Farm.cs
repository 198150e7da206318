/*
 * A farm that grows a product over time. Init decides whether it starts destroyed. Update moves a
 * production timer forward, scaled by the work-speed boost, and swaps the sprite when production
 * completes. Restore brings a destroyed farm back to producing from zero.
 */
using UnityEngine;


namespace TimeManagerEngine
{
    public class Farm : BaseBuilding
    {
		
		public FarmType farmType;

        public bool isDestroyed;

        public float timeSinceLastProduct = 0;
        public float timeBetweenProduct = 0;       
        public bool productionCompleted;

        private bool isEffectPlaying;

        private float effTimeOff = 0.5f;


        #region BaseBuilding

        public override void Init(ObjectType objType)
        {
            // farmType is the offset of objType from Obj_Farm_Corn, so the corn type maps to
            // FarmType value 0; it is set before base.Init runs.
            farmType = (FarmType)(objType - ObjectType.Obj_Farm_Corn);
            
            isDestroyed = additionalInfo_1 == 1;
            productionCompleted = false;

            base.Init(objType);

            if (!isDestroyed)
                InitFarm();
            else
                spriteObject.SetSprite(objectsAtlas, "farm_destroyed");
            

        }

        public void InitFarm()
        {
            timeBetweenProduct = ObjectsDataManager.Instance.GetProductionTime(ObjectType);
            timeSinceLastProduct = 0;
            productionCompleted = false;

            spriteObject.SetSprite(objectsAtlas, "farm_norn");
        }
		
        #endregion

        protected override void Update()
        {
            base.Update();

            if (isDestroyed || productionCompleted)
                return;

            // Progress is game delta time times WorkSpeedCoeff; with a coefficient of 2, a
            // 10-second production finishes in 5.
            timeSinceLastProduct += wqGlobalSingletonBehaviour<AppTimer>.I.gameDTime * wqLocalSingletonBehaviour<BoostsManager>.I.WorkSpeedCoeff;

            if (timeSinceLastProduct >= timeBetweenProduct)
            {
                // The completed flag stops all further timing until InitFarm resets it.
                productionCompleted = true;
                spriteObject.SetSprite(objectsAtlas, GetSpriteName(ObjectType, additionalInfo_1, additionalInfo_2));
            }

            // The grow effect starts once progress is within effTimeOff of the end, for example at
            // 9.5 of 10. Completion is checked first, so a frame that jumps past the end skips the
            // effect.
            if (!productionCompleted && !isEffectPlaying && (timeSinceLastProduct >= timeBetweenProduct - effTimeOff))       // если до завершения производства осталось не больше effTimeOff, и эффект еще не запущен
            {
                isEffectPlaying = true;
                effectPos = transform.position;

                effectPos.z -= 20;
                effect = wqLocalSingletonBehaviour<EffectManager>.I.CreateEffect(EffectType.kEffect_FarmGrow, effectPos, null, true);
                effect.OnFinishEffect += HandleOnFinishEffect;
            }
        }

        private void HandleOnFinishEffect()
        {
            // Clearing the flag lets a later cycle start its effect again.
            isEffectPlaying = false;
        }

        /// <summary>
        /// Восстановление
        /// </summary>
        public virtual void Restore()
        {
            // Clears the destroyed state and restarts production from zero.
            isDestroyed = false;
            InitFarm();
        }

    }
}

/*
 * Ends effects in game time: a non-looped effect adds AppTimer's game delta on each Update and
 * stops after lifeTime seconds, while a looped one waits for an outside Stop. Stop disables the
 * component, so Update no longer runs, then fires OnFinishEffect and destroys the object if
 * autoDestroy is set.
 */
using System;
using UnityEngine;

namespace TimeManagerEngine
{
    /// <summary>
    /// Эффект: зацикленный идет до Stop, остальные - lifeTime секунд игрового времени
    /// </summary>
    public class EffectBase : MonoBehaviour
    {
        public bool isLooped;
        public float lifeTime = 1f;
        [HideInInspector]
        public bool autoDestroy;

        private float currTime;

        public event Action OnFinishEffect;

        private void Update()
        {
            if (isLooped)
                return;

            currTime += wqGlobalSingletonBehaviour<AppTimer>.I.gameDTime;
            if (currTime >= lifeTime)
                Stop();
        }

        /// <summary>
        /// Завершение эффекта
        /// </summary>
        public void Stop()
        {
            enabled = false;
            if (OnFinishEffect != null) OnFinishEffect();
            if (autoDestroy)
                Destroy(gameObject);
        }
    }
}

/*
 * Spawns an effect by cloning the prefab at index (int)type, parenting it and setting autoDestroy
 * before it activates the clone, so the flag is in place before the effect runs.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    public class EffectManager : wqLocalSingletonBehaviour<EffectManager>
    {
        public EffectBase[] effects;    // префабы по EffectType

        public EffectBase CreateEffect(EffectType type, Vector3 position, Transform parent, bool autoDestroy)
        {
            EffectBase effect = Instantiate(effects[(int)type], position, Quaternion.identity);
            effect.transform.SetParent(parent);
            effect.autoDestroy = autoDestroy;
            effect.gameObject.SetActive(true);
            return effect;
        }
    }
}

/*
 * Effect kinds; each integer value indexes EffectManager.effects.
 */
namespace TimeManagerEngine
{
    public enum EffectType
    {
        kEffect_BuildingLoop,
        kEffect_BuildingEnd,
        kEffect_BuildingLevelUp,
        kEffect_CommonMagic,
        kEffect_FarmGrow
    }
}

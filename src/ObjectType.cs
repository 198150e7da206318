/*
 * Map object kinds, passed to Init and turned into sprite names by BaseObject.GetSpriteName.
 */
namespace TimeManagerEngine
{
    public enum ObjectType
    {
        Obj_Hall,
        Obj_Castle,
        Obj_Beehives,
        Obj_Bees,
        Obj_BuildingArea,
        Obj_Cableway,
        Obj_DeadTree,
        Obj_FishNet,
        Obj_GardenTree,
        Obj_MagicTree,
        Obj_Troll,
        Obj_Quarry01,
        Obj_Mill01,
        Obj_House01,
        Obj_Mine01,
        Obj_WizardHouse01,
        Obj_FiremanHouse01,
        Obj_Sawmill01,
        Obj_HumoristHouse01,
        /// <summary>
        /// Obj_HumoristHouse01 is 18, so 19 to 35 have no name; Obj_Farm_Corn follows at 56.
        /// </summary>
        Obj_Rock01 = 36,        // скалы и ветки: 36..55
        Obj_Branch01 = 55,
        Obj_Farm_Corn
    }
}

/*
 * Kinds of work actions; GameConsts maps each one to a duration in seconds.
 */
namespace TimeManagerEngine
{
    public enum ActionType
    {
        Act_Obj_Work,
        Act_Obj_Build,
        Act_Obj_Upgrade,
        Act_Obst_Remove
    }
}

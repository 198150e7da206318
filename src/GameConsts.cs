/*
 * Fixed seconds for each ActionType, for example Build 10 and Obst_Remove 3; every enum value is
 * listed, so GetActionTime throws KeyNotFoundException only for an integer cast outside the enum.
 */
using System.Collections.Generic;

namespace TimeManagerEngine
{
    public static class GameConsts
    {
        // секунды на действие
        private static Dictionary<ActionType, float> actionTimes = new Dictionary<ActionType, float>
        {
            { ActionType.Act_Obj_Work, 5f },
            { ActionType.Act_Obj_Build, 10f },
            { ActionType.Act_Obj_Upgrade, 15f },
            { ActionType.Act_Obst_Remove, 3f }
        };

        public static float GetActionTime(ActionType action)
        {
            return actionTimes[action];
        }
    }
}

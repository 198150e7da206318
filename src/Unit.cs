/*
 * A worker on the map: its work point, current action, work panel and stop-work flag.
 */
namespace TimeManagerEngine
{
    public class Unit : BaseMoveableObject
    {
        public WorkPoint workPoint;
        public ActionType currentAction;
        public bool objectToWorkHaveAnimation;
        public WorkPanel currWorkPanel;
        public bool needToStopWork;
    }
}

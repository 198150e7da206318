/*
 * Scene singleton holding two lists of actions, queued and in progress, where each entry names
 * only its target map object.
 */
using System.Collections.Generic;

namespace TimeManagerEngine
{
    public class ActionsQueueManager : wqLocalSingletonBehaviour<ActionsQueueManager>
    {
        public List<QueuedAction> actionsQueue = new List<QueuedAction>();
        public List<QueuedAction> actionsInProgress = new List<QueuedAction>();

        public class QueuedAction
        {
            public BaseMapObject target;
        }
    }
}

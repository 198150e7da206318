/*
 * Lets units work at a map object and lets the player click it. Workers claim a WorkPoint through
 * GetClosestFreeWorkPoint, report in through WorkerArrived and leave through WorkFinished. When
 * the arrival count reaches neededWorkers, the object notifies ObjectsManager, starts a looping
 * effect, may play workAnim and shows a timer panel. The last worker to finish reports the end,
 * swaps the effect and removes the panel. Clicks from uiItem only set request flags, and Update
 * shows the info panel after a delay. All instances share one static list of timer panels, which
 * is used to push nearby panels apart.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

namespace TimeManagerEngine
{
    /// <summary>
    /// На карте, с анимациями, с interact action, со специфичным поведением
    /// </summary>
    public class BaseMapObject : BaseObject
    {
        [Header("BaseMapObject Fields")]
        public List<WorkPoint> workPoints;
        /// <summary>
        /// Seconds of game time, summed from AppTimer.gameDTime in Update, that must pass after a
        /// show request before the panel appears.
        /// </summary>
        protected float showInfoDelay = 0.5f;
        public BuildingAnimation workAnim;

        /// <summary>
        /// isNeedShowInfo is the request set by a click, isInfoShowed tells whether a panel is
        /// currently up, and currShowInfoDelay is the time gathered toward showInfoDelay; Update
        /// compares the first two to decide whether to show or hide.
        /// </summary>
        protected bool isNeedShowInfo;
        protected bool isInfoShowed;
        protected float currShowInfoDelay;

        private WorkPanel currWorkPanel;    // панель таймера работы
        /// <summary>
        /// Flipped on every click, whichever branch HandleOnClick takes.
        /// </summary>
        private bool m_IsInTaskQueue;
        private List<WorkPoint> arrivedPoints = new List<WorkPoint>();
        /// <summary>
        /// Static and so shared by every instance: a panel is added when WorkerArrived first
        /// creates it and removed in WorkFinished, and the Init of any instance empties the list.
        /// </summary>
        private static List<WorkPanel> workPanels = new List<WorkPanel>();  // список панелей, чтобы они не перекрывали друг друга
        private bool highlightIsInProgress;
        protected EffectBase effect;    // для эффекта End работы, чтобы сначала завершить Start, а только потом запустить End
        protected Vector3 effectPos = Vector3.zero;

        public int neededWorkers { get; set; }
        public bool IsInTaskQueue { get { return m_IsInTaskQueue; } }
        /// <summary>
        /// True only when neededWorkers is nonzero and exactly that many points have
        /// isWorkerArrived set; with neededWorkers 2, the first arrival gives false and the second
        /// gives true.
        /// </summary>
        public bool IsAllWorkersArrived { get { return neededWorkers != 0 && workPoints.Count(a => a.isWorkerArrived) == neededWorkers; } }

        /// <summary>
        /// Метод будет переопределен в классах наследниках
        /// </summary>
        /// <param name="objType"></param>
        public override void Init(ObjectType objType)
        {
            base.Init(objType);
            // Clears the list shared by all instances, so panels registered before this call are
            // no longer compared in CheckPanelsIntersection.
            workPanels.Clear();
        }

        public override WorkPoint GetClosestFreeWorkPoint(Vector3 workerPosition)
        {
            // Orders points by squared distance to the worker, which gives the same order as true
            // distance without square roots, then takes the first free point; returns null when
            // every point is occupied.
            return workPoints.SortBy((a, b) => Vector3.SqrMagnitude(a.visualPoint.position - workerPosition).CompareTo(Vector3.SqrMagnitude(b.visualPoint.position - workerPosition)) < 0).FirstOrDefault(a => a.IsFree);
        }

        #region Mono Events

        // Подписка на события от uiItem
        private void OnEnable()
        {
            // These subscriptions mirror the removals in OnDisable, so a disabled object stops
            // reacting and re-enabling does not add a handler twice.
            uiItem.OnClick += HandleOnClick;
            uiItem.OnHoverOver += HandleOnHoverOver;
            uiItem.OnHoverOut += HandleOnHoverOut;
        }

        // Отписка от событий от uiItem
        private void OnDisable()
        {
            uiItem.OnClick -= HandleOnClick;
            uiItem.OnHoverOver -= HandleOnHoverOver;
            uiItem.OnHoverOut -= HandleOnHoverOut;
        }

        #region uiItem Events

        private void HandleOnClick()
        {
            // вместо инфапанели отображать башню по выбору заменяемых зданий
            // если зданий нет - просто не выводить окно
            if (ObjectType == ObjectType.Obj_Hall && isInfoShowed == false)
            {
                // A hall without a visible panel only requests one: the delay restarts at zero and
                // Update shows the panel later.
                currShowInfoDelay = 0f;
                isNeedShowInfo = true;
            }
            else
            {
                // Any other click selects the object and cancels a pending request, which makes
                // Update hide a panel that is already shown.
                wqLocalSingletonBehaviour<GameLogicManager>.I.SelectObject(this);
                isNeedShowInfo = false;

                if (!IsHall)      // всем кроме самих Халлов отменять режим замены зданий
                    foreach (BaseMapObject h in wqLocalSingletonBehaviour<ObjectsManager>.I.hallsList)
                        h.HideInfoPanel();
            }

            m_IsInTaskQueue = !m_IsInTaskQueue;
        }

        private void HandleOnHoverOver() { }

        private void HandleOnHoverOut() { }

        protected virtual void Update()
        {
            // The delay grows only while showing is allowed and no queued or running action
            // targets this object; while blocked it pauses without resetting. With gameDTime 0.25
            // per frame and the default 0.5 delay, the panel appears on the second qualifying
            // frame.
            if (isNeedShowInfo == true && isInfoShowed == false && wqLocalSingletonBehaviour<ActionPanelsManager>.I.IsCanShowInfo(this) &&
                wqLocalSingletonBehaviour<ActionsQueueManager>.I.actionsQueue.Any(x => x.target.Equals(this)) == false &&
                wqLocalSingletonBehaviour<ActionsQueueManager>.I.actionsInProgress.Any(x => x.target.Equals(this)) == false)
            {
                currShowInfoDelay += wqGlobalSingletonBehaviour<AppTimer>.I.gameDTime;
                if (currShowInfoDelay >= showInfoDelay)
                {
                    // Halls draw their own panel; other objects go through the shared
                    // InfoPanelManager.
                    if (ObjectType == ObjectType.Obj_Hall)
                        (this as Hall).ShowInfoPanel();
                    else
                        wqLocalSingletonBehaviour<InfoPanelManager>.I.ShowInfoPanel(this);
                    // Once this is set, the first condition fails, so time stops adding up until
                    // the panel is hidden.
                    isInfoShowed = true;
                }
            }
            else if (isNeedShowInfo == false && isInfoShowed == true)
                HideInfoPanel();
        }

        #endregion uiItem Events
        #endregion Mono Events

        /// <summary>
        /// Clears both flags along with the panel, so a new request is needed before Update shows
        /// it again.
        /// </summary>
        private void HideInfoPanel()
        {
            if (ObjectType == ObjectType.Obj_Hall)
                (this as Hall).HideInfoPanel();
            else
                wqLocalSingletonBehaviour<InfoPanelManager>.I.HideInfoPanel();

            isInfoShowed = false;
            isNeedShowInfo = false;
        }

        /// <summary>
        /// Raised at the end of every WorkFinished call, which means once per departing worker and
        /// not only when the work ends.
        /// </summary>
        public event Action workFinished_event;

        public void WorkerArrived(Unit worker)
        {
            worker.workPoint.isWorkerArrived = true;

            // The worker's flag is true only for Act_Obj_Work on an object whose workAnim exists
            // and has a repeatCount other than -1.
            worker.objectToWorkHaveAnimation = worker.currentAction == ActionType.Act_Obj_Work && workAnim != null && workAnim.repeatCount != -1;

            // The animation starts when the final worker arrives; its finish handler unsubscribes
            // itself, so each start attaches exactly one handler.
            if (workAnim != null && worker.currentAction == ActionType.Act_Obj_Work && IsAllWorkersArrived)
            {
                workAnim.Play();
                workAnim.event_finished += OnWorkAnimFinished;
            }
            
            // arrivedPoints feeds CenterOfPoints for the panel position and is cleared when the
            // last worker finishes.
            arrivedPoints.Add(worker.workPoint);

            if (IsAllWorkersArrived)
            {
                // Reached on the arrival that completes the crew; ObjectsManager is told before
                // the start effect is created.
                wqLocalSingletonBehaviour<ObjectsManager>.I.HandleWorkStarted(this, currentAction_passive);
                Create_StartWorkEffect();
                // Timer panels appear only for actions longer than 1 by GameConsts.GetActionTime
                // and never on a Troll; the cast gives null for other types, so the negation is
                // true for them.
                if (GameConsts.GetActionTime(worker.currentAction) > 1 && !(this as Troll))
                {
                    // The panel sits above the workers' average point: the ActionPanelsManager
                    // offset plus 50 up, with z taken from the panels container.
                    var panelPos = CenterOfPoints(arrivedPoints);
                    panelPos += wqLocalSingletonBehaviour<ActionPanelsManager>.I.PanelOffset + new Vector3(0f, 50f, 0f);
                    panelPos.z = wqLocalSingletonBehaviour<ActionPanelsManager>.I.panelsContainer.transform.position.z;
                    
                    // An existing panel is moved and reactivated instead of creating another; only
                    // a newly created panel is added to the shared list.
                    if (currWorkPanel == null)
                    {
                        currWorkPanel = Instantiate(wqLocalSingletonBehaviour<ActionPanelsManager>.I.workPanel, panelPos, Quaternion.identity).GetComponent<WorkPanel>();
                        workPanels.Add(currWorkPanel);
                    }
                    else
                    {
                        currWorkPanel.transform.position = panelPos;
                        currWorkPanel.gameObject.SetActive(true);
                    }
                    worker.currWorkPanel = currWorkPanel;

                    // Activated in both branches, then neighbouring panels are checked for
                    // overlap.
                    currWorkPanel.gameObject.SetActive(true);
                    CheckPanelsIntersection();
                }
            }
        }

        /// <summary>
        /// Clamps a panel centre so its BaseSize box fits the view, with half-height
        /// NativeResolution.y/2 and half-width that value times the camera aspect. With y 768,
        /// aspect 1.5 and width 200, x is kept within -476 to 476.
        /// </summary>
        private Vector3 CheckCorrectBorderPos(Vector3 pos, PanelSize ps)
        {
            if (pos.x - ps.BaseSize.x / 2f < -tk2dCamera.Instance.NativeResolution.y / 2f * Camera.main.aspect)
                pos.x = -tk2dCamera.Instance.NativeResolution.y / 2f * Camera.main.aspect + ps.BaseSize.x / 2f;
            if (pos.x + ps.BaseSize.x / 2f > tk2dCamera.Instance.NativeResolution.y / 2f * Camera.main.aspect)
                pos.x = tk2dCamera.Instance.NativeResolution.y / 2f * Camera.main.aspect - ps.BaseSize.x / 2f;      // по иксу
            if (pos.y - ps.BaseSize.y / 2f < -tk2dCamera.Instance.NativeResolution.y / 2f)
                pos.y = -tk2dCamera.Instance.NativeResolution.y / 2f + ps.BaseSize.y / 2f;
            if (pos.y + ps.BaseSize.y / 2f > tk2dCamera.Instance.NativeResolution.y / 2f)
                pos.y = tk2dCamera.Instance.NativeResolution.y / 2f - ps.BaseSize.y / 2f;           // по игреку
            return pos;
        }

        // Проверка панелек, которые тут и там вылазят
        private void CheckPanelsIntersection()
        {
            // Compares only neighbours in list order and in a single pass, so a moved panel is not
            // rechecked against the pair before it.
            if (workPanels.Count < 2)
                return;

            for (int i = 0; i < workPanels.Count - 1; i++)
            {
                if (Vector3.Distance(workPanels[i].transform.position, workPanels[i + 1].transform.position) <= 200)
                {
                    // Uses the difference of absolute y values; pairs within 200 units that differ
                    // by more than 50 on this measure are left alone.
                    float diff = Mathf.Abs(
                        Mathf.Abs(workPanels[i].transform.position.y) - Mathf.Abs(workPanels[i + 1].transform.position.y));
                    if (diff > 50)
                        continue;

                    // The higher panel is raised by diff plus 10, and the earlier one on a tie;
                    // panels at y 100 and 80 give diff 20, which moves the first to 130.
                    if (workPanels[i].transform.position.y >= workPanels[i + 1].transform.position.y)
                        workPanels[i].transform.position += new Vector3(0f, diff + 10f, 0f);
                    else
                        workPanels[i + 1].transform.position += new Vector3(0f, diff + 10f, 0f);
                }
            }
        }

        /// <summary>
        /// Flags every worker currently assigned to a point to stop once one playthrough finishes,
        /// then detaches itself.
        /// </summary>
        protected virtual void OnWorkAnimFinished(BuildingAnimation obj)
        {
            workPoints.Where(a => a.CurrentWorker != null).Do(a => a.CurrentWorker.needToStopWork = true);
            workAnim.event_finished -= OnWorkAnimFinished;
        }

        /// <summary>
        /// Переопределяется наследниками
        /// </summary>
        /// <param name="worker"></param>
        public virtual void WorkFinished(Unit worker, ActionType action)
        {
            // The count runs before this worker's point is released below. A count of exactly one
            // whose worker is this one means this is the last active worker, and only that call
            // ends the job.
            if (workPoints.Count(a => a.CurrentWorker != null && a.isWorkerArrived) == 1)
            {
                if (workPoints.FirstOrDefault(a => a.CurrentWorker != null && a.isWorkerArrived).CurrentWorker == worker)
                {
                    // Resetting neededWorkers keeps IsAllWorkersArrived false until a new job sets
                    // it.
                    neededWorkers = 0;
                    wqLocalSingletonBehaviour<ObjectsManager>.I.HandleWorkFinished(this, action);
                    uiItem.enabled = true;

                    Create_EndWorkEffect();

                    // The panel leaves the shared list before it is destroyed, so the list holds
                    // no destroyed panel.
                    if (currWorkPanel != null)
                    {
                        currWorkPanel.gameObject.SetActive(false);
                        workPanels.Remove(currWorkPanel);
                        Destroy(currWorkPanel.gameObject);
                        currWorkPanel = null;
                    }

                    arrivedPoints.Clear();
                }
            }
            // Runs for every worker; the CurrentWorker setter also clears isWorkerArrived, which
            // frees the point for GetClosestFreeWorkPoint.
            worker.workPoint.CurrentWorker = null;

            // Any shown info panel is hidden on each worker's finish.
            if (isInfoShowed)
                HideInfoPanel();

            if (workFinished_event != null)
                workFinished_event();
        }

        public void SmoothHighlight(float deltaScale = 0.5f, float time = 0.5f)
        {
            // Ignored while a highlight is running, so overlapping calls cannot stack their scale
            // changes.
            if (highlightIsInProgress) return;
            StartCoroutine(coroutine_SmoothHighlight(deltaScale, time));
        }

        private IEnumerator coroutine_SmoothHighlight(float deltaScale, float time)
        {
            highlightIsInProgress = true;

            Vector3 startScale = transform.localScale;
            float deltaTime_oneTick = 0.01f;
            // With the defaults, 0.5 seconds gives roughly 50 ticks of 0.01, each changing every
            // axis by deltaScale divided by the tick count.
            int totalTicksCount = (int)(time / deltaTime_oneTick);
            Vector3 deltaScale_oneTick = new Vector3(deltaScale / totalTicksCount, deltaScale / totalTicksCount, deltaScale / totalTicksCount);
            int passedTicksCount = 0;

            while (passedTicksCount < totalTicksCount)
            {
                passedTicksCount++;

                // The half uses integer division: with 50 ticks, ticks 1 to 24 grow and 25 to 50
                // shrink. If time is under 0.01 there are no ticks, the loop is skipped and the
                // scale is only restored.
                if (passedTicksCount < totalTicksCount / 2)
                    transform.localScale += deltaScale_oneTick;
                else
                    transform.localScale -= deltaScale_oneTick;

                // WaitForSeconds uses scaled time and lasts at least one frame, so the pulse can
                // run longer than time at low frame rates.
                yield return new WaitForSeconds(deltaTime_oneTick);
            }

            // Restoring the saved scale removes the uneven grow and shrink steps and any float
            // drift.
            transform.localScale = startScale;
            highlightIsInProgress = false;
        }

        #region Effect

        private void Create_StartWorkEffect()
        {
            // Castles get no start effect and leave the stored effect untouched.
            if (ObjectType == ObjectType.Obj_Castle)
                return;

            // Cleared before the tree check, so trees leave nothing for Create_EndWorkEffect to
            // stop.
            effect = null;

            if (ObjectType == ObjectType.Obj_MagicTree || ObjectType == ObjectType.Obj_GardenTree || ObjectType == ObjectType.Obj_DeadTree)
                return;     // Эффекты для этих объектов создаются из специального класса

            // The rock-to-branch range test relies on those obstacle types lying next to each
            // other in the ObjectType enum.
            if (currentAction_passive == ActionType.Act_Obj_Build ||
                currentAction_passive == ActionType.Act_Obj_Upgrade ||
                (currentAction_passive == ActionType.Act_Obst_Remove && ObjectType >= ObjectType.Obj_Rock01 && ObjectType <= ObjectType.Obj_Branch01)      // скалы и ветки
                )
            {
                effectPos = transform.position;
                effectPos.z -= 40f;

                // The looping effect is kept in the field so Create_EndWorkEffect can stop it.
                effect = wqLocalSingletonBehaviour<EffectManager>.I.CreateEffect(EffectType.kEffect_BuildingLoop, effectPos, null, true);
            }
        }

        private void Create_EndWorkEffect()
        {
            if (effect == null)     // эффект начала работы не создавался
                return;

            if (ObjectType == ObjectType.Obj_Castle)
                return;

            // The loop stops before any end effect is made. Builds and rock or branch removals
            // then get the build-end effect, upgrades get the level-up effect, and other actions
            // only stop the loop.
            effect.Stop();
            effect = null;

            effectPos = transform.position;
            effectPos.z -= 40f;

            if (currentAction_passive == ActionType.Act_Obj_Build || 
                (currentAction_passive == ActionType.Act_Obst_Remove && ObjectType >= ObjectType.Obj_Rock01 && ObjectType <= ObjectType.Obj_Branch01)      // скалы и ветки
                
                )
            {
                wqLocalSingletonBehaviour<EffectManager>.I.CreateEffect(EffectType.kEffect_BuildingEnd, effectPos, null, true);
            }
            else if (currentAction_passive == ActionType.Act_Obj_Upgrade)
            {
                wqLocalSingletonBehaviour<EffectManager>.I.CreateEffect(EffectType.kEffect_BuildingLevelUp, effectPos, null, true);
            }
        }

        /// <summary>
        /// Averages world positions; an empty list would divide by zero and give NaN, but
        /// WorkerArrived adds a point before calling this.
        /// </summary>
        private Vector3 CenterOfPoints(List<WorkPoint> points)
        {
            Vector3 pos = Vector3.zero;
            float count = 0;

            foreach (WorkPoint point in points)
            {
                pos += point.visualPoint.transform.position;
                count++;
            }

            return pos / count;
        }

        #endregion Effect
    }

    /// <summary>
    /// Serializable, so the workPoints list and each visualPoint can be edited in the Unity
    /// Inspector.
    /// </summary>
    [Serializable]
    public class WorkPoint
    {
        public Transform visualPoint;
        private Unit currentWorker;

        public bool isWorkerArrived;

        public Unit CurrentWorker
        {
            get { return currentWorker; }
            // Assigning null also clears isWorkerArrived, so freeing a point resets both of its
            // states in one step.
            set
            {
                currentWorker = value;

                //обновление статуса. Если при установке ему присвавивают null, то значит он свободен
                if (currentWorker == null)
                    isWorkerArrived = false;
            }
        }
        public bool IsFree { get { return currentWorker == null; } }
    }
}

/*
 * Pairs two cableway stations that share the same additionalInfo_1 and, once restored, runs a
 * cabin between them that carries waiting units across. Stations register through a static list
 * during Init. Restore, called on one station, updates both stations' sprites, draws the rope to
 * the partner and starts CabinMovement on the station it was called on. Units reported through
 * HandleMoveableObjectEnteredOtherPortal are paused, hidden and queued on the partner, and
 * Teleport releases them when the cabin reaches an end. Restore and the handler both rely on
 * otherPortal having been found.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace TimeManagerEngine
{
    public class Cableway : BaseBuilding
    {
		[HideInInspector]
		public bool isActivated;
		
		public GameObject Cabin;
		public LineRenderer Rope;
		public Transform LeftStationRopeStart;
		public Transform RightStationRopeFinish;
		public Transform CabinLeftStation;
		public Transform CabinRightStation;
		private Cableway otherPortal;
		[SerializeField] public float speed = 5f;
        public ParticleSystem sparkleParticles;
        private Vector3 dir = Vector3.zero;
        private bool toRight = true;
		
		// Переоткрытие
		[HideInInspector]
		public bool isRestore;
		
		/// <summary>
		/// Список юнитов, ожидающих движения лафетки
		/// </summary>
		private List<BaseMoveableObject> unitsWaiting = new List<BaseMoveableObject>();
		

        #region BaseMapObject

        public override void Init(ObjectType objType)
        {
            base.Init(objType);

			// isActivated is false only when additionalInfo_1 is 1; the same field also serves as
			// the pairing key in FindOtherPortal.
			isActivated = additionalInfo_1 != 1;
			spriteObject.ForceCreateCollider();
			
			// An additionalInfo_2 of 1 marks a destroyed station, and its cabin object and
			// MeshCollider are removed.
			if (additionalInfo_2 == 1)
			{
				// это разрушенный объект
				spriteObject.SetSprite("station_destroy_2");
				Destroy(Cabin);
				Destroy(gameObject.GetComponent<MeshCollider>());
			}
			
			// The partner may already have set this link while pairing during its own Init, in
			// which case no search is made.
			if (otherPortal == null)
			{
				FindOtherPortal();
			}
        }
		
		/// <summary>
		/// Shared by every Cableway, this list holds the stations still waiting for a partner and
		/// is null whenever none are waiting.
		/// </summary>
		private static List<Cableway> portalsHaventOtherPortal = null;
		
		/// <summary>
		/// Поиск другого портала по additionalInfo_1
		/// </summary>
		private void FindOtherPortal()
		{
			// Example: stations A and B both have additionalInfo_1 7. A finds no list, creates one
			// and adds itself. B then finds A, the two point at each other, A is removed and the
			// emptied list is set back to null. A third station with 7 would wait alone.
			if (portalsHaventOtherPortal != null)
			{
				otherPortal = portalsHaventOtherPortal.FirstOrDefault(x => x.additionalInfo_1.Equals(this.additionalInfo_1));
				if (otherPortal != null)
				{
					otherPortal.otherPortal = this;
					portalsHaventOtherPortal.Remove(otherPortal);
					if (portalsHaventOtherPortal.Count == 0)
						portalsHaventOtherPortal = null;
					return;
				}
			}
			if (portalsHaventOtherPortal == null)
			{
				portalsHaventOtherPortal = new List<Cableway>();
			}
			portalsHaventOtherPortal.Add(this);
			
		}
		
		#endregion
		
		
		/// <summary>
		/// Восстановление
		/// </summary>
		public void Restore()
		{
			// Only this station runs the cabin coroutine, and its partner is updated through
			// otherPortal, which must already be set.
			sparkleParticles.Play();
			
			// спрайт
			this.spriteObject.SetSprite(objectsAtlas, "station_1");
			otherPortal.spriteObject.SetSprite(objectsAtlas, "station_2");
			
			// трос
			Rope.SetPosition(0, LeftStationRopeStart.position);
			// The rope spans from this station's start point to the partner's finish point.
			Rope.SetPosition(1, otherPortal.RightStationRopeFinish.position);
			Rope.enabled = true;
			
			
			// лафетка
			Cabin.GetComponent<tk2dSprite>().SetSprite("cable_railway");
			Cabin.transform.position = CabinLeftStation.position;
			
			// анимаия
			StartCoroutine(CabinMovement());
			
			// для работы триггеров двигающихся объектов
			spriteObject.ForceCreateCollider();
	
			isRestore = true;
			otherPortal.isRestore = true;
		}


        public void HandleMoveableObjectEnteredOtherPortal(BaseMoveableObject obj)
        {
            // This checks only this station's flag; Restore sets the flag on both stations
            // together.
            if (!isRestore)     // нельзя телепортироваться, если хотя бы один из станции разрушен
                return;

            obj.SetPause(true);         
            obj.SetVisibleCharacterModel(false);
            // The unit stays in the partner's list until the cabin reaches an end in
            // CabinMovement.
            otherPortal.unitsWaiting.Add(obj);

            wqGlobalSingletonBehaviour<AudioManager>.I.PlaySound(AudioClipId.sound_portal);
        }


        /// <summary>
        /// перестановка позиции
        /// </summary>
        /// <param name="obj"></param>
        void Teleport(BaseMoveableObject obj)
        {
            // The unit takes x and y from the partner station but keeps its own z.
            obj.transform.position = new Vector3(otherPortal.transform.position.x, otherPortal.transform.position.y, obj.transform.position.z);
            obj.ContinueRunAnimation();
			obj.SetPause(false);
            obj.SetVisibleCharacterModel(true);
        }

        /// <summary>
        /// Runs every frame without end, moving the cabin back and forth between this station's
        /// CabinLeftStation and the partner's CabinRightStation.
        /// </summary>
        private IEnumerator CabinMovement()
        {
            while (true)
            {
                if (toRight)
                {
                    dir = (otherPortal.CabinRightStation.position - Cabin.transform.position).normalized;
                    // The step is per frame, not per second: a speed of 5 with a gameTimeScale of
                    // 2 moves the cabin 10 units each frame.
                    Cabin.transform.position += dir * speed * wqGlobalSingletonBehaviour<AppTimer>.I.gameTimeScale;
                    // The cabin counts as arrived within 10 units of the target. On arrival the
                    // direction flips, and this station's queue is released through this station's
                    // Teleport, which places the units at the partner's position.
                    if (Vector3.Distance(Cabin.transform.position, otherPortal.CabinRightStation.position) < 10f)
                    {
                        toRight = false;

                        foreach (BaseMoveableObject obj in unitsWaiting)
                        {
                            Teleport(obj);
                        }
                        unitsWaiting.Clear();
                    }
                }
                else
                {
                    dir = (CabinLeftStation.position - Cabin.transform.position).normalized;
                    Cabin.transform.position += dir * speed * wqGlobalSingletonBehaviour<AppTimer>.I.gameTimeScale;
                    if (Vector3.Distance(Cabin.transform.position, CabinLeftStation.position) < 10f)
                    {
                        toRight = true;

                        // At the left end, the partner's queue is released through the partner's
                        // Teleport, which places the units at this station's position.
                        foreach (BaseMoveableObject obj in otherPortal.unitsWaiting)
                        {
                            otherPortal.Teleport(obj);
                        }
                        otherPortal.unitsWaiting.Clear();
                    }
                }
                yield return null;
            }
        }
    }
}

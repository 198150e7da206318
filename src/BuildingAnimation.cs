/*
 * Times a building's work animation in game time: Play resets the clock, and each Update adds
 * AppTimer's game delta until runLength times repeatCount seconds have passed, then stops and
 * raises event_finished.
 */
using System;
using UnityEngine;

namespace TimeManagerEngine
{
    /// <summary>
    /// Анимация работы над зданием: repeatCount проигрываний по runLength секунд игрового времени, -1 - бесконечно
    /// </summary>
    public class BuildingAnimation : MonoBehaviour
    {
        public int repeatCount = 1;
        public float runLength = 1f;
        [HideInInspector]
        public bool isPlaying;

        private float playedTime;

        public event Action<BuildingAnimation> event_finished;

        public void Play()
        {
            playedTime = 0f;
            isPlaying = true;
        }

        private void Update()
        {
            // A repeatCount of -1 never finishes on its own; a repeatCount of 0 ends on the first
            // update.
            if (!isPlaying || repeatCount == -1)
                return;

            playedTime += wqGlobalSingletonBehaviour<AppTimer>.I.gameDTime;
            if (playedTime >= runLength * repeatCount)
            {
                isPlaying = false;
                if (event_finished != null) event_finished(this);
            }
        }
    }
}

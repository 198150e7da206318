/*
 * Base for objects that move on the map: holds a pause flag for subclasses and shows, hides or
 * reanimates characterModel, which must be set and, for ContinueRunAnimation, must carry a
 * tk2dSpriteAnimator.
 */
using UnityEngine;

namespace TimeManagerEngine
{
    /// <summary>
    /// Двигающийся по карте объект
    /// </summary>
    public class BaseMoveableObject : MonoBehaviour
    {
        public GameObject characterModel;   // модель с tk2dSpriteAnimator

        protected bool isPaused;

        public void SetPause(bool pause)
        {
            isPaused = pause;
        }

        public void SetVisibleCharacterModel(bool visible)
        {
            characterModel.SetActive(visible);
        }

        public void ContinueRunAnimation()
        {
            characterModel.GetComponent<tk2dSpriteAnimator>().Play("run");
        }
    }
}

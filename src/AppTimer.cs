using UnityEngine;

namespace TimeManagerEngine
{
    public class AppTimer : wqGlobalSingletonBehaviour<AppTimer>
    {
        /// <summary>
        /// Factor on Time.deltaTime in gameDTime; 0 stops game time.
        /// </summary>
        public float gameTimeScale = 1f;

        /// <summary>
        /// Время кадра в игровом масштабе
        /// </summary>
        public float gameDTime { get { return Time.deltaTime * gameTimeScale; } }
    }
}

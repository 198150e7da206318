using UnityEngine;

namespace TimeManagerEngine
{
    /// <summary>
    /// Панель таймера работы
    /// </summary>
    public class WorkPanel : MonoBehaviour
    {
    }
}

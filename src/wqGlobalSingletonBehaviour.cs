namespace TimeManagerEngine
{
    /// <summary>
    /// Синглтон на всё приложение: переживает смену сцены
    /// </summary>
    public class wqGlobalSingletonBehaviour<T> : wqLocalSingletonBehaviour<T> where T : wqGlobalSingletonBehaviour<T>
    {
        protected override void Awake()
        {
            base.Awake();
            // Unity keeps only root objects across scene loads.
            DontDestroyOnLoad(gameObject);
        }
    }
}

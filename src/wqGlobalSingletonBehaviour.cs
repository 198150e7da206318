namespace TimeManagerEngine
{
    /// <summary>
    /// Синглтон на всё приложение (в Unity переживает смену сцены)
    /// </summary>
    public class wqGlobalSingletonBehaviour<T> : wqLocalSingletonBehaviour<T> where T : wqGlobalSingletonBehaviour<T>
    {
    }
}

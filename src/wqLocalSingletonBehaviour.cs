using UnityEngine;

namespace TimeManagerEngine
{
    /// <summary>
    /// Синглтон сцены: экземпляр, зарегистрированный в Awake, или созданный на новом объекте, если такого нет
    /// </summary>
    public class wqLocalSingletonBehaviour<T> : MonoBehaviour where T : wqLocalSingletonBehaviour<T>
    {
        private static T instance;

        public static T I
        {
            get
            {
                if (instance == null)
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                return instance;
            }
        }

        protected virtual void Awake()
        {
            instance = (T)this;
        }
    }
}

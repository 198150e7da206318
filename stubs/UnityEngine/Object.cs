// Stand-in for the Unity engine: UnityEngine.Object and GameObject. Not Unity's code: only what src/, example/ and tests/ call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
#pragma warning disable 660, 661
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>
        /// Уничтоженный объект равен null, как в Unity
        /// </summary>
        public static bool operator ==(Object a, Object b)
        {
            return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object obj) { return !IsNull(obj); }

        private static bool IsNull(Object obj) { return ReferenceEquals(obj, null) || obj.destroyed; }

        /// <summary>
        /// Копия GameObject со всеми детьми и значениями полей компонентов; для компонента - его компонент в копии
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // The rotation argument is ignored in this stub, while Unity applies it to the clone.
            Component component = original as Component;
            GameObject source = component != null ? component.gameObject : original as GameObject;
            GameObject clone = source.Clone();
            clone.name = source.name + "(Clone)";
            clone.transform.position = position;
            if (clone.activeSelf)
                clone.Propagate(true);
            return component != null ? clone.GetComponent(original.GetType()) as T : clone as T;
        }

        /// <summary>
        /// Destroy takes effect at once in this stub, while Unity defers it until after the current
        /// Update loop, so code that reads the object later in the same frame behaves differently.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj)
                obj.DestroyNow();
        }

        /// <summary>
        /// Only a GameObject works here; passing a component gives a null cast and a
        /// NullReferenceException, while Unity keeps the component's GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { (target as GameObject).kept = true; }

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return GameObject.all.Where(a => a.activeInHierarchy).SelectMany(a => a.components.OfType<T>()).ToArray();
        }

        internal virtual void DestroyNow() { destroyed = true; }
    }

    public sealed class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        private bool active = true;
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
            AddComponent(typeof(Transform));
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get { return (Transform)components[0]; } }
        public bool activeSelf { get { return active; } }
        internal bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            active = value;
            if (wasActive != activeInHierarchy)
                Propagate(value);
        }

        // Awake и OnEnable (или OnDisable) компонентам объекта и его активных детей
        internal void Propagate(bool on)
        {
            foreach (Component c in components.ToArray())
                c.Activate(on);
            foreach (Transform child in transform.children.ToArray())
                if (child.gameObject.active)
                    child.gameObject.Propagate(on);
        }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

        internal Component GetComponent(Type type) { return components.FirstOrDefault(a => type.IsInstanceOfType(a)); }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        internal Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.requiredType) == null)
                    AddComponent(r.requiredType);
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy)
                c.Activate(true);
            return c;
        }

        internal GameObject Clone()
        {
            GameObject clone = new GameObject(name);
            clone.active = active;
            clone.transform.localPosition = transform.localPosition;
            clone.transform.localScale = transform.localScale;
            foreach (Component c in components.Skip(1))
                clone.components.Add(c.CloneTo(clone));
            foreach (Transform child in transform.children)
                child.gameObject.Clone().transform.Attach(clone.transform);
            return clone;
        }

        internal override void DestroyNow()
        {
            if (activeInHierarchy)
                Propagate(false);
            MarkDestroyed();
            transform.Attach(null);
        }

        private void MarkDestroyed()
        {
            destroyed = true;
            all.Remove(this);
            components.ForEach(a => a.destroyed = true);
            foreach (Transform child in transform.children)
                child.gameObject.MarkDestroyed();
        }
    }
}

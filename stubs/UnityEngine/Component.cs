// Stand-in for the Unity engine: Component, Transform, Behaviour, MonoBehaviour. Not Unity's code: only what src/, example/ and tests/ call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        internal bool awoken;

        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

        /// <summary>
        /// options is ignored and every component is tried, whereas in Unity
        /// SendMessageOptions.RequireReceiver logs an error when no component has the method.
        /// </summary>
        public void SendMessage(string methodName, SendMessageOptions options)
        {
            foreach (Component c in gameObject.components.ToArray())
                c.Call(methodName);
        }

        // Магические методы ищутся по имени в классе и его предках, приватные тоже
        internal void Call(string method)
        {
            for (Type t = GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null)
                {
                    m.Invoke(this, null);
                    return;
                }
            }
        }

        internal void Activate(bool on)
        {
            if (on && !awoken)
            {
                awoken = true;
                Call("Awake");
            }
            Behaviour b = this as Behaviour;
            if (b != null && b.enabled)
                Call(on ? "OnEnable" : "OnDisable");
        }

        internal Component CloneTo(GameObject go)
        {
            Component c = (Component)MemberwiseClone();
            c.gameObject = go;
            c.awoken = false;
            return c;
        }

        internal override void DestroyNow()
        {
            if (gameObject.activeInHierarchy)
                Activate(false);
            destroyed = true;
            gameObject.components.Remove(this);
        }
    }

    public class Transform : Component
    {
        internal Vector3 localPosition;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Transform parent { get; private set; }

        public Vector3 position
        {
            // World position is the parent's position plus the local offset, ignoring rotation and
            // scale, unlike Unity.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public void SetParent(Transform newParent)
        {
            Vector3 worldPosition = position;
            Attach(newParent);
            position = worldPosition;
        }

        internal void Attach(Transform newParent)
        {
            if (parent != null)
                parent.children.Remove(this);
            parent = newParent;
            if (parent != null)
                parent.children.Add(this);
        }

        /// <summary>
        /// Matches only a direct child's exact name, whereas Unity's Find also accepts
        /// slash-separated paths.
        /// </summary>
        public Transform Find(string childName) { return children.FirstOrDefault(a => a.gameObject.name == childName); }
    }

    public class Behaviour : Component
    {
        private bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                    return;
                m_Enabled = value;
                if (gameObject.activeInHierarchy)
                    Call(value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) { EngineHost.StartCoroutine(this, routine); }
    }
}

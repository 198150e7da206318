// Stand-in for the Unity engine: renderers, particles, colliders, camera, audio, attributes, WaitForSeconds. Not Unity's code: only what src/, example/ and tests/ call.
using System;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        private Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public Vector3 GetPosition(int index) { return positions[index]; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
    }

    public class Collider : Component { }

    public class MeshCollider : Collider { }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Set by the first Camera to run Awake, unlike Unity, where it is the first enabled camera
        /// tagged MainCamera.
        /// </summary>
        public static Camera main { get; private set; }
        public float aspect = 1f;

        private void Awake()
        {
            if (main == null)
                main = this;
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Only logs the clip name, while Unity plays the clip.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { Debug.Log("AudioSource plays " + clip.name); }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public enum SendMessageOptions { DontRequireReceiver }

    public class HideInInspector : Attribute { }
    public class SerializeField : Attribute { }
    public class ExecuteInEditMode : Attribute { }

    public class Header : Attribute
    {
        public Header(string header) { }
    }

    public class RequireComponent : Attribute
    {
        public Type requiredType;

        public RequireComponent(Type requiredType) { this.requiredType = requiredType; }
    }
}

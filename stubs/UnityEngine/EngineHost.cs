// Stand-in for the Unity player: runs frames (Update, then coroutines) and sends clicks as Unity's event system does. Not Unity's code.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class EngineHost
    {
        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public float resumeAt;
        }

        private static List<Routine> routines = new List<Routine>();
        private static int frameCount;

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Resume(new Routine { owner = owner, body = body });
        }

        // Шаг корутины до следующего yield: null - следующий кадр, WaitForSeconds - через свои секунды
        private static void Resume(Routine routine)
        {
            routines.Remove(routine);
            if (!routine.body.MoveNext())
                return;
            WaitForSeconds wait = routine.body.Current as WaitForSeconds;
            routine.frame = frameCount;
            // Only WaitForSeconds delays the resume here; any other yielded value, including a
            // nested coroutine, resumes next frame, whereas Unity waits for a yielded coroutine to
            // finish.
            routine.resumeAt = Time.time + (wait != null ? wait.seconds : 0f);
            routines.Add(routine);
        }

        public static void Frame(float deltaTime)
        {
            frameCount++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (GameObject go in GameObject.all.ToArray())
                foreach (Behaviour b in go.components.OfType<Behaviour>().ToArray())
                    if (b.enabled && !b.destroyed && go.activeInHierarchy)
                        b.Call("Update");
            foreach (Routine routine in routines.ToArray())
            {
                if (!routine.owner || !routine.owner.gameObject.activeInHierarchy)
                    routines.Remove(routine);
                else if (routine.frame < frameCount && Time.time >= routine.resumeAt)
                    Resume(routine);
            }
        }

        public static void Click(GameObject go)
        {
            if (!go.activeInHierarchy)
                return;
            foreach (Behaviour b in go.components.OfType<Behaviour>().ToArray())
                if (b.enabled && b is IPointerClickHandler)
                    (b as IPointerClickHandler).OnPointerClick(new PointerEventData());
        }

        /// <summary>
        /// Смена сцены: уничтожает объекты, кроме отмеченных DontDestroyOnLoad
        /// </summary>
        public static void LoadScene()
        {
            foreach (GameObject go in GameObject.all.ToArray())
                if (!go.kept)
                    Object.Destroy(go);
        }

        /// <summary>
        /// Уничтожает все объекты сцены (для тестов)
        /// </summary>
        public static void Clear()
        {
            foreach (GameObject go in GameObject.all.ToArray())
                Object.Destroy(go);
            routines.Clear();
        }
    }
}

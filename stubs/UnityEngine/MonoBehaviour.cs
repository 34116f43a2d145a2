// Stand-in for Unity's MonoBehaviour, coroutines and player loop, not a rebuild of the engine.
// Engine.RunFrame is the host's call for one frame: it advances Time, calls Start (once), FixedUpdate
// and Update of the active behaviours, then resumes their coroutines.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Component
    {
        internal bool awoken, started;
        internal List<Coroutine> coroutines = new List<Coroutine>();

        /// <summary>
        /// Runs the routine at once up to its first yield.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(routine);
            coroutines.Add(coroutine);
            coroutine.Step(this);
            return coroutine;
        }

        public void StopCoroutine(Coroutine coroutine)
        {
            coroutine.stopped = true;
            coroutines.Remove(coroutine);
        }

        // Unity calls these messages by name, private ones too.
        internal void Send(string message)
        {
            MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                method.Invoke(this, null);
            }
        }

        internal override Object Clone()
        {
            MonoBehaviour clone = (MonoBehaviour)base.Clone();
            clone.awoken = clone.started = false;
            clone.coroutines = new List<Coroutine>();
            return clone;
        }
    }

    public class Coroutine
    {
        private readonly IEnumerator routine;
        private object waitFor;
        private int frame;
        private float since;
        internal bool stopped;

        internal Coroutine(IEnumerator routine)
        {
            this.routine = routine;
        }

        internal void Step(MonoBehaviour owner)
        {
            if (routine.MoveNext() && !stopped)
            {
                waitFor = routine.Current;
                frame = Time.frameCount;
                since = Time.time;
            }
            else
            {
                owner.coroutines.Remove(this);
            }
        }

        // null and a WWW (loaded when made) wait for the next frame; WaitForSeconds for its time.
        internal bool Ready()
        {
            WaitForSeconds wait = waitFor as WaitForSeconds;
            return !stopped && Time.frameCount > frame && (wait == null || Time.time - since >= wait.seconds - 0.0001f);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float time;
        public static int frameCount;
    }

    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();

        /// <summary>
        /// FixedUpdate runs exactly once per call here, in the same pass as Update; Unity runs
        /// FixedUpdate on its own fixed timestep, zero or more times per frame.
        /// </summary>
        public static void RunFrame(float seconds = 0.02f)
        {
            Time.frameCount++;
            Time.deltaTime = seconds;
            Time.time += seconds;
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
            {
                if (go.activeInHierarchy)
                {
                    behaviours.AddRange(go.components.FindAll(c => c is MonoBehaviour && ((MonoBehaviour)c).awoken).ConvertAll(c => (MonoBehaviour)c));
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (IsRunning(behaviour) && !behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Send("Start");
                }
            }
            foreach (string message in new[] { "FixedUpdate", "Update" })
            {
                foreach (MonoBehaviour behaviour in behaviours)
                {
                    if (IsRunning(behaviour))
                    {
                        behaviour.Send(message);
                    }
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                foreach (Coroutine coroutine in behaviour.coroutines.ToArray())
                {
                    // A coroutine whose object is inactive is only skipped and resumes when the
                    // object is active again; Unity stops the coroutines of a deactivated object.
                    if (IsRunning(behaviour) && coroutine.Ready())
                    {
                        coroutine.Step(behaviour);
                    }
                }
            }
        }

        static bool IsRunning(MonoBehaviour behaviour)
        {
            return behaviour && behaviour.gameObject.activeInHierarchy;
        }

        // Awake runs once per behaviour, when its object is first active in the hierarchy.
        internal static void Awake(GameObject go)
        {
            if (!go || !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component component in go.components.ToArray())
            {
                MonoBehaviour behaviour = component as MonoBehaviour;
                if (behaviour != null && !behaviour.awoken && go)
                {
                    behaviour.awoken = true;
                    behaviour.Send("Awake");
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Awake(child.gameObject);
            }
        }

        internal static void DestroyAll()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
            }
            objects.Clear();
        }
    }
}

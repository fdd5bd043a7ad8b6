// Stands in for the Unity engine's player loop, time and input. The host drives it: it feeds the
// input and calls EngineLoop.Frame once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        const float fixedDeltaTime = 0.02f;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float resumeAt;
        }

        static List<Routine> routines = new List<Routine>();
        static float fixedTime;

        /// <summary>
        /// One frame: Start for scripts that have not started, the host's input events (a click,
        /// a button), FixedUpdate for each 0.02 s of scaled time, Update, then the coroutines whose
        /// wait is over.
        /// </summary>
        public static void Frame(float unscaledDeltaTime, Action inputEvents = null)
        {
            Time.deltaTime = unscaledDeltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;
            foreach (Behaviour script in Scripts())
            {
                if (!script.started && IsLive(script))
                {
                    script.started = true;
                    Call(script, "Start");
                }
            }
            inputEvents?.Invoke();
            for (fixedTime += Time.deltaTime; fixedTime >= fixedDeltaTime; fixedTime -= fixedDeltaTime)
                Each("FixedUpdate");
            Each("Update");
            foreach (Routine routine in routines.ToList())
            {
                if (routine.owner.destroyed || !routine.owner.gameObject.activeInHierarchy)
                    routines.Remove(routine);
                else if (Time.time >= routine.resumeAt - 0.0001f)
                    Step(routine);
            }
            Input.EndFrame();
        }

        static List<Behaviour> Scripts()
        {
            return GameObject.all.SelectMany(g => g.components).OfType<Behaviour>().ToList();
        }

        static bool IsLive(Behaviour script)
        {
            return script.enabled && !script.destroyed && script.gameObject.activeInHierarchy;
        }

        static void Each(string methodName)
        {
            foreach (Behaviour script in Scripts())
            {
                if (script.started && IsLive(script))
                    Call(script, methodName);
            }
        }

        /// <summary>
        /// Calls a method without parameters, private ones and those of base classes included.
        /// Like Unity, an exception in a script is logged and the game goes on.
        /// </summary>
        internal static void Call(Component target, string methodName)
        {
            for (Type t = target.GetType(); t != typeof(Component); t = t.BaseType)
            {
                MethodInfo method = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    try
                    {
                        method.Invoke(target, null);
                    }
                    catch (TargetInvocationException e)
                    {
                        Debug.Log(e.InnerException);
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// Runs the coroutine to its first yield. It goes on while its script is disabled and ends
        /// with its object.
        /// </summary>
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
            return new Coroutine();
        }

        static void Step(Routine routine)
        {
            if (routine.body.MoveNext())
                routine.resumeAt = Time.time + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0);
            else
                routines.Remove(routine);
        }
    }

    public sealed class Coroutine
    {
    }

    public sealed class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
        internal static float time;
    }

    public enum KeyCode
    {
        A, D, E, Escape, UpArrow, DownArrow, RightArrow, LeftArrow, Mouse0, Mouse1, Mouse2
    }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>();
        static HashSet<KeyCode> up = new HashSet<KeyCode>();
        static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition;

        /// <summary>
        /// Fed by the host: a key or mouse button (Mouse0 + n) goes down or up before a frame.
        /// </summary>
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed ? held.Add(key) : held.Remove(key))
                (pressed ? down : up).Add(key);
        }

        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
        }

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        public static bool GetKeyDown(string name)
        {
            return Enum.TryParse(name, true, out KeyCode key) && GetKeyDown(key);
        }

        public static bool GetMouseButton(int button)
        {
            return GetKey(KeyCode.Mouse0 + button);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return GetKeyDown(KeyCode.Mouse0 + button);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return up.Contains(KeyCode.Mouse0 + button);
        }

        public static float GetAxis(string axisName)
        {
            return axes.TryGetValue(axisName, out float value) ? value : 0;
        }
    }
}

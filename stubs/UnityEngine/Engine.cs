// Stand-in for the Unity engine: the player loop a host steps, with Time, Application, Debug and Header.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Stand-in only: the host's hold on the loop. Step runs one frame: Start, the fixed steps (each
    /// FixedUpdate followed by the trigger messages), Update, coroutines, Invoke and timed destroys,
    /// OnGUI, then the frame's destroys and scene load.
    /// </summary>
    public static class Engine
    {
        public const float FixedStep = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        /// <summary>Invokes and timed destroys; each runs when due, unless its target is destroyed meanwhile.</summary>
        internal static readonly List<(Object target, Action action, float due)> delayed = new List<(Object, Action, float)>();
        static readonly List<Routine> routines = new List<Routine>();
        static double frameTime, fixedTime;
        static int frameCount;

        public static void Step()
        {
            // Frame length comes from targetFrameRate, or 1/60 s when it is unset, rather than
            // from measured wall-clock time as in Unity.
            float frame = Application.targetFrameRate > 0 ? 1f / Application.targetFrameRate : 1f / 60;
            frameCount++;
            Time.unscaledDeltaTime = frame;
            Time.deltaTime = frame * Time.timeScale;
            frameTime += Time.deltaTime;
            foreach (var behaviour in Behaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                if (Call(behaviour, "Start") is IEnumerator routine)
                {
                    behaviour.StartCoroutine(routine);
                }
            }
            while (fixedTime + FixedStep <= frameTime + 1e-6)
            {
                fixedTime += FixedStep;
                Time.time = (float)fixedTime;
                Time.deltaTime = FixedStep;
                Broadcast("FixedUpdate");
                Physics2D.Simulate();
            }
            Time.time = (float)frameTime;
            Time.deltaTime = frame * Time.timeScale;
            Broadcast("Update");
            foreach (var routine in routines.ToList())
            {
                routine.Resume();
            }
            foreach (var due in delayed.Where(d => d.due <= Time.time).ToList())
            {
                delayed.Remove(due);
                if (due.target)
                {
                    due.action();
                }
            }
            GUI.labels.Clear();
            Broadcast("OnGUI");
            while (doomed.Count > 0)
            {
                Kill(doomed[0]);
                doomed.RemoveAt(0);
            }
            if (SceneManager.pending != null)
            {
                foreach (var gameObject in objects.ToList().Where(g => !Root(g).kept))
                {
                    Kill(gameObject);
                }
                SceneManager.active = SceneManager.pending;
                SceneManager.pending = null;
            }
        }

        /// <summary>Steps frames for that many unscaled seconds.</summary>
        public static void Run(float seconds)
        {
            for (double elapsed = 0; elapsed < seconds - 1e-6; elapsed += Time.unscaledDeltaTime)
            {
                Step();
            }
        }

        /// <summary>Runs OnDrawGizmos on every behaviour, as the editor's Scene view does.</summary>
        public static void DrawGizmos()
        {
            Gizmos.drawn.Clear();
            foreach (var behaviour in Behaviours())
            {
                Gizmos.color = Color.white;
                Call(behaviour, "OnDrawGizmos");
            }
        }

        /// <summary>Empties the scene and puts time, settings and records back, for a test.</summary>
        public static void Reset()
        {
            objects.ForEach(g => g.destroyed = true);
            objects.Clear();
            doomed.Clear();
            delayed.Clear();
            routines.Clear();
            Physics2D.touching.Clear();
            frameTime = fixedTime = frameCount = 0;
            Time.time = Time.deltaTime = 0;
            Time.timeScale = 1;
            Application.targetFrameRate = -1;
            Application.quitCalled = false;
            Application.openedURL = null;
            GUI.labels.Clear();
            Gizmos.drawn.Clear();
            SceneManager.active = "";
            SceneManager.pending = null;
        }

        internal static bool Runs(GameObject g) => !g.destroyed && g.activeInHierarchy;

        static GameObject Root(GameObject g) => g.transform.parent == null ? g : Root(g.transform.parent.gameObject);

        static List<MonoBehaviour> Behaviours() =>
            objects.Where(Runs).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        static void Broadcast(string message)
        {
            foreach (var behaviour in Behaviours().Where(b => b.started && Runs(b.gameObject)))
            {
                Call(behaviour, message);
            }
        }

        /// <summary>
        /// A method that no behaviour has is silently skipped here, whereas Unity's SendMessage by
        /// default logs an error for a message without a receiver.
        /// </summary>
        internal static void Send(GameObject target, string message, params object[] args)
        {
            foreach (var behaviour in target.components.OfType<MonoBehaviour>().Where(b => Runs(b.gameObject)).ToList())
            {
                Call(behaviour, message, args);
            }
        }

        /// <summary>Lifecycle methods are private, so they are found by reflection.</summary>
        internal static object Call(object target, string method, params object[] args)
        {
            var info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return info?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, info.GetParameters().Length == 0 ? null : args, null);
        }

        static void Kill(GameObject gameObject)
        {
            if (gameObject.destroyed)
            {
                return;
            }
            foreach (var behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                Call(behaviour, "OnDestroy");
            }
            gameObject.destroyed = true;
            objects.Remove(gameObject);
            gameObject.transform.children.ToList().ForEach(child => Kill(child.gameObject));
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            routine.Resume();
        }

        internal static void StopCoroutines(Predicate<Routine> match) => routines.RemoveAll(match);

        /// <summary>A coroutine: yield 0 or null resumes next frame, WaitForSeconds after scaled seconds.</summary>
        internal sealed class Routine
        {
            internal MonoBehaviour owner;
            internal IEnumerator body;
            int wakeFrame;
            float wakeTime;

            internal void Resume()
            {
                if (!routines.Contains(this) || frameCount < wakeFrame || Time.time < wakeTime)
                {
                    return;
                }
                if (!Runs(owner.gameObject) || !body.MoveNext())
                {
                    routines.Remove(this);
                    return;
                }
                wakeFrame = frameCount + 1;
                wakeTime = body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
            }
        }
    }

    public static class Time
    {
        /// <summary>The fixed step inside FixedUpdate, else the frame's scaled time.</summary>
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Application
    {
        public static int targetFrameRate = -1;

        /// <summary>Stand-in only: what Quit and OpenURL asked for, for the host and tests to see.</summary>
        public static bool quitCalled;
        public static string openedURL;

        /// <summary>
        /// Quit only sets quitCalled; Unity would close the player.
        /// </summary>
        public static void Quit() => quitCalled = true;
        /// <summary>
        /// OpenURL only records the URL; Unity would open it.
        /// </summary>
        public static void OpenURL(string url) => openedURL = url;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The header text is dropped, unlike Unity, which shows it above the field in the
        /// Inspector.
        /// </summary>
        public HeaderAttribute(string header)
        {
        }
    }
}

// Stand-in for the Unity engine, which is not on these machines: its frame loop, Time and
// WaitForSeconds.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The engine's part. AddComponent calls Awake; each Frame advances Time, calls Start once on
    /// each behaviour new since the last frame, Update on each, then resumes the coroutines that are
    /// due.
    /// </summary>
    public static class Engine
    {
        class Routine
        {
            public IEnumerator steps;
            public float at;
            public int frame;
        }

        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> fresh = new List<MonoBehaviour>();
        static readonly List<Routine> routines = new List<Routine>();
        static int frameCount;

        public static void Frame(float deltaTime)
        {
            frameCount++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            MonoBehaviour[] starting = fresh.ToArray();
            fresh.Clear();
            foreach (MonoBehaviour behaviour in starting) Call(behaviour, "Start");
            foreach (MonoBehaviour behaviour in behaviours.ToArray()) Call(behaviour, "Update");
            foreach (Routine routine in routines.ToArray())
            {
                if (frameCount > routine.frame && Time.time >= routine.at)
                {
                    routines.Remove(routine);
                    Resume(routine.steps);
                }
            }
        }

        /// <summary>Empties the scene and sets Time back to 0, for tests.</summary>
        public static void Clear()
        {
            behaviours.Clear();
            fresh.Clear();
            routines.Clear();
            Time.time = 0;
        }

        internal static void Add(MonoBehaviour behaviour)
        {
            behaviours.Add(behaviour);
            fresh.Add(behaviour);
            Call(behaviour, "Awake");
        }

        internal static void Remove(MonoBehaviour behaviour)
        {
            behaviours.Remove(behaviour);
            fresh.Remove(behaviour);
        }

        /// <summary>Runs a coroutine to its next yield and schedules the step after it.</summary>
        internal static void Resume(IEnumerator steps)
        {
            if (!steps.MoveNext()) return;
            float wait = steps.Current is WaitForSeconds seconds ? seconds.seconds : 0;
            routines.Add(new Routine { steps = steps, at = Time.time + wait, frame = frameCount });
        }

        internal static void Call(MonoBehaviour target, string method, params object[] args)
        {
            BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            target.GetType().GetMethod(method, flags)?.Invoke(target, args);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}

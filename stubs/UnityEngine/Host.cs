// Stand-in for Unity's player loop (host engine, not rebuilt). Only the host (the example or a
// test) calls Host: it registers the scenes, runs frames and clears the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Host
    {
        internal class Invoke
        {
            internal MonoBehaviour owner;
            internal string methodName;
            internal float due, rate;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invoke> invokes = new List<Invoke>();
        internal static readonly List<Object> destroying = new List<Object>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int frame;

        /// <summary>Registers a scene under its name, as a scene file would hold it: the action builds its objects.</summary>
        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>Destroys every object of the scene (OnDestroy runs) and drops its coroutines and invokes.</summary>
        public static void Clear()
        {
            foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToArray()) g.DestroyNow();
            coroutines.Clear();
            invokes.Clear();
            destroying.Clear();
            Time.timeSinceLevelLoad = 0f;
        }

        /// <summary>Runs frames of the given step until the seconds of game time have passed.</summary>
        public static void Run(float seconds, float step = 1f / 60f)
        {
            for (float t = 0f; t < seconds - step / 2f; t += step) Frame(step);
        }

        /// <summary>One frame: Start where due, FixedUpdate, Update, invokes and coroutines, LateUpdate, then what Destroy was given goes (nothing is drawn).</summary>
        public static void Frame(float step = 1f / 60f)
        {
            frame++;
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
            {
                if (!b || !b.enabled || !b.gameObject.activeInHierarchy) continue;
                b.started = true;
                if (Call(b, "Start") is IEnumerator routine) StartCoroutine(b, routine, null);
            }
            Each("FixedUpdate");
            Each("Update");
            foreach (Invoke i in invokes.ToArray())
            {
                while (i.owner && i.owner.gameObject.activeInHierarchy && Time.time >= i.due && invokes.Contains(i))
                {
                    i.due += i.rate;
                    Call(i.owner, i.methodName);
                }
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.startFrame == frame || c.stopped || Time.time < c.resumeTime) continue;
                if (!c.owner || !c.owner.gameObject.activeInHierarchy) c.stopped = true;
                else Step(c);
            }
            coroutines.RemoveAll(c => c.stopped);
            invokes.RemoveAll(i => !i.owner);
            Each("LateUpdate");
            while (destroying.Count > 0)
            {
                Object o = destroying[0];
                destroying.RemoveAt(0);
                if (o) o.DestroyNow();
            }
        }

        static void Each(string method)
        {
            foreach (MonoBehaviour b in Behaviours())
                if (b && b.started && b.enabled && b.gameObject.activeInHierarchy) Call(b, method);
        }

        static MonoBehaviour[] Behaviours() => ActiveComponents().OfType<MonoBehaviour>().ToArray();

        internal static IEnumerable<Component> ActiveComponents() =>
            objects.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.components.ToArray());

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine, methodName = methodName, startFrame = frame };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            if (!c.routine.MoveNext() || !c.owner)
            {
                c.stopped = true;
                return;
            }
            c.resumeTime = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0f;
        }

        /// <summary>Calls a method without arguments by name, whatever its access; null when there is none.</summary>
        internal static object Call(object target, string name)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[(type, name)] = m;
            }
            try
            {
                return m?.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }
    }
}

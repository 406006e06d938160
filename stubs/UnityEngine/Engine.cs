// Stand-in for the Unity engine's player loop, time and message dispatch. `Engine` is the host's
// handle on it and exists only in this stand-in: Step runs one frame, Run runs frames, Reset clears.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<Object> pendingDestroy = new List<Object>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        private static readonly FrameContext context = new FrameContext();
        internal static double now;
        internal static int frame;
        internal static int pendingScene = -1;

        /// <summary>The host's view of the world: every object not yet destroyed.</summary>
        public static IReadOnlyList<GameObject> Objects => objects;

        /// <summary>Runs one frame of the given length: Start, Update, tweens, coroutines, posted
        /// continuations, then pending destroys and a pending scene load.</summary>
        public static void Step(float seconds)
        {
            SynchronizationContext.SetSynchronizationContext(context);
            frame++;
            // The frame length is taken as given here; Unity caps deltaTime at
            // Time.maximumDeltaTime.
            Time.deltaTime = seconds * Time.timeScale;
            now += Time.deltaTime;
            Time.time = (float)now;
            var behaviours = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var b in behaviours.Where(b => b.live && !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            // Only Start and Update run for behaviours here; Unity's player loop also calls
            // FixedUpdate and LateUpdate.
            foreach (var b in behaviours.Where(b => b.live && b.started)) Call(b, "Update");
            DG.Tweening.DOTween.Update(Time.deltaTime);
            foreach (var c in coroutines.ToList())
            {
                if (c.done || !c.owner || !c.owner.gameObject.activeInHierarchy) c.done = true;
                else if (c.lastFrame != frame && now + 1e-5 >= c.resumeAt) Advance(c);
            }
            coroutines.RemoveAll(c => c.done);
            context.RunPosted();
            while (pendingDestroy.Count > 0)
            {
                var batch = pendingDestroy.ToList();
                pendingDestroy.Clear();
                batch.ForEach(DestroyNow);
            }
            if (pendingScene >= 0)
            {
                int index = pendingScene;
                pendingScene = -1;
                objects.Where(o => o.transform.parent == null).ToList().ForEach(DestroyNow);
                SceneManager.buildList[index]();
            }
        }

        /// <summary>Runs frames of length <paramref name="frame"/> for <paramref name="seconds"/>.</summary>
        public static void Run(float seconds, float frame = 1 / 60f)
        {
            for (int i = (int)Math.Round(seconds / frame); i > 0; i--) Step(frame);
        }

        /// <summary>Clears the world, time and time scale.</summary>
        public static void Reset()
        {
            objects.ForEach(o => o.destroyed = true);
            objects.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            pendingScene = -1;
            context.Clear();
            DG.Tweening.DOTween.KillAll();
            InputSystem.InputSystem.enabledActions.Clear();
            now = 0;
            frame = 0;
            Time.time = Time.deltaTime = 0;
            Time.timeScale = 1;
            SynchronizationContext.SetSynchronizationContext(context);
        }

        internal static void Destroy(Object obj)
        {
            if (obj) pendingDestroy.Add(obj);
        }

        private static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                Retire(c);
                return;
            }
            var go = (GameObject)obj;
            go.transform.SetParent(null, true);
            DestroyTree(go);
        }

        private static void DestroyTree(GameObject go)
        {
            go.components.ToList().ForEach(Retire);
            go.transform.children.ToList().ForEach(t => DestroyTree(t.gameObject));
            go.destroyed = true;
            objects.Remove(go);
        }

        private static void Retire(Component c)
        {
            if (c is Behaviour b && b.live)
            {
                b.live = false;
                Call(b, "OnDisable");
            }
            // OnDestroy is called here even for a behaviour that never awoke; Unity calls it only
            // on objects that were once active.
            Call(c, "OnDestroy");
            c.destroyed = true;
        }

        /// <summary>Brings each behaviour of the object and its children in line with its active
        /// state: Awake once the object is active in the hierarchy, OnEnable or OnDisable as it
        /// turns on or off.</summary>
        internal static void Refresh(GameObject go)
        {
            if (go.destroyed) return;
            bool active = go.activeInHierarchy;
            foreach (var b in go.components.OfType<Behaviour>().ToList())
            {
                if (active && !b.awoken)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
                bool live = active && b.enabled && !b.destroyed;
                if (live == b.live) continue;
                b.live = live;
                Call(b, live ? "OnEnable" : "OnDisable");
            }
            go.transform.children.ToList().ForEach(t => Refresh(t.gameObject));
        }

        /// <summary>Calls a message by name, found on the most derived class first, private
        /// included; an exception is logged, as Unity does, and the frame goes on.</summary>
        internal static void Call(Component target, string name, object arg = null)
        {
            var type = target.GetType();
            if (!messages.TryGetValue((type, name), out var method))
            {
                for (var t = type; t != null && method == null; t = t.BaseType)
                    method = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                messages[(type, name)] = method;
            }
            if (method == null) return;
            try
            {
                method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, System.Collections.IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            // A routine is started and run to its first yield even when its owner's object is
            // inactive, and is then dropped at the next Step; Unity refuses to start a coroutine
            // on an inactive object and logs an error.
            Advance(c);
            return c;
        }

        private static void Advance(Coroutine c)
        {
            c.lastFrame = frame;
            try
            {
                c.done = !c.routine.MoveNext();
            }
            catch (Exception e)
            {
                c.done = true;
                Debug.LogException(e);
            }
            // Any yielded value other than WaitForSeconds, including a nested enumerator or
            // another Coroutine, resumes the routine on the next frame here; Unity waits until a
            // yielded coroutine has finished.
            c.resumeAt = c.routine.Current is WaitForSeconds wait ? now + wait.seconds : 0;
        }

        /// <summary>Runs awaits' continuations inside a later frame on the frame thread, as Unity's
        /// main-thread synchronization context does.</summary>
        private sealed class FrameContext : SynchronizationContext
        {
            private readonly ConcurrentQueue<(SendOrPostCallback, object)> posted = new ConcurrentQueue<(SendOrPostCallback, object)>();

            public override void Post(SendOrPostCallback d, object state) => posted.Enqueue((d, state));

            public void RunPosted()
            {
                for (int n = posted.Count; n > 0 && posted.TryDequeue(out var item); n--)
                {
                    try
                    {
                        item.Item1(item.Item2);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }

            public void Clear() => posted.Clear();
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1;
        public static float fixedDeltaTime { get; set; } = 0.02f;
    }
}

// Stands in for the Unity engine: the player loop Unity runs itself (Start, Update, coroutines,
// awaited continuations, end-of-frame destroys and scene loads). Stand-in only: the host and the
// tests drive it through Engine.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> sceneRoots = new List<GameObject>();
        internal static readonly List<GameObject> persistentRoots = new List<GameObject>();
        internal static readonly List<Object> pendingDestroys = new List<Object>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        static readonly FrameContext context = new FrameContext();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Exceptions thrown by Awake, Start, Update, coroutines and awaited code: Unity logs them and goes on.</summary>
        public static List<Exception> Errors { get; } = new List<Exception>();

        /// <summary>The loaded scene's roots, then the DontDestroyOnLoad roots.</summary>
        public static IReadOnlyList<GameObject> Roots => sceneRoots.Concat(persistentRoots).ToList();

        /// <summary>The root object named after the loaded scene ("StartScene", "TrainingScene").</summary>
        public static GameObject SceneRoot => sceneRoots.FirstOrDefault(g => g.name == SceneManager.ActiveSceneName);

        public static void Frame(int count = 1)
        {
            for (int i = 0; i < count; i++)
            {
                RunFrame();
            }
        }

        static void RunFrame()
        {
            // Awaits in the game's scripts come back to the frame loop, as on Unity's main thread.
            SynchronizationContext previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(context);
            try
            {
                Input.BeginFrame();
                context.RunPosted();
                List<MonoBehaviour> scripts = new List<MonoBehaviour>();
                foreach (GameObject root in Roots)
                {
                    CollectScripts(root, scripts);
                }
                foreach (MonoBehaviour script in scripts.Where(s => !s.started && s && s.isActiveAndEnabled))
                {
                    script.started = true;
                    Call(script, "Start");
                }
                foreach (MonoBehaviour script in scripts.Where(s => s.started && s && s.isActiveAndEnabled))
                {
                    Call(script, "Update");
                }
                foreach (var (owner, routine) in coroutines.ToList())
                {
                    if (!owner || !owner.gameObject.activeInHierarchy || !Step(routine))
                    {
                        coroutines.Remove((owner, routine));
                    }
                }
                // End of frame: destroys, then a scene load.
                foreach (Object obj in pendingDestroys.ToList())
                {
                    obj.DestroyNow();
                }
                pendingDestroys.Clear();
                SceneManager.ApplyPendingLoad();
                Input.EndFrame();
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }

        static void CollectScripts(GameObject go, List<MonoBehaviour> scripts)
        {
            scripts.AddRange(go.components.OfType<MonoBehaviour>());
            foreach (Transform child in go.transform.children)
            {
                CollectScripts(child.gameObject, scripts);
            }
        }

        /// <summary>Forgets every object, pending destroy and load, input, quit flag, requested scene and error.</summary>
        public static void Reset()
        {
            foreach (GameObject root in Roots)
            {
                root.MarkDestroyed();
            }
            sceneRoots.Clear();
            persistentRoots.Clear();
            pendingDestroys.Clear();
            coroutines.Clear();
            context.Clear();
            Errors.Clear();
            Input.Reset();
            Application.QuitRequested = false;
            SceneManager.Reset();
        }

        /// <summary>Calls the named parameterless instance method (any visibility, declared on the type or a base), if any.</summary>
        internal static object Call(object target, string methodName)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, methodName), out MethodInfo method))
            {
                for (Type t = type; method is null && t != null; t = t.BaseType)
                {
                    method = t.GetMethod(methodName, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                }
                methods[(type, methodName)] = method;
            }
            try
            {
                return method?.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
                return null;
            }
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (Step(routine))
            {
                coroutines.Add((owner, routine));
            }
        }

        static bool Step(IEnumerator routine)
        {
            try
            {
                return routine.MoveNext();
            }
            catch (Exception e)
            {
                Report(e);
                return false;
            }
        }

        internal static void Report(Exception e)
        {
            Console.Error.WriteLine(e);
            Errors.Add(e);
        }

        /// <summary>Runs what awaited code posts back, at the start of the next frame.</summary>
        sealed class FrameContext : SynchronizationContext
        {
            readonly List<(SendOrPostCallback callback, object state)> posted = new List<(SendOrPostCallback, object)>();

            public override void Post(SendOrPostCallback callback, object state)
            {
                lock (posted)
                    posted.Add((callback, state));
            }

            public override SynchronizationContext CreateCopy() => this;

            internal void RunPosted()
            {
                List<(SendOrPostCallback callback, object state)> batch;
                lock (posted)
                {
                    batch = posted.ToList();
                    posted.Clear();
                }
                foreach (var (callback, state) in batch)
                {
                    try
                    {
                        callback(state);
                    }
                    catch (Exception e)
                    {
                        Report(e);
                    }
                }
            }

            internal void Clear()
            {
                lock (posted)
                    posted.Clear();
            }
        }
    }
}

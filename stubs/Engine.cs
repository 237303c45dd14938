// Stand-in for the game engine (UnityEngine): its frame loop, time, scenes and input. It is no
// rebuild of the engine: the host (the example or a test) drives it through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;

namespace UnityEngine
{
    /// <summary>
    /// The host's side of the stand-in engine: a new world, frames and scene loads. Each frame
    /// runs Start, FixedUpdate on a fixed 0.02 s step of scaled time, Update, InvokeRepeating,
    /// coroutines, LateUpdate, then destroys and scene loads.
    /// </summary>
    public static class Engine
    {
        const float FrameTime = 0.02f;
        const float FixedStep = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Repeat> invokes = new List<Repeat>();
        static readonly List<GameObject> doomed = new List<GameObject>();
        static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static int pendingScene = -1;
        internal static double time;
        static double fixedAccumulator;
        static int frame;

        /// <summary>
        /// Empties the world: no objects, time at 0 and running, no saved preferences, keys or axes.
        /// </summary>
        public static void Reset()
        {
            Unload();
            doomed.Clear();
            pendingScene = -1;
            time = fixedAccumulator = 0;
            Time.timeScale = 1f;
            AudioListener.pause = false;
            Application.loadedLevel = 0;
            Application.quitAsked = false;
            Application.platform = RuntimePlatform.LinuxPlayer;
            PlayerPrefs.values.Clear();
            Input.held.Clear();
            Input.pressed.Clear();
            CrossPlatformInputManager.axes.Clear();
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                Frame();
            }
        }

        /// <summary>
        /// Steps frames until done answers true or the seconds of frames have passed.
        /// </summary>
        public static bool StepUntil(Func<bool> done, float seconds = 30f)
        {
            for (int i = 0; i < seconds / FrameTime && !done(); i++)
            {
                Frame();
            }
            return done();
        }

        static void Frame()
        {
            frame++;
            float delta = FrameTime * Time.timeScale;
            time += delta;
            RunStarts();

            fixedAccumulator += delta;
            Time.deltaTime = FixedStep;
            while (fixedAccumulator >= FixedStep - 1e-6)
            {
                fixedAccumulator -= FixedStep;
                Send("FixedUpdate");
            }

            Time.deltaTime = Time.smoothDeltaTime = delta;
            Send("Update");
            // Invokes run on scaled time: none is due while the game is paused.
            if (Time.timeScale > 0f)
            {
                foreach (Repeat repeat in invokes.ToList())
                {
                    if (invokes.Contains(repeat) && time >= repeat.next - 1e-6)
                    {
                        repeat.next += repeat.rate;
                        Call(repeat.owner, repeat.method);
                    }
                }
            }
            foreach (Routine routine in routines.ToList())
            {
                if (routines.Contains(routine) && routine.Ready())
                {
                    Advance(routine);
                }
            }
            Send("LateUpdate");
            EndFrame();
        }

        static void EndFrame()
        {
            foreach (GameObject obj in doomed.ToList())
            {
                foreach (GameObject gone in objects.Where(o => o.IsUnder(obj)).ToList())
                {
                    gone.destroyed = true;
                    objects.Remove(gone);
                }
            }
            doomed.Clear();
            Forget();
            Input.pressed.Clear();

            foreach (AsyncOperation op in loads.ToList())
            {
                // Progress rises to 0.9 in three frames and stays there a frame before the load.
                if (++op.frames <= 4)
                {
                    op.progress = Math.Min(0.9f, op.frames * 0.3f);
                }
                else
                {
                    loads.Remove(op);
                    op.progress = 1f;
                    op.isDone = true;
                    pendingScene = op.scene;
                }
            }

            if (pendingScene >= 0)
            {
                int scene = pendingScene;
                pendingScene = -1;
                Unload();
                Application.loadedLevel = scene;
                SceneManager.Build(scene);
            }
        }

        /// <summary>
        /// Unloads the scene: OnDisable on the active behaviours, then every object destroyed.
        /// </summary>
        static void Unload()
        {
            foreach (MonoBehaviour behaviour in Active<MonoBehaviour>())
            {
                Call(behaviour, "OnDisable");
            }
            foreach (GameObject obj in objects)
            {
                obj.destroyed = true;
            }
            objects.Clear();
            routines.Clear();
            invokes.Clear();
            loads.Clear();
        }

        static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (MonoBehaviour behaviour in Active<MonoBehaviour>().Where(b => !b.started).ToList())
                {
                    behaviour.started = any = true;
                    Call(behaviour, "Start");
                }
            }
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour behaviour in Active<MonoBehaviour>().ToList())
            {
                if (behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    Call(behaviour, message);
                }
            }
        }

        internal static T[] Active<T>() where T : class
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
        }

        /// <summary>
        /// Calls a message method by name, as the engine does, when the behaviour's class has one.
        /// </summary>
        internal static void Call(MonoBehaviour behaviour, string name, params object[] args)
        {
            Type type = behaviour.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[(type, name)] = method;
            }
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Advance(routine);
            return new Coroutine();
        }

        static void Advance(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            routine.frame = frame;
            routine.until = routine.body.Current is WaitForSeconds wait ? time + wait.seconds : 0;
            routine.op = routine.body.Current as AsyncOperation;
        }

        internal static void Repeat(MonoBehaviour owner, string method, float delay, float rate)
        {
            if (!owner.gameObject.destroyed)
            {
                invokes.Add(new Repeat { owner = owner, method = method, next = time + delay, rate = rate });
            }
        }

        internal static void CancelInvoke(MonoBehaviour owner)
        {
            invokes.RemoveAll(r => r.owner == owner);
        }

        /// <summary>
        /// Stops the coroutines of objects that are no longer active and the invokes of destroyed ones.
        /// </summary>
        internal static void Forget()
        {
            routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
            invokes.RemoveAll(r => r.owner.gameObject.destroyed);
        }

        internal static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                doomed.Add(gameObject);
            }
        }

        internal static AsyncOperation LoadAsync(int scene)
        {
            AsyncOperation op = new AsyncOperation { scene = scene };
            loads.Add(op);
            return op;
        }

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public double until;
            public AsyncOperation op;

            public bool Ready()
            {
                return frame < Engine.frame && time >= until - 1e-6 && (op == null || op.isDone);
            }
        }
    }

    class Repeat
    {
        public MonoBehaviour owner;
        public string method;
        public double next;
        public float rate;
    }

    public class Coroutine
    {
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AsyncOperation
    {
        internal int scene;
        internal int frames;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float smoothDeltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        /// <summary>What the host runs on; LevelSelect's Back key needs Android.</summary>
        public static RuntimePlatform platform { get; set; }
        /// <summary>Set by Quit: this stand-in records that quitting was asked.</summary>
        public static bool quitAsked { get; internal set; }

        /// <summary>
        /// Loads the scene at the end of this frame.
        /// </summary>
        public static void LoadLevel(int index)
        {
            Engine.pendingScene = index;
        }

        public static AsyncOperation LoadLevelAsync(int index)
        {
            return Engine.LoadAsync(index);
        }

        public static void Quit()
        {
            quitAsked = true;
        }
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

        /// <summary>True during the frame after the host pressed the key.</summary>
        public static bool GetKeyDown(KeyCode key)
        {
            return pressed.Contains(key);
        }

        /// <summary>The host holds a key down or lets it go.</summary>
        public static void SetKey(KeyCode key, bool down)
        {
            if (down && held.Add(key))
            {
                pressed.Add(key);
            }
            else if (!down)
            {
                held.Remove(key);
            }
        }
    }

    /// <summary>
    /// Saved values, kept in memory for the run.
    /// </summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine("  log: " + message);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Holds the host's builder of each scene's objects, in place of the engine's scene files.
    /// </summary>
    public static class SceneManager
    {
        static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();

        public static void Register(int index, Action build)
        {
            builders[index] = build;
        }

        internal static void Build(int index)
        {
            if (builders.TryGetValue(index, out Action build))
            {
                build();
            }
        }
    }
}

// Stand-in for Unity's engine (UnityEngine): scripts, coroutines, time and the frame loop. The
// host program (example/) builds the scene and calls Engine.Frame once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool Awoken;
        internal bool Started;
        internal bool EnabledNotified;
        internal List<Coroutine> Coroutines = new List<Coroutine>();

        internal override void ResetEngineState()
        {
            base.ResetEngineState();
            Awoken = false;
            Started = false;
            EnabledNotified = false;
            Coroutines = new List<Coroutine>();
        }

        /// <summary>
        /// Runs the routine up to its first yield now, and the rest in later frames.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            var routine = (value == null ? Engine.Send(this, methodName) : Engine.Send(this, methodName, value)) as IEnumerator;
            return routine == null ? null : Engine.StartCoroutine(this, routine, methodName);
        }

        /// <summary>
        /// Stops the coroutines that were started by this method name.
        /// </summary>
        public void StopCoroutine(string methodName)
        {
            Coroutines.RemoveAll(c => c.MethodName == methodName);
        }

        public void StopAllCoroutines()
        {
            Coroutines.Clear();
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator Routine;
        internal string MethodName;
        internal bool Done;
        internal int ResumeFrame;
        internal float ResumeTime;
        internal bool AtEndOfFrame;
        internal Coroutine WaitingFor;
    }

    /// <summary>
    /// Waits this many seconds of scaled game time.
    /// </summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public static class Time
    {
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static float scale = 1;

        /// <summary>
        /// Scaled seconds of this frame, or the fixed step inside FixedUpdate.
        /// </summary>
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// Seconds of this frame, whatever the time scale.
        /// </summary>
        internal static float realDeltaTime { get; set; }
        public static float time { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        internal static int frameCount { get; set; }

        /// <summary>
        /// 0 pauses game time: deltaTime is then 0 and no fixed step runs.
        /// </summary>
        public static float timeScale
        {
            get { return scale; }
            set { scale = value; }
        }

        public static float realtimeSinceStartup
        {
            get { return (float)clock.Elapsed.TotalSeconds; }
        }
    }

    /// <summary>
    /// The frame loop, for the host: Frame runs one frame. Application.LoadLevel and
    /// Application.Quit are carried out at the end of the frame that asked for them.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
        static readonly List<Action> answers = new List<Action>();
        static float fixedTimeAccumulated;
        static int levelRequested = -1;

        /// <summary>
        /// Called with the level's index when the game asks to load a level; the old scene is
        /// already destroyed, and the host builds the new one.
        /// </summary>
        public static Action<int> OnLoadLevel;

        /// <summary>
        /// Set once Application.Quit has run OnApplicationQuit; the host then stops.
        /// </summary>
        public static bool HasQuit { get; private set; }
        internal static bool QuitRequested;
        internal static int LoadedLevel;

        /// <summary>
        /// Every object of the scene, active or not, in creation order.
        /// </summary>
        public static IEnumerable<GameObject> SceneObjects
        {
            get { return Objects.ToList(); }
        }

        /// <summary>
        /// Takes an object and its children out of the scene, as an asset that Instantiate
        /// copies into the scene: it gets no messages and no lookup finds it.
        /// </summary>
        public static void MakePrefab(GameObject prefab)
        {
            foreach (Transform t in prefab.transform.SelfAndDescendants())
                Objects.Remove(t.gameObject);
        }

        internal static void RequestLevel(int index)
        {
            levelRequested = index;
        }

        /// <summary>
        /// Runs the action at the start of the next frame: a service's stand-in answers so, after
        /// the call has returned, as the service would.
        /// </summary>
        internal static void AnswerNextFrame(Action answer)
        {
            lock (answers)
                answers.Add(answer);
        }

        /// <summary>
        /// Services' answers, Start, fixed steps (FixedUpdate, then physics contacts), Update,
        /// coroutines, LateUpdate, visibility, end-of-frame coroutines, then deferred destroys.
        /// </summary>
        public static void Frame(float secondsElapsed)
        {
            Time.frameCount++;
            Time.realDeltaTime = secondsElapsed;
            Time.deltaTime = secondsElapsed * Time.timeScale;
            Time.time += Time.deltaTime;

            List<Action> due;
            lock (answers)
            {
                due = answers.ToList();
                answers.Clear();
            }
            foreach (Action answer in due)
                answer();

            foreach (MonoBehaviour behaviour in LiveBehaviours().Where(b => !b.Started).ToList())
            {
                if (!IsLive(behaviour) || behaviour.Started)
                    continue;
                behaviour.Started = true;
                var routine = Send(behaviour, "Start") as IEnumerator;
                if (routine != null)
                    StartCoroutine(behaviour, routine, null);
            }

            float frameDelta = Time.deltaTime;
            fixedTimeAccumulated += frameDelta;
            while (Time.timeScale > 0 && fixedTimeAccumulated >= Time.fixedDeltaTime)
            {
                fixedTimeAccumulated -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                SendToStarted("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
            }
            Time.deltaTime = frameDelta;

            SendToStarted("Update");
            foreach (MonoBehaviour behaviour in ActiveBehaviours())
                RunCoroutines(behaviour, false);
            SendToStarted("LateUpdate");
            Renderer.UpdateVisibility();
            foreach (MonoBehaviour behaviour in ActiveBehaviours())
                RunCoroutines(behaviour, true);

            foreach (var pending in pendingDestroys.Where(p => p.Value <= Time.time).ToList())
            {
                pendingDestroys.Remove(pending);
                pending.Key.DestroyNow();
            }

            if (QuitRequested && !HasQuit)
            {
                foreach (MonoBehaviour behaviour in LiveBehaviours().ToList())
                    Send(behaviour, "OnApplicationQuit");
                HasQuit = true;
            }
            else if (levelRequested >= 0)
            {
                int level = levelRequested;
                levelRequested = -1;
                foreach (GameObject o in Objects.Where(o => o.transform.parent == null).ToList())
                    o.DestroyNow();
                pendingDestroys.Clear();
                LoadedLevel = level;
                if (OnLoadLevel != null)
                    OnLoadLevel(level);
            }
        }

        static IEnumerable<MonoBehaviour> LiveBehaviours()
        {
            return Objects.ToList().SelectMany(o => o.Components).OfType<MonoBehaviour>().Where(IsLive);
        }

        /// <summary>
        /// Scripts of active objects, enabled or not: their coroutines run.
        /// </summary>
        static List<MonoBehaviour> ActiveBehaviours()
        {
            return Objects.ToList().SelectMany(o => o.Components).OfType<MonoBehaviour>()
                .Where(b => b && b.Awoken && b.gameObject.activeInHierarchy).ToList();
        }

        static bool IsLive(MonoBehaviour behaviour)
        {
            return behaviour && behaviour.enabled && behaviour.Awoken && behaviour.gameObject.activeInHierarchy;
        }

        static void SendToStarted(string message)
        {
            foreach (MonoBehaviour behaviour in LiveBehaviours().Where(b => b.Started).ToList())
                if (IsLive(behaviour))
                    Send(behaviour, message);
        }

        /// <summary>
        /// Sends to every script of an active object, enabled or not.
        /// </summary>
        internal static void SendToObject(GameObject target, string message, object argument)
        {
            foreach (MonoBehaviour behaviour in target.Components.OfType<MonoBehaviour>().ToList())
                if (behaviour && behaviour.Awoken && behaviour.gameObject.activeInHierarchy)
                    Send(behaviour, message, argument);
        }

        internal static void ScheduleDestroy(Object obj, float seconds)
        {
            pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + seconds));
        }

        /// <summary>
        /// Calls the named method, public or not, of the most derived class that declares it,
        /// with as many of the arguments as it takes. Returns its result, or null when there is
        /// no such method. An exception in it is printed, as the engine does, and not rethrown.
        /// </summary>
        internal static object Send(object target, string message, params object[] args)
        {
            MethodInfo method = FindMethod(target.GetType(), message, args.Length);
            if (method == null)
                return null;
            try
            {
                return method.Invoke(target, args.Take(method.GetParameters().Length).ToArray());
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine("Exception in " + target.GetType().Name + "." + message + ": " + e.InnerException);
                return null;
            }
        }

        static MethodInfo FindMethod(Type type, string name, int argumentCount)
        {
            var key = new KeyValuePair<Type, string>(type, name + "/" + argumentCount);
            MethodInfo found;
            if (methods.TryGetValue(key, out found))
                return found;
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= argumentCount);
                if (found != null)
                    break;
            }
            methods[key] = found;
            return found;
        }

        /// <summary>
        /// Unity gives every serialized field a value: a serializable class an instance, a
        /// string "", an array or list an empty one.
        /// </summary>
        internal static void InitSerializedFields(object target)
        {
            foreach (FieldInfo field in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                if (field.GetValue(target) != null || field.IsInitOnly)
                    continue;
                Type type = field.FieldType;
                if (type == typeof(string))
                    field.SetValue(target, "");
                else if (type.IsArray)
                    field.SetValue(target, Array.CreateInstance(type.GetElementType(), 0));
                else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                    field.SetValue(target, Activator.CreateInstance(type));
                else if (type.IsClass && !type.IsAbstract && type.IsSerializable && !typeof(Object).IsAssignableFrom(type)
                    && !typeof(Delegate).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
                    field.SetValue(target, Activator.CreateInstance(type));
            }
        }

        internal static void OnComponentAdded(Component component)
        {
            if (Objects.Contains(component.gameObject))
                RefreshComponent(component);
        }

        internal static void RefreshTree(GameObject root)
        {
            if (!Objects.Contains(root))
                return;
            foreach (Transform t in root.transform.SelfAndDescendants())
                foreach (Component component in t.gameObject.Components.ToList())
                    RefreshComponent(component);
        }

        /// <summary>
        /// Awake the first time the object is active, then OnEnable or OnDisable as the script
        /// becomes live or stops being; an inactive object's coroutines stop.
        /// </summary>
        internal static void RefreshComponent(Component component)
        {
            var behaviour = component as MonoBehaviour;
            if (!behaviour)
                return;
            bool active = behaviour.gameObject.activeInHierarchy;
            if (active && !behaviour.Awoken)
            {
                behaviour.Awoken = true;
                Send(behaviour, "Awake");
            }
            if (!behaviour)
                return;
            active = behaviour.gameObject.activeInHierarchy;
            bool live = active && behaviour.enabled && behaviour.Awoken;
            if (live && !behaviour.EnabledNotified)
            {
                behaviour.EnabledNotified = true;
                Send(behaviour, "OnEnable");
            }
            else if (!live && behaviour.EnabledNotified)
            {
                behaviour.EnabledNotified = false;
                Send(behaviour, "OnDisable");
            }
            if (!active)
                behaviour.Coroutines.Clear();
        }

        internal static void OnComponentDestroyed(Component component)
        {
            var behaviour = component as MonoBehaviour;
            if (behaviour == null)
                return;
            if (behaviour.EnabledNotified)
            {
                behaviour.EnabledNotified = false;
                Send(behaviour, "OnDisable");
            }
            if (behaviour.Awoken)
                Send(behaviour, "OnDestroy");
            behaviour.Coroutines.Clear();
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var coroutine = new Coroutine { Routine = routine, MethodName = methodName };
            owner.Coroutines.Add(coroutine);
            Advance(owner, coroutine);
            return coroutine;
        }

        static void RunCoroutines(MonoBehaviour owner, bool endOfFrame)
        {
            foreach (Coroutine coroutine in owner.Coroutines.ToList())
            {
                if (!owner || !owner.gameObject.activeInHierarchy)
                    return;
                if (coroutine.Done || !owner.Coroutines.Contains(coroutine) || coroutine.AtEndOfFrame != endOfFrame)
                    continue;
                if (Time.frameCount < coroutine.ResumeFrame || Time.time < coroutine.ResumeTime
                    || (coroutine.WaitingFor != null && !coroutine.WaitingFor.Done))
                    continue;
                Advance(owner, coroutine);
            }
        }

        static void Advance(MonoBehaviour owner, Coroutine coroutine)
        {
            bool more;
            try
            {
                more = coroutine.Routine.MoveNext();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("Exception in coroutine of " + owner.GetType().Name + ": " + e);
                more = false;
            }
            if (!more)
            {
                coroutine.Done = true;
                owner.Coroutines.Remove(coroutine);
                return;
            }
            object current = coroutine.Routine.Current;
            coroutine.AtEndOfFrame = current is WaitForEndOfFrame;
            coroutine.ResumeFrame = coroutine.AtEndOfFrame ? Time.frameCount : Time.frameCount + 1;
            coroutine.ResumeTime = current is WaitForSeconds ? Time.time + ((WaitForSeconds)current).Seconds : 0;
            coroutine.WaitingFor = current as Coroutine;
        }
    }
}

// Stand-in for the Unity player loop, written for this project: it runs the scripts' messages,
// coroutines, invokes, physics steps and destroys frame by frame, and copies objects for
// Instantiate. The start (example/) and the tests drive it through Engine.Frame, Run, DestroyPending
// and Reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Unscaled seconds of one frame.</summary>
        public static float FrameTime = 0.02f;

        /// <summary>Exceptions the scripts threw; the frame goes on after each, as Unity's does.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        /// <summary>Runs once a frame after the Update messages (the tween stand-in hooks in here).</summary>
        internal static event Action Updated;
        internal static event Action Resetting;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        private static float fixedTimeLeft;
        private static bool endOfFrame;

        internal class Invocation
        {
            public MonoBehaviour owner;
            public MethodInfo method;
            public float at;
        }

        /// <summary>Destroys every object and resets time, input and the other engine state.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                go.destroyed = true;
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                }
            }
            objects.Clear();
            pendingDestroy.Clear();
            coroutines.Clear();
            invokes.Clear();
            behaviours.Clear();
            Exceptions.Clear();
            fixedTimeLeft = 0;
            Time.Reset();
            Input.Reset();
            GUI.clicked.Clear();
            Resources.prefabs.Clear();
            Physics.Reset();
            Resetting?.Invoke();
        }

        /// <summary>Runs frames for that many unscaled seconds.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames; i++)
            {
                Frame();
            }
        }

        /// <summary>
        /// One frame: Start, FixedUpdate with the physics step (0.02 s of scaled time each), Update,
        /// invokes, coroutines, LateUpdate, OnGUI, WaitForEndOfFrame, then pending destroys.
        /// </summary>
        public static void Frame()
        {
            Time.BeginFrame(FrameTime);
            RunStarts();
            fixedTimeLeft += Time.deltaTime;
            while (fixedTimeLeft >= Time.fixedDeltaTime - 1e-5f)
            {
                fixedTimeLeft -= Time.fixedDeltaTime;
                Time.inFixedStep = true;
                Send("FixedUpdate", null);
                Physics.Step(Time.fixedDeltaTime);
                Time.inFixedStep = false;
            }
            RunStarts();
            Send("Update", null);
            foreach (Invocation invocation in invokes.ToArray())
            {
                if (Time.time >= invocation.at)
                {
                    invokes.Remove(invocation);
                    if (invocation.owner != null)
                    {
                        Call(invocation.owner, invocation.method, null);
                    }
                }
            }
            ResumeCoroutines(false);
            Updated?.Invoke();
            Send("LateUpdate", null);
            Send("OnGUI", null);
            GUI.clicked.Clear();
            ResumeCoroutines(true);
            Input.EndFrame();
            DestroyPending();
            Time.frameCount++;
        }

        /// <summary>
        /// Carries out the destroys asked for so far, as the end of a frame does. The start calls it
        /// after each command, as a click handled in Unity's Update is followed by that frame's end.
        /// </summary>
        public static void DestroyPending()
        {
            foreach (Object obj in pendingDestroy.ToArray())
            {
                DestroyNow(obj);
            }
            pendingDestroy.Clear();
        }

        private static void RunStarts()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (!mb.started && mb.onEnabled && !mb.destroyed)
                {
                    mb.started = true;
                    Call(mb, "Start", null);
                }
            }
        }

        private static void Send(string message, object argument)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
            {
                if (mb.started && mb.onEnabled && !mb.destroyed)
                {
                    Call(mb, message, argument);
                }
            }
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + "." + name;
            MethodInfo found;
            if (!methods.TryGetValue(key, out found))
            {
                for (Type t = type; found == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name && found == null)
                        {
                            found = m;
                        }
                    }
                }
                methods[key] = found;
            }
            return found;
        }

        internal static void Call(MonoBehaviour mb, string message, object argument)
        {
            MethodInfo method = FindMethod(mb.GetType(), message);
            if (method != null)
            {
                Call(mb, method, argument);
            }
        }

        private static void Call(MonoBehaviour mb, MethodInfo method, object argument)
        {
            try
            {
                method.Invoke(mb, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Exceptions.Add(e.InnerException);
                Debug.Log("Exception in " + mb.GetType().Name + "." + method.Name + ": " + e.InnerException);
            }
        }

        /// <summary>Awake once, then OnEnable, for a behaviour that becomes active.</summary>
        internal static void Activate(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || mb.destroyed)
            {
                return;
            }
            if (!mb.awoken)
            {
                mb.awoken = true;
                behaviours.Add(mb);
                Call(mb, "Awake", null);
            }
            if (mb.enabled && !mb.onEnabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
            {
                mb.onEnabled = true;
                Call(mb, "OnEnable", null);
            }
        }

        internal static void Deactivate(MonoBehaviour mb)
        {
            if (mb.onEnabled)
            {
                mb.onEnabled = false;
                Call(mb, "OnDisable", null);
            }
        }

        /// <summary>Sends Awake/OnEnable or OnDisable through the part of the hierarchy that changed.</summary>
        internal static void ActivationChanged(GameObject go, bool active)
        {
            if (active && !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    if (active)
                    {
                        Activate(mb);
                    }
                    else
                    {
                        Deactivate(mb);
                        foreach (Coroutine routine in coroutines)
                        {
                            if (routine.owner == mb)
                            {
                                routine.done = true;
                            }
                        }
                    }
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.activeSelf && !child.destroyed)
                {
                    ActivationChanged(child.gameObject, active);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go != null)
            {
                if (go.activeInHierarchy)
                {
                    ActivationChanged(go, false);
                }
                SendDestroy(go);
                if (go.transform.parent != null)
                {
                    go.transform.parent.children.Remove(go.transform);
                }
                MarkDestroyed(go);
                return;
            }
            Component c = (Component)obj;
            if (c is MonoBehaviour mb)
            {
                Deactivate(mb);
                if (mb.awoken)
                {
                    Call(mb, "OnDestroy", null);
                }
            }
            c.destroyed = true;
            c.gameObject.components.Remove(c);
            behaviours.Remove(c as MonoBehaviour);
        }

        private static void SendDestroy(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && mb.awoken)
                {
                    Call(mb, "OnDestroy", null);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                SendDestroy(child.gameObject);
            }
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component c in go.components)
            {
                c.destroyed = true;
                behaviours.Remove(c as MonoBehaviour);
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                MarkDestroyed(child.gameObject);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine { owner = owner, methodName = methodName, routine = routine };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        /// <summary>Runs the coroutine up to its next yield.</summary>
        private static void Advance(Coroutine c)
        {
            bool moved;
            try
            {
                moved = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Exceptions.Add(e);
                Debug.Log("Exception in coroutine of " + c.owner.GetType().Name + ": " + e);
                moved = false;
            }
            if (!moved || c.done)
            {
                c.done = true;
                coroutines.Remove(c);
                return;
            }
            object yielded = c.routine.Current;
            c.waitingFor = yielded;
            c.waitFrame = Time.frameCount;
            c.waitEnd = endOfFrame;
            c.resumeAt = yielded is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        }

        private static void ResumeCoroutines(bool atEndOfFrame)
        {
            endOfFrame = atEndOfFrame;
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done || c.owner == null)
                {
                    coroutines.Remove(c);
                    continue;
                }
                object w = c.waitingFor;
                bool ready;
                if (w is WaitForEndOfFrame)
                {
                    ready = atEndOfFrame && (c.waitFrame < Time.frameCount || !c.waitEnd);
                }
                else if (atEndOfFrame || c.waitFrame == Time.frameCount)
                {
                    ready = false;
                }
                else if (w is WaitForSeconds)
                {
                    ready = Time.time >= c.resumeAt;
                }
                else if (w is CustomYieldInstruction custom)
                {
                    ready = !custom.keepWaiting;
                }
                else
                {
                    // A yielded Coroutine, IEnumerator or any other value resumes on the next
                    // frame here. Unity instead waits until a yielded Coroutine or nested
                    // enumerator has finished.
                    ready = true;
                }
                if (ready)
                {
                    Advance(c);
                }
            }
            endOfFrame = false;
        }

        /// <summary>
        /// Instantiate: copies the hierarchy and each component's public and [SerializeField]
        /// fields, pointing references into the copied hierarchy at their copies. An active copy
        /// gets Awake and OnEnable before this returns.
        /// </summary>
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original is Component comp ? comp.gameObject : (GameObject)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, null, map);
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = position ?? source.transform.position;
            copy.transform.localRotation = rotation ?? source.transform.rotation;
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component from)
                {
                    CopyFields(from, pair.Value, from.GetType(), map);
                }
            }
            if (copy.activeSelf)
            {
                ActivationChanged(copy, true);
            }
            return map[original];
        }

        private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = source.transform is RectTransform ? new GameObject(source.name, typeof(RectTransform)) : new GameObject(source.name);
            if (!source.activeSelf)
            {
                copy.SetActive(false);
            }
            copy.layer = source.layer;
            copy.tag = source.tag;
            copy.transform.parentTransform = parent;
            if (parent != null)
            {
                parent.children.Add(copy.transform);
            }
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (!(c is Transform) && !c.destroyed)
                {
                    Component made = (Component)Activator.CreateInstance(c.GetType());
                    made.gameObject = copy;
                    copy.components.Add(made);
                    map[c] = made;
                }
            }
            foreach (Transform child in source.transform.children)
            {
                CopyTree(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        private static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map)
        {
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Public fields marked [NonSerialized] are copied too, unlike Unity's
                    // Instantiate, which leaves them out.
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                    {
                        f.SetValue(to, CopyValue(f.GetValue(from), map));
                    }
                }
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType)
            {
                return value;
            }
            if (value is Object obj)
            {
                Object mapped;
                return map.TryGetValue(obj, out mapped) ? mapped : obj;
            }
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(CopyValue(item, map));
                }
                return copy;
            }
            if (value.GetType().IsDefined(typeof(SerializableAttribute), false))
            {
                object copy = Activator.CreateInstance(value.GetType());
                CopyFields(value, copy, value.GetType(), map);
                return copy;
            }
            // Other references, such as an instance of a class without [Serializable] or a
            // Dictionary, are shared between original and copy here. Unity does not copy fields of
            // types it cannot serialize.
            return value;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string methodName;
        internal IEnumerator routine;
        internal object waitingFor;
        internal int waitFrame;
        internal bool waitEnd;
        internal float resumeAt;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>A yield that resumes its coroutine once keepWaiting is false.</summary>
    public abstract class CustomYieldInstruction
    {
        /// <summary>
        /// Only keepWaiting is declared here. Unity's CustomYieldInstruction also implements
        /// IEnumerator, with MoveNext returning keepWaiting, so in this stub it cannot be stepped
        /// by hand.
        /// </summary>
        public abstract bool keepWaiting { get; }
    }

    public static class Time
    {
        public static float deltaTime
        {
            get { return inFixedStep ? fixedDeltaTime : frameDeltaTime; }
        }

        public static float unscaledDeltaTime { get; private set; }
        /// <summary>
        /// time moves once a frame and stays put through the FixedUpdate steps. In Unity, Time.time
        /// read inside FixedUpdate gives Time.fixedTime.
        /// </summary>
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1f;
        public static int frameCount { get; internal set; }
        internal static bool inFixedStep;
        private static float frameDeltaTime;

        internal static void BeginFrame(float unscaled)
        {
            unscaledDeltaTime = unscaled;
            unscaledTime += unscaled;
            frameDeltaTime = unscaled * timeScale;
            time += frameDeltaTime;
        }

        internal static void Reset()
        {
            time = unscaledTime = frameDeltaTime = unscaledDeltaTime = 0;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
            frameCount = 0;
            inFixedStep = false;
        }
    }
}

// Stand-in for the Unity engine's player loop: scenes, frames, messages, coroutines and destroys.
// Engine is the host's hook: it registers the scenes' builders, loads the first scene and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 30;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static bool building;
        static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static int frame, pendingLoad = -1;
        static AsyncOperation pendingOperation;

        /// <summary>The live GameObjects of the loaded scenes, in the order they were made.</summary>
        public static IReadOnlyList<GameObject> Objects { get { return objects; } }
        public static bool QuitRequested { get; internal set; }

        /// <summary>Forgets every scene and object, for a new game.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
                DestroyNow(go);
            scenes.Clear();
            doomed.Clear();
            routines.Clear();
            frame = 0;
            pendingLoad = -1;
            Time.time = Time.deltaTime = 0;
            QuitRequested = false;
            Input.Clear();
        }

        /// <summary>Registers a scene in build order; its builder makes the scene's objects.</summary>
        public static void AddScene(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }

        public static void LoadFirst(string name) { Load(scenes.FindIndex(s => s.Key == name)); }

        /// <summary>A GameObject kept out of every scene, for Instantiate.</summary>
        public static GameObject Prefab(string name) { return new GameObject(name, true); }

        public static void Frame()
        {
            frame++;
            Time.deltaTime = FrameTime;
            Time.time = frame * FrameTime;
            foreach (NavMeshAgent agent in Live<NavMeshAgent>())
                agent.Walk(FrameTime);
            foreach (CharacterController controller in Live<CharacterController>())
                controller.TouchTriggers();
            foreach (MonoBehaviour b in Live<MonoBehaviour>())
                if (b.awoken && !b.started && b.enabled)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            foreach (MonoBehaviour b in Live<MonoBehaviour>())
                if (b.started && b.enabled)
                    Send(b, "Update");
            foreach (Routine r in routines.ToArray())
                if (r.owner.destroyed)
                    routines.Remove(r);
                else if (r.frame < frame && Time.time >= r.until - 1e-4f && (r.load == null || r.load.isDone))
                    Step(r);
            foreach (Object obj in doomed.ToArray())
                if (obj is GameObject go)
                    DestroyNow(go);
                else if (obj is Component c)
                {
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                }
            doomed.Clear();
            if (pendingLoad >= 0)
                Load(pendingLoad);
            Input.Clear();
        }

        internal static List<T> Live<T>() { return objects.SelectMany(o => o.components.OfType<T>()).ToList(); }

        internal static void DestroyLater(Object obj)
        {
            if (!ReferenceEquals(obj, null))
                doomed.Add(obj);
        }

        static void DestroyNow(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components)
                c.destroyed = true;
            objects.Remove(go);
            foreach (GameObject child in objects.Where(o => ReferenceEquals(o.transform.parent, go.transform)).ToList())
                DestroyNow(child);
        }

        internal static GameObject Instantiate(GameObject original)
        {
            GameObject clone = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
            clone.transform.position = original.transform.position;
            clone.transform.rotation = original.transform.rotation;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                Component copy = (Component)c.Copy();
                copy.gameObject = clone;
                if (copy is MonoBehaviour m)
                    m.awoken = m.started = false;
                clone.components.Add(copy);
            }
            foreach (MonoBehaviour b in clone.GetComponents<MonoBehaviour>())
                Awaken(b);
            return clone;
        }

        internal static void RequestLoad(string name)
        {
            int index = scenes.FindIndex(s => s.Key == name);
            if (index < 0)
                Console.WriteLine("no scene " + name);
            else
                pendingLoad = index;
        }

        internal static void RequestLoad(int index) { pendingLoad = index; }

        internal static AsyncOperation RequestLoadAsync(int index)
        {
            RequestLoad(index);
            return pendingOperation = new AsyncOperation();
        }

        internal static int SceneIndex(string name) { return scenes.FindIndex(s => s.Key == name); }

        static void Load(int index)
        {
            pendingLoad = -1;
            foreach (GameObject go in objects.ToArray())
                if (!go.kept)
                    DestroyNow(go);
            Application.loadedLevelName = scenes[index].Key;
            Console.WriteLine("scene: " + scenes[index].Key);
            building = true;
            try { scenes[index].Value(); }
            finally { building = false; }
            foreach (MonoBehaviour b in Live<MonoBehaviour>())
                Awaken(b);
            foreach (MonoBehaviour b in Live<MonoBehaviour>())
                Send(b, "OnLevelWasLoaded", index);
            if (pendingOperation != null)
                pendingOperation.isDone = true;
            pendingOperation = null;
        }

        internal static void Awaken(MonoBehaviour b)
        {
            if (b.awoken)
                return;
            b.awoken = true;
            Send(b, "Awake");
        }

        /// <summary>Sends a message to every behaviour of the object.</summary>
        internal static void SendAll(GameObject go, string message, object arg)
        {
            foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
                Send(b, message, arg);
        }

        /// <summary>Calls the message by name, private ones too, the most derived first.</summary>
        static object Send(MonoBehaviour b, string message, params object[] args)
        {
            MethodInfo method = Method(b.GetType(), message, args.Length);
            try { return method?.Invoke(b, args); }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException, b.GetType().Name + "." + message);
                return null;
            }
        }

        /// <summary>Prints an exception a script threw and goes on, as Unity's player does.</summary>
        public static void Report(Exception e, string where)
        {
            Console.WriteLine("exception: " + e.GetType().Name + ": " + e.Message + " (" + where + ")");
        }

        static MethodInfo Method(Type type, string name, int argCount)
        {
            if (messages.TryGetValue((type, name), out MethodInfo found))
                return found;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argCount);
            return messages[(type, name)] = found;
        }

        sealed class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public float until;
            public AsyncOperation load;
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Step(r);
            return new Coroutine();
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, string name, params object[] args)
        {
            return StartRoutine(owner, (IEnumerator)Send(owner, name, args));
        }

        /// <summary>Runs the body to its next yield, and notes what it waits for.</summary>
        static void Step(Routine r)
        {
            bool more;
            try { more = r.body != null && r.body.MoveNext(); }
            catch (Exception e)
            {
                Report(e, "coroutine of " + r.owner.GetType().Name);
                more = false;
            }
            if (!more)
            {
                routines.Remove(r);
                return;
            }
            r.frame = frame;
            r.until = r.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
            r.load = r.body.Current as AsyncOperation;
        }
    }
}

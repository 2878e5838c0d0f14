// Stand-in for the Unity engine: objects, GameObjects and components. It renders nothing.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string ownName;
        internal bool destroyed;

        public virtual string name { get { return ownName; } set { ownName = value; } }

        /// <summary>A destroyed object compares equal to null, as in Unity.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null), bNull = ReferenceEquals(b, null);
            if (aNull || bNull)
                return (aNull || a.destroyed) && (bNull || b.destroyed);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o && this == o; }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static void Destroy(Object obj) { Engine.DestroyLater(obj); }
        public static void DestroyObject(Object obj) { Engine.DestroyLater(obj); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
                go.kept = true;
        }

        /// <summary>
        /// Here only a GameObject can be cloned, and any other Object fails the cast. Unity's
        /// Instantiate also clones a component, together with its GameObject.
        /// </summary>
        public static Object Instantiate(Object original) { return Engine.Instantiate((GameObject)original); }

        internal Object Copy() { return (Object)MemberwiseClone(); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        internal readonly bool prefab;

        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }

        /// <summary>Made in the current scene, as in Unity.</summary>
        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool prefab)
        {
            this.name = name;
            this.prefab = prefab;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            if (!prefab)
                Engine.objects.Add(this);
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        /// <summary>Host hook (a scene's or a prefab's contents); awakens the component unless a scene is being built.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (!prefab && !Engine.building && component is MonoBehaviour behaviour)
                Engine.Awaken(behaviour);
            return component;
        }

        /// <summary>A name, or a path of names from a root object ("Level GUI/Level Canvas/Loading").</summary>
        public static GameObject Find(string name)
        {
            string[] path = name.Split('/');
            IEnumerable<GameObject> found = Engine.objects.Where(o => o.name == path[0]
                && (path.Length == 1 || o.transform.parent == null));
            foreach (string step in path.Skip(1))
                found = Engine.objects.Where(o => o.name == step && found.Contains(o.transform.parent?.gameObject)).ToList();
            return found.FirstOrDefault();
        }

        /// <summary>
        /// Here a tag that no object carries gives null, or an empty array in the method below.
        /// Unity throws for a tag that is not defined in the project.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) { return Engine.objects.FirstOrDefault(o => o.tag == tag); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.objects.Where(o => o.tag == tag).ToArray(); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }

        /// <summary>This object first, then its children through Transform.parent.</summary>
        public T GetComponentInChildren<T>()
        {
            T own = GetComponent<T>();
            if (own != null)
                return own;
            return Engine.objects.Where(o => ReferenceEquals(o.transform.parent, transform))
                .Select(o => o.transform.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine); }
        public Coroutine StartCoroutine(string methodName) { return Engine.StartRoutine(this, methodName); }
        public Coroutine StartCoroutine(string methodName, object value) { return Engine.StartRoutine(this, methodName, value); }
    }

    public class Transform : Component
    {
        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Transform parent { get; set; }

        internal Transform() { }

        public void Rotate(Vector3 eulerAngles) { rotation = rotation * Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z); }
        public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle)); }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 forward = worldPosition - position;
            if (forward.magnitude > 1e-5f)
                rotation = Quaternion.LookRotation(forward);
        }
    }

    [System.AttributeUsage(System.AttributeTargets.Field)]
    public sealed class SerializeField : System.Attribute { }
}

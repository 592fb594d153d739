// Stand-in for Unity (UnityEngine): objects, their hierarchy and components, plainly, for running the game without the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public string name
        {
            get { return this is Component c && c.gameObject is not null ? c.gameObject.name : objectName; }
            set { if (this is Component c && c.gameObject is not null) c.gameObject.name = value; else objectName = value; }
        }

        static bool IsNull(Object o) { return o is null || o.destroyed; }
        public static bool operator ==(Object x, Object y) { return IsNull(x) ? IsNull(y) : !IsNull(y) && ReferenceEquals(x, y); }
        public static bool operator !=(Object x, Object y) { return !(x == y); }
        public static implicit operator bool(Object exists) { return !IsNull(exists); }
        public override bool Equals(object other) { return other is Object o ? this == o : other is null && IsNull(this); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        internal Object CloneRaw() { return (Object)MemberwiseClone(); }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            T clone = Clone(original);
            GameObject go = clone as GameObject ?? (clone as Component)?.gameObject;
            if (go != null) go.transform.SetParent(parent, false);
            return clone;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T clone = Clone(original);
            GameObject go = clone as GameObject ?? (clone as Component)?.gameObject;
            // The rotation is ignored, unlike Unity.
            if (go != null) go.transform.position = position;
            return clone;
        }

        static T Clone<T>(T original) where T : Object
        {
            if (original is Component comp)
            {
                GameObject copy = Clone(comp.gameObject);
                return (T)(Object)copy.components[comp.gameObject.components.IndexOf(comp)];
            }
            if (original is not GameObject source)
            {
                Object o = original.CloneRaw();
                o.destroyed = false;
                return (T)o;
            }
            var map = new Dictionary<Object, Object>();
            GameObject root = source.CopyTree(map, null);
            root.name = source.name + "(Clone)";
            foreach (Object made in map.Values.ToList())
            {
                if (made is Component c && c is not Transform) Remap(c, map);
            }
            Host.Awaken(map.Values.OfType<MonoBehaviour>().ToList());
            return (T)(Object)root;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v is Object o && map.TryGetValue(o, out Object to)) f.SetValue(c, to);
                    else if (v is Events.UnityEventBase) f.SetValue(c, Activator.CreateInstance(v.GetType()));
                }
            }
        }

        public static void Destroy(Object obj)
        {
            if (obj is not null) Host.pendingDestroy.Add(obj);
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        internal bool isAsset;
        public string tag = "Untagged";
        public Transform transform;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            // Every GameObject gets a RectTransform, unlike Unity, where a plain GameObject has a
            // Transform.
            transform = new RectTransform();
            transform.gameObject = this;
            components.Add(transform);
            if (!Host.makingAsset) Host.roots.Add(this);
            else isAsset = true;
        }

        public GameObject gameObject { get { return this; } }

        public bool activeInHierarchy
        {
            get { return activeSelf && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Unlike Unity, activating sends no OnEnable or OnDisable, and a behaviour that was never
        /// awoken gets Awake only at the next Host.Frame instead of at once.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t) return t;
            }
            // Unlike Unity, which gives null, a missing concrete component type is added and
            // returned.
            if (!typeof(Component).IsAssignableFrom(typeof(T)) || typeof(T).IsAbstract) return default(T);
            return (T)(object)AddComponent(typeof(T));
        }

        // For the host: the component, without adding one.
        public bool TryGetComponent<T>(out T component)
        {
            component = components.OfType<T>().FirstOrDefault();
            return component != null;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb) Host.Awaken(new List<MonoBehaviour> { mb });
            return c;
        }

        internal GameObject CopyTree(Dictionary<Object, Object> map, Transform parent)
        {
            bool asset = Host.makingAsset;
            Host.makingAsset = false;
            GameObject copy = new GameObject(name);
            Host.makingAsset = asset;
            if (parent != null) copy.transform.SetParent(parent, false);
            copy.tag = tag;
            copy.activeSelf = activeSelf;
            copy.transform.CopyPlacement(transform);
            map[this] = copy;
            map[transform] = copy.transform;
            foreach (Component c in components.Skip(1))
            {
                Component cc = (Component)c.CloneRaw();
                cc.gameObject = copy;
                if (cc is MonoBehaviour mb) mb.started = false;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in transform.children.ToList())
            {
                child.gameObject.CopyTree(map, copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Transform : Component, IEnumerable
    {
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }

        public Vector3 position
        {
            // Unlike Unity, the parent's rotation and scale play no part; positions only add.
            get { return parentTransform is null ? localPosition : Vector3.Add(parentTransform.position, localPosition); }
            set { localPosition = parentTransform is null ? value : value - parentTransform.position; }
        }

        public Vector3 right
        {
            // Only the z angle is used, unlike Unity, which uses the full rotation.
            get { float a = eulerAngles.z * Mathf.Deg2Rad; return new Vector3((float)Math.Cos(a), (float)Math.Sin(a), 0); }
        }

        public Vector3 up
        {
            get { float a = eulerAngles.z * Mathf.Deg2Rad; return new Vector3(-(float)Math.Sin(a), (float)Math.Cos(a), 0); }
            set { eulerAngles = new Vector3(eulerAngles.x, eulerAngles.y, (float)(Math.Atan2(-value.x, value.y) / Mathf.Deg2Rad)); }
        }

        internal void CopyPlacement(Transform from)
        {
            localPosition = from.localPosition;
            localScale = from.localScale;
            eulerAngles = from.eulerAngles;
            if (this is RectTransform r && from is RectTransform f) r.sizeDelta = f.sizeDelta;
        }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 world = position;
            if (parentTransform is not null) parentTransform.children.Remove(this);
            else Host.roots.Remove(gameObject);
            parentTransform = parent;
            if (parent is not null) parent.children.Add(this);
            else if (!gameObject.isAsset) Host.roots.Add(gameObject);
            if (worldPositionStays) position = world;
        }

        // The unwritten scene or prefab would have held the child: a blank one of that name is made when it is missing.
        // A clone is never part of a scene or prefab: one that is missing is not found.
        public Transform Find(string n)
        {
            Transform at = this;
            foreach (string part in n.Split('/'))
            {
                Transform next = at.children.FirstOrDefault(c => !c.gameObject.destroyed && c.gameObject.name == part);
                // Unity's Find gives null for any missing child; here only a (Clone) name does.
                if (next is null && part.EndsWith("(Clone)")) return null;
                if (next is null)
                {
                    bool asset = Host.makingAsset;
                    Host.makingAsset = gameObject.isAsset;
                    next = new GameObject(part).transform;
                    Host.makingAsset = asset;
                    next.SetParent(at, false);
                }
                at = next;
            }
            return at;
        }

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
        {
            // The angles are simply added and relativeTo is ignored, unlike Unity, which composes
            // rotations in the chosen space.
            eulerAngles = new Vector3(eulerAngles.x + xAngle, eulerAngles.y + yAngle, eulerAngles.z + zAngle);
        }

        public void Translate(float x, float y, float z, Space relativeTo)
        {
            Vector3 move = relativeTo == Space.Self ? Vector3.Add(Vector3.Add(right * x, up * y), new Vector3(0, 0, z)) : new Vector3(x, y, z);
            localPosition = Vector3.Add(localPosition, move);
        }

        public IEnumerator GetEnumerator() { return children.Where(c => !c.gameObject.destroyed).ToList().GetEnumerator(); }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        /// <summary>
        /// The rect always starts at the origin, unlike Unity, where it is offset by the pivot.
        /// </summary>
        public Rect rect { get { return new Rect(0, 0, sizeDelta.x, sizeDelta.y); } }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine { owner = this };
            co.stack.Push(routine);
            // The first step runs even on an inactive object, unlike Unity, which refuses to start
            // a coroutine there; Host drops it at the next frame.
            Host.Step(co);
            if (!co.done) Host.coroutines.Add(co);
            return co;
        }
    }

    public class ScriptableObject : Object
    {
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal double resumeAt;
        internal int resumeFrame;
        internal Coroutine waitFor;
        internal bool done;
    }

    public sealed class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName;
        public string menuName;
        public int order;
    }
}

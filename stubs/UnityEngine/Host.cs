// Stand-in for Unity's player loop: the scenes, frames, messages, coroutines and devices that the host program drives.
// Not a Unity type: the host program (host/) and the tests use it to do the part that the Unity player does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static List<GameObject> roots = new List<GameObject>();
        internal static List<Object> pendingDestroy = new List<Object>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static bool makingAsset;
        static Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static List<MonoBehaviour> deferred;
        static string pendingScene;
        static readonly Dictionary<(Type, string, int), MethodInfo> messages = new Dictionary<(Type, string, int), MethodInfo>();

        public static double time;
        public static int frame;
        public static string scene;
        public static bool quit;
        public static bool verbose;
        public static List<Exception> errors = new List<Exception>();

        // Devices: what the player holds, where the pointer is, and what lies under it.
        public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static bool[] mouseDown = new bool[3];
        public static Vector3 mousePosition;
        public static GameObject pointed;

        public static IEnumerable<GameObject> Roots { get { return roots.Where(r => !r.destroyed).ToList(); } }

        public static void Register(string sceneName, Action build) { builders[sceneName] = build; }

        internal static void RequestScene(string sceneName) { pendingScene = sceneName; }

        public static void LoadScene(string sceneName)
        {
            pendingScene = null;
            foreach (GameObject root in roots.ToList()) DestroyTree(root);
            roots.Clear();
            coroutines.Clear();
            scene = sceneName;
            deferred = new List<MonoBehaviour>();
            try
            {
                // A name with no builder throws KeyNotFoundException after the old scene is
                // already gone, unlike Unity, which logs an error and keeps the current scene.
                builders[sceneName]();
            }
            finally
            {
                List<MonoBehaviour> toWake = deferred;
                deferred = null;
                Awaken(toWake);
            }
        }

        // A prefab or other asset that the game loads by path and a blank placeholder cannot stand for.
        public static void Asset(string path, Func<GameObject> build)
        {
            makingAsset = true;
            try { Resources.Put(path, build()); }
            finally { makingAsset = false; }
        }

        // An object by its path from the scene root; "name#2" is the second of the siblings of that name.
        public static GameObject Find(string path)
        {
            IEnumerable<GameObject> level = Roots;
            GameObject at = null;
            foreach (string part in path.Split('/'))
            {
                string[] numbered = part.Split('#');
                int n = numbered.Length > 1 ? int.Parse(numbered[1]) : 1;
                at = level.Where(c => !c.destroyed && c.name == numbered[0]).Skip(n - 1).FirstOrDefault();
                if (at == null) return null;
                level = at.transform.children.Select(c => c.gameObject);
            }
            return at;
        }

        static bool InScene(GameObject go)
        {
            Transform t = go.transform;
            while (t.parent is not null) t = t.parent;
            return !t.gameObject.isAsset && !t.gameObject.destroyed;
        }

        internal static void Awaken(List<MonoBehaviour> list)
        {
            if (deferred != null) { deferred.AddRange(list); return; }
            foreach (MonoBehaviour mb in list)
            {
                // Only Awake is sent; OnEnable, which Unity sends right after it, is not.
                if (!mb.awoken && !mb.destroyed && mb.gameObject.activeInHierarchy && InScene(mb.gameObject))
                {
                    mb.awoken = true;
                    Send(mb, "Awake");
                }
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject root in Roots) Collect(root, list);
            return list;
        }

        static void Collect(GameObject go, List<MonoBehaviour> list)
        {
            if (!go.activeSelf || go.destroyed) return;
            list.AddRange(go.components.OfType<MonoBehaviour>());
            foreach (Transform child in go.transform.children.ToList()) Collect(child.gameObject, list);
        }

        public static object Send(Component target, string message, params object[] args)
        {
            Type type = target.GetType();
            var key = (type, message, args.Length);
            if (!messages.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
                }
                messages[key] = method;
            }
            if (method == null) return null;
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
                return null;
            }
        }

        internal static void Report(Exception e)
        {
            errors.Add(e);
            Console.Error.WriteLine("Exception: " + e);
        }

        public static void Frame()
        {
            List<MonoBehaviour> all = Behaviours();
            Awaken(all);
            foreach (MonoBehaviour mb in all.Where(m => !m.started && !m.destroyed).ToList())
            {
                mb.started = true;
                if (Send(mb, "Start") is IEnumerator routine) mb.StartCoroutine(routine);
            }
            // FixedUpdate runs exactly once per frame, before Update, unlike Unity, where it
            // follows its own fixed timestep and can run zero or several times in a frame.
            foreach (MonoBehaviour mb in all) if (!mb.destroyed && mb.gameObject.activeInHierarchy) Send(mb, "FixedUpdate");
            foreach (MonoBehaviour mb in all) if (!mb.destroyed && mb.gameObject.activeInHierarchy) Send(mb, "Update");
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.done || co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { coroutines.Remove(co); continue; }
                if (co.waitFor != null && !co.waitFor.done) continue;
                if (frame < co.resumeFrame || time + 1e-4 < co.resumeAt) continue;
                co.waitFor = null;
                Step(co);
                if (co.done) coroutines.Remove(co);
            }
            mouseDown = new bool[3];
            time += Time.deltaTime;
            frame++;
            EndOfFrame();
        }

        public static void Run(double seconds)
        {
            double until = time + seconds - 1e-4;
            while (time < until && !quit) Frame();
        }

        static void EndOfFrame()
        {
            // Nothing destroyed here or in DestroyTree receives OnDestroy, unlike Unity.
            foreach (Object o in pendingDestroy.ToList())
            {
                if (o is GameObject go) DestroyTree(go);
                else if (o is Component c)
                {
                    c.gameObject.components.Remove(c);
                    c.destroyed = true;
                }
                else o.destroyed = true;
            }
            pendingDestroy.Clear();
            if (pendingScene == null) return;
            LoadScene(pendingScene);
            Frame(); // the new scene's first frame, before the player can act on it
        }

        static void DestroyTree(GameObject go)
        {
            if (go.transform.parent is not null) go.transform.parent.children.Remove(go.transform);
            else roots.Remove(go);
            Mark(go);
        }

        static void Mark(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform.children) Mark(child.gameObject);
        }

        internal static void Step(Coroutine co)
        {
            while (co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Report(e);
                    break;
                }
                if (!more) { co.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.resumeFrame = frame + 1;
                co.resumeAt = y is WaitForSeconds w ? time + w.seconds : 0;
                co.waitFor = y as Coroutine;
                return;
            }
            co.done = true;
        }

        // The player's acts on the devices, each followed by the frame that sees it.
        public static void Click(GameObject target, Vector3 position)
        {
            pointed = target;
            mousePosition = position;
            mouseDown[0] = true;
            Frame();
        }

        public static void Collide(GameObject a, GameObject b)
        {
            foreach (MonoBehaviour mb in a.components.OfType<MonoBehaviour>().ToList()) Send(mb, "OnCollisionEnter2D", new Collision2D { gameObject = b });
            foreach (MonoBehaviour mb in b.components.OfType<MonoBehaviour>().ToList()) Send(mb, "OnCollisionEnter2D", new Collision2D { gameObject = a });
            Frame();
        }

        public static void TriggerExit(GameObject a, GameObject b)
        {
            foreach (MonoBehaviour mb in a.components.OfType<MonoBehaviour>().ToList()) Send(mb, "OnTriggerExit2D", b.GetComponent<Collider2D>());
            foreach (MonoBehaviour mb in b.components.OfType<MonoBehaviour>().ToList()) Send(mb, "OnTriggerExit2D", a.GetComponent<Collider2D>());
            Frame();
        }
    }
}

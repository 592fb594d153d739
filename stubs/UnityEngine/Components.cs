// Stand-in for Unity (UnityEngine): components and assets that keep the values they are given; nothing is drawn or played.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Component
    {
        // The scene's camera: the one tagged MainCamera, else any; a blank one where the unwritten scene would have held it.
        public static Camera main
        {
            get
            {
                List<Camera> cameras = new List<Camera>();
                foreach (GameObject root in Host.Roots) Collect(root, cameras);
                // Unlike Unity, where Camera.main gives null when no camera is tagged MainCamera,
                // this getter never gives null.
                Camera camera = cameras.FirstOrDefault(c => c.tag == "MainCamera") ?? cameras.FirstOrDefault();
                if (camera == null)
                {
                    GameObject go = new GameObject("Main Camera");
                    go.tag = "MainCamera";
                    camera = go.GetComponent<Camera>();
                }
                return camera;
            }
        }

        static void Collect(GameObject go, List<Camera> cameras)
        {
            if (!go.activeSelf) return;
            cameras.AddRange(go.components.OfType<Camera>());
            foreach (Transform child in go.transform) Collect(child.gameObject, cameras);
        }

        // Screen and world share one plane here: a point on the screen is the point of the world under it.
        public Ray ScreenPointToRay(Vector3 pos) { return new Ray { origin = pos, direction = new Vector3(0, 0, 1) }; }

        /// <summary>
        /// Unlike Unity, the camera's position and projection are ignored, and only the fixed
        /// screen size divides the point.
        /// </summary>
        public Vector3 WorldToViewportPoint(Vector3 position) { return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z); }
    }

    public class Canvas : Component
    {
    }

    public class Collider : Component
    {
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public class Rigidbody2D : Component
    {
        public RigidbodyConstraints2D constraints;
        public Vector2 velocity;

        public void AddForce(Vector2 force) { velocity = new Vector2(velocity.x + force.x * Time.deltaTime, velocity.y + force.y * Time.deltaTime); }
        /// <summary>
        /// The body is empty, so torque turns nothing here, unlike Unity's Rigidbody2D.
        /// </summary>
        public void AddTorque(float torque) { }
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = new Color(1, 1, 1, 1);
        public Sprite sprite;
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class Sprite : Object
    {
        public Texture2D texture = new Texture2D();
    }

    public class Material : Object
    {
        public Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public void SetTexture(string name, Texture value) { textures[name] = value; }
    }

    public class Light : Component
    {
        public Color color = new Color(1, 1, 1, 1);
        public float intensity = 1;
    }

    public class Animator : Component
    {
        public Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) { bools[name] = value; }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying;
        public AudioClip lastOneShot;

        public void Play() { isPlaying = true; }
        public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
    }

    public class TextMesh : Component
    {
        public string text;
        public Color color = new Color(1, 1, 1, 1);
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1920 by 1080 whatever the window, unlike Unity.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    public static class Time
    {
        /// <summary>
        /// The step is fixed at one over Application.targetFrameRate, or 1/30 when no rate is set,
        /// unlike Unity's measured frame time.
        /// </summary>
        public static float deltaTime { get { return 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30); } }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            if (Host.verbose) System.Console.Error.WriteLine(message);
        }
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) { return Host.keys.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return Host.mouseDown[button]; }
        public static Vector3 mousePosition { get { return Host.mousePosition; } }
    }

    // What the rays hit is the object that the host put under the pointer.
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            GameObject target = Host.pointed;
            if (target == null || !target.activeInHierarchy || !target.TryGetComponent(out Collider collider)) return false;
            hitInfo.collider = collider;
            return true;
        }
    }

    public static class Physics2D
    {
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
        {
            GameObject target = Host.pointed;
            if (target == null || !target.activeInHierarchy || !target.TryGetComponent(out Collider2D collider)) return new RaycastHit2D();
            return new RaycastHit2D { collider = collider };
        }
    }
}

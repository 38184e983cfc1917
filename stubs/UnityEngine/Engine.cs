// Stand-in for the Unity engine: Time, Input and Screen set by the host, Camera, Debug, Application, Resources,
// and physics, rendering, particles, animation and audio components as plain data (no physics, no rendering).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        internal static void Advance(float dt) { unscaledDeltaTime = dt; deltaTime = dt * timeScale; time += deltaTime; unscaledTime += dt; }
        internal static void Reset() { timeScale = 1; deltaTime = unscaledDeltaTime = time = unscaledTime = 0; }
    }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        public static Vector3 mousePosition;
        static bool held, down, up;
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        /// <summary>
        /// Only the left button, 0, exists here, so buttons 1 and 2 always read false, unlike
        /// Unity.
        /// </summary>
        public static bool GetMouseButton(int b) => b == 0 && held;
        public static bool GetMouseButtonDown(int b) => b == 0 && down;
        public static bool GetMouseButtonUp(int b) => b == 0 && up;
        public static bool GetKeyDown(KeyCode k) => keys.Contains(k);

        // Host: moves the pointer and sets the left button; a press or release is seen for one frame.
        public static void SetMouse(Vector3 position, bool pressed)
        {
            mousePosition = position;
            if (pressed && !held) down = true;
            if (!pressed && held) up = true;
            held = pressed;
        }
        // Host: a key pressed this frame.
        public static void PressKey(KeyCode k) => keys.Add(k);
        internal static void EndFrame() { down = up = false; keys.Clear(); }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed default size that the host may assign, unlike Unity, where Screen.width and
        /// height report the real display and are read-only.
        /// </summary>
        public static int width = 1000, height = 800;
    }

    public static class Debug
    {
        public static bool Quiet;
        public static void Log(object m) { if (!Quiet) Console.WriteLine(m); }
    }

    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        static string path;
        /// <summary>
        /// Can be set, and otherwise comes from an environment variable or the temp folder, unlike
        /// Unity's read-only path per platform.
        /// </summary>
        public static string persistentDataPath
        {
            get => path ?? Environment.GetEnvironmentVariable("PONY_DATA_PATH") ?? System.IO.Path.Combine(System.IO.Path.GetTempPath(), "pony-data");
            set => path = value;
        }
        /// <summary>
        /// A plain field that stays reachable unless the host changes it, unlike Unity, which reads
        /// the device's network state.
        /// </summary>
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
    }

    public static class Resources
    {
        internal static readonly List<(string path, GameObject prefab)> prefabs = new List<(string, GameObject)>();
        // Host: makes a prefab loadable under a folder path (e.g. "Prefabs/Items/Furniture").
        public static void Register(string path, GameObject prefab) => prefabs.Add((path.Trim('/'), prefab));
        /// <summary>
        /// Returns only prefabs registered under exactly this trimmed path, unlike Unity, which
        /// loads the assets found in the project's Resources folders.
        /// </summary>
        public static T[] LoadAll<T>(string path) where T : Object =>
            prefabs.Where(p => p.path == path.Trim('/')).Select(p => typeof(T) == typeof(GameObject) ? (T)(Object)p.prefab : p.prefab.GetComponent<T>())
                .Where(x => x != null).ToArray();
    }

    public class Camera : Behaviour
    {
        public static Camera main => Host.All<Camera>().FirstOrDefault(c => c.isActiveAndEnabled && c.CompareTag("MainCamera"));
        public float orthographicSize = 5f;
        public Color backgroundColor;
        public float aspect => (float)Screen.width / Screen.height;

        public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);
        /// <summary>
        /// Treats the camera as orthographic and unrotated: for example, viewport (0.5, 0.5) maps
        /// to the camera's own x and y. Unity also handles rotation and perspective.
        /// </summary>
        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(c.x + (p.x - 0.5f) * 2 * orthographicSize * aspect, c.y + (p.y - 0.5f) * 2 * orthographicSize, c.z + p.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 p) => ViewportToWorldPoint(ScreenToViewportPoint(p));
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            var c = transform.position;
            return new Vector3(((w.x - c.x) / (2 * orthographicSize * aspect) + 0.5f) * Screen.width,
                ((w.y - c.y) / (2 * orthographicSize) + 0.5f) * Screen.height, w.z - c.z);
        }
    }

    public enum RigidbodyType2D { Dynamic, Kinematic }
    public enum RigidbodyInterpolation2D { Interpolate }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float angularVelocity, drag, gravityScale = 1f;
        public RigidbodyType2D bodyType;
        public RigidbodyInterpolation2D interpolation;
        public bool isKinematic { get => bodyType == RigidbodyType2D.Kinematic; set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
    }

    public class Joint2D : Behaviour { }
    public class TargetJoint2D : Joint2D { public Vector2 target; }
    public class SpringJoint2D : Joint2D
    {
        public Vector2 connectedAnchor;
        public bool autoConfigureDistance = true;
        public float distance, dampingRatio, frequency;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }
    public class BoxCollider2D : Collider2D { }

    public class Sprite : Object
    {
        public Bounds bounds;
        public Sprite() { name = "Sprite"; }
    }

    public class Renderer : Behaviour
    {
        public int sortingOrder;
        // Seen by the main camera: its position inside the view (with a small margin).
        public bool isVisible
        {
            get
            {
                // Tests only the transform's position against the main camera, unlike Unity, where
                // any camera seeing the renderer's bounds counts.
                var v = Camera.main?.ScreenToViewportPoint(Camera.main.WorldToScreenPoint(transform.position));
                return v is Vector3 p && enabled && gameObject.activeInHierarchy && p.x > -0.1f && p.x < 1.1f && p.y > -0.1f && p.y < 1.1f;
            }
        }
    }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
    }

    public class ParticleSystem : Component
    {
        public struct MinMaxCurve
        {
            public float constantMax;
        }
        public class EmissionModule
        {
            public MinMaxCurve rateOverTime;
        }
        readonly EmissionModule module = new EmissionModule();
        public EmissionModule emission => module;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Only sets the flag, and no particles are emitted, unlike Unity.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Animator : Behaviour
    {
        public readonly List<string> Triggers = new List<string>();
        /// <summary>
        /// Only records the name; there is no state machine to react, unlike Unity's Animator.
        /// </summary>
        public void SetTrigger(string n) => Triggers.Add(n);
    }

    public class AudioClip : Object
    {
        public AudioClip() { name = "AudioClip"; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public readonly List<AudioClip> Played = new List<AudioClip>();
        public void Play() { isPlaying = true; Played.Add(clip); }
    }
}

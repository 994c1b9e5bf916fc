// Stand-in for the Unity engine: physics queries, input, animation, particles, audio, render assets,
// application and the editor-only gizmos, as far as the game's scripts use them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public Vector3 center;
        // World-space bounds; rotation is folded into the box around the shape.
        internal virtual (Vector3 min, Vector3 max) Bounds() => Box(Vector3.zero);
        internal (Vector3 min, Vector3 max) Box(Vector3 half)
        {
            Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
            for (int i = 0; i < 8; i++)
            {
                Vector3 p = transform.TransformPoint(center + new Vector3((i & 1) == 0 ? -half.x : half.x, (i & 2) == 0 ? -half.y : half.y, (i & 4) == 0 ? -half.z : half.z));
                min = Vector3.Min(min, p); max = Vector3.Max(max, p);
            }
            return (min, max);
        }
        /// <summary>
        /// Measures to the world-space box from Bounds, so near the corners of a turned box
        /// collider this reports contact where Unity, which measures to the shape itself, would
        /// not.
        /// </summary>
        internal virtual float Distance(Vector3 p)
        {
            var (min, max) = Bounds();
            return (Vector3.Max(Vector3.Max(min - p, p - max), Vector3.zero)).magnitude;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override (Vector3 min, Vector3 max) Bounds() => Box(size / 2);
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        float Radius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
        internal override (Vector3 min, Vector3 max) Bounds()
        {
            Vector3 c = transform.TransformPoint(center), r = Vector3.one * Radius;
            return (c - r, c + r);
        }
        internal override float Distance(Vector3 p) => Math.Max(0, Vector3.Distance(p, transform.TransformPoint(center)) - Radius);
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f;
        public float height = 2f;
        internal override (Vector3 min, Vector3 max) Bounds() => Box(new Vector3(radius, Math.Max(height / 2, radius), radius));
        /// <summary>
        /// The capsule always lies along local y, and its radius is not scaled by the transform
        /// here, whereas Unity's capsule has a direction setting and scales its radius with the
        /// object.
        /// </summary>
        internal override float Distance(Vector3 p)
        {
            float h = Math.Max(0, height / 2 - radius);
            Vector3 a = transform.TransformPoint(center + Vector3.down * h), b = transform.TransformPoint(center + Vector3.up * h);
            Vector3 ab = b - a;
            float t = ab.sqrMagnitude < 1e-8f ? 0 : Mathf.Clamp(Vector3.Dot(p - a, ab) / ab.sqrMagnitude, 0, 1);
            return Math.Max(0, Vector3.Distance(p, a + ab * t) - radius);
        }
    }

    public struct LayerMask
    {
        public const int AllLayers = ~0;
        internal static readonly string[] Names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "Ground", "Player", "Enemy" };
        public static int NameToLayer(string name) => Array.IndexOf(Names, name);
        public static int GetMask(params string[] names) => names.Select(NameToLayer).Where(i => i >= 0).Aggregate(0, (m, i) => m | 1 << i);
    }

    public static class Physics
    {
        static IEnumerable<Collider> Live(int mask) => UnityEngine.Object.FindObjectsOfType<Collider>()
            .Where(c => c.enabled && c.gameObject.activeInHierarchy && (mask & 1 << c.gameObject.layer) != 0);

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = LayerMask.AllLayers)
            => Live(layerMask).Where(c => c.Distance(position) <= radius).ToArray();

        // The box's orientation is ignored.
        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layerMask = LayerMask.AllLayers)
        {
            Vector3 min = center - halfExtents, max = center + halfExtents;
            return Live(layerMask).Where(c =>
            {
                if (c is SphereCollider) { Vector3 q = Vector3.Max(min, Vector3.Min(max, c.transform.TransformPoint(c.center))); return c.Distance(q) <= 0; }
                var (a, b) = c.Bounds();
                return a.x <= max.x && b.x >= min.x && a.y <= max.y && b.y >= min.y && a.z <= max.z && b.z >= min.z;
            }).ToArray();
        }

        /// <summary>
        /// A line that starts inside a collider counts as a hit, unlike Unity's Linecast, which
        /// misses colliders that contain its start point.
        /// </summary>
        public static bool Linecast(Vector3 start, Vector3 end, int layerMask = LayerMask.AllLayers)
            => Live(layerMask).Any(c =>
            {
                if (c is SphereCollider)
                {
                    Vector3 d = end - start;
                    float t = d.sqrMagnitude < 1e-8f ? 0 : Mathf.Clamp(Vector3.Dot(c.transform.TransformPoint(c.center) - start, d) / d.sqrMagnitude, 0, 1);
                    return c.Distance(start + d * t) <= 0;
                }
                // Boxes and capsules are tested by their world-space bounding box, not by their
                // shape as in Unity.
                var (min, max) = c.Bounds();
                float t0 = 0, t1 = 1;
                for (int i = 0; i < 3; i++)
                {
                    float s = i == 0 ? start.x : i == 1 ? start.y : start.z, e = i == 0 ? end.x : i == 1 ? end.y : end.z;
                    float lo = i == 0 ? min.x : i == 1 ? min.y : min.z, hi = i == 0 ? max.x : i == 1 ? max.y : max.z, d = e - s;
                    if (Math.Abs(d) < 1e-8f) { if (s < lo || s > hi) return false; continue; }
                    float a = (lo - s) / d, b = (hi - s) / d;
                    t0 = Math.Max(t0, Math.Min(a, b)); t1 = Math.Min(t1, Math.Max(a, b));
                    if (t0 > t1) return false;
                }
                return true;
            });
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum KeyCode { Space, A, D, R, S }

    public static class Input
    {
        internal static readonly List<Touch> touches = new List<Touch>();
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
    }

    // Keeps its parameters and plays the clips its prefab gives it: the clip with no parameter on
    // enable, a clip when its bool is set true or its trigger is set. A clip's time runs by
    // deltaTime x speed and each of its events is sent once, as its time is passed, to the object's
    // scripts by method name; a bool set false leaves its clip. No blending, no state machine.
    public class Animator : Behaviour
    {
        [Serializable] public class ClipEvent { public float time; public string method; }
        [Serializable] public class Clip { public string parameter; public float length; public List<ClipEvent> events; }

        public float speed = 1f;
        public List<Clip> clips;
        internal readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        Clip playing;
        float time;
        int next;

        /// <summary>
        /// The trigger stays set until Rebind clears it, whereas Unity resets a trigger once a
        /// transition consumes it.
        /// </summary>
        public void SetTrigger(string name) { parameters[name] = true; Enter(name); }
        public void SetBool(string name, bool value)
        {
            bool was = GetBool(name);
            parameters[name] = value;
            if (value && !was) Enter(name);
            else if (!value && playing?.parameter == name) playing = null;
        }
        public void SetInteger(string name, int value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && v is bool b && b;

        // On enable, as Unity's Animator: parameters back to their defaults, the default clip from its start.
        internal void Rebind() { parameters.Clear(); playing = null; Enter(""); }

        void Enter(string parameter)
        {
            var clip = clips.Find(c => c.parameter == parameter);
            if (clip == null) return;
            playing = clip; time = 0; next = 0;
        }

        internal void Tick()
        {
            var clip = playing;
            if (!enabled || clip == null) return;
            time += Time.deltaTime * speed;
            while (playing == clip && isActiveAndEnabled && next < clip.events.Count && clip.events[next].time <= time)
            {
                string method = clip.events[next++].method;
                foreach (var mb in gameObject.comps.OfType<MonoBehaviour>().ToList()) Stage.Call(mb, method);
            }
            if (playing == clip && time >= clip.length) playing = null;
        }
    }

    public class Animation : Behaviour
    {
        public int playCount;
        /// <summary>
        /// isPlaying stays true after any Play, whereas Unity's goes false when the clip ends, and
        /// Unity's Play returns false when there is no clip.
        /// </summary>
        public bool isPlaying => playCount > 0;
        public bool Play() { playCount++; return true; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class AudioClip : Object { }
    public class Sprite : Object { }
    public class Material : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public bool isPlaying { get; private set; }
        public AudioClip lastOneShot { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop or Pause even when loop is false, unlike Unity, where it
        /// goes false when a non-looping clip ends.
        /// </summary>
        public void Play() { if (isActiveAndEnabled) isPlaying = clip != null; }
        public void Stop() => isPlaying = false;
        public void Pause() => isPlaying = false;
        public void PlayOneShot(AudioClip shot) { if (isActiveAndEnabled) lastOneShot = shot; }
    }

    public class Renderer : Component { public Material material; }
    public class SkinnedMeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer { public Color color = Color.white; public Sprite sprite; }

    public static class RenderSettings { public static Material skybox; }

    public static class Gizmos
    {
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    public static class Application
    {
        /// <summary>
        /// Unity's default is -1, the platform's own rate.
        /// </summary>
        public static int targetFrameRate = 60;
        // Set by PERSISTENT_DATA_PATH, else a folder named after the product in the user's data folder.
        public static string persistentDataPath => Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") is string p && p != ""
            ? p : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), productName);
        public static string productName => Stage.Game?.GetCustomAttribute<AssemblyProductAttribute>()?.Product ?? "";
        public static string version => Stage.Game?.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion ?? "";
        public static void Quit() => Stage.Quit();
        /// <summary>
        /// Prints the address instead of opening it, as Unity would.
        /// </summary>
        public static void OpenURL(string url) => Stage.Print("open " + url);
    }
}

// Stand-in for the Unity engine: objects, components, the transform hierarchy and coroutines,
// keeping the Unity behaviour the game's scripts rely on (destroyed objects equal null, lifecycle
// callbacks by name, deferred destruction).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        internal static readonly Dictionary<int, Object> ById = new Dictionary<int, Object>();
        internal bool destroyed;
        readonly int id;
        string _name = "";

        public Object() { id = ++lastId; ById[id] = this; }

        public virtual string name { get => _name; set => _name = value; }
        public int GetInstanceID() => id;

        static bool IsNull(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => o is Object u ? this == u : o is null && IsNull(this);
        public override int GetHashCode() => id;
        /// <summary>
        /// This returns the bare name, while Unity's Object.ToString adds the type in parentheses
        /// after the name.
        /// </summary>
        public override string ToString() => name;

        public static void Destroy(Object obj) { if (!IsNull(obj)) Stage.QueueDestroy(obj); }
        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            // This marks the root of the object's hierarchy as kept, even when it is called on a
            // child. Unity applies DontDestroyOnLoad only to root objects and warns for any other.
            if (go != null) go.transform.root.gameObject.keep = true;
        }

        /// <summary>
        /// The original is cast to GameObject, so passing a component throws an
        /// InvalidCastException here. Unity instead clones the component's object and returns the
        /// copied component.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => (T)(Object)Stage.Copy((GameObject)(Object)original, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)(Object)Stage.Copy((GameObject)(Object)original, parent);

        public static Object FindAnyObjectByType(Type type) => Stage.Live().SelectMany(g => g.comps).FirstOrDefault(type.IsInstanceOfType);
        public static T FindAnyObjectByType<T>() where T : Object => (T)FindAnyObjectByType(typeof(T));
        public static T[] FindObjectsOfType<T>() where T : Object => Stage.Live().SelectMany(g => g.comps).OfType<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal bool activeSelf_ = true, keep, asset;
        public Transform transform { get; internal set; }
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            comps.Add(transform);
            Stage.Created(this);
            foreach (var t in components) AddComponent(t);
        }

        public GameObject gameObject => this;
        public bool activeSelf => activeSelf_;
        public bool activeInHierarchy => !destroyed && !asset && activeSelf_ && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf_ == value) return;
            bool was = activeInHierarchy;
            activeSelf_ = value;
            Stage.ActiveChanged(this, was);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return transform;
            if (type == typeof(RectTransform))
            {
                if (transform is RectTransform r) return r;
                var rt = new RectTransform();
                transform.MoveTo(rt);
                comps[comps.IndexOf(transform)] = rt;
                transform = rt;
                return rt;
            }
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            Serial.Fill(c);
            comps.Add(c);
            Stage.Added(c);
            return c;
        }

        public Component GetComponent(Type type) => comps.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public bool TryGetComponent<T>(out T c) { c = GetComponent<T>(); return c != null; }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            transform.Collect(list, includeInactive, true);
            return list.ToArray();
        }
        public void GetComponentsInChildren<T>(List<T> result) => GetComponentsInChildren(false, result);
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) { result.Clear(); transform.Collect(result, includeInactive, true); }

        /// <summary>
        /// Only an exact name match is found here. Unity also treats a name containing / as a path
        /// through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Stage.Live().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public bool TryGetComponent<T>(out T c) => gameObject.TryGetComponent(out c);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public void GetComponentsInChildren<T>(List<T> result) => gameObject.GetComponentsInChildren(result);
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) => gameObject.GetComponentsInChildren(includeInactive, result);
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        public bool enabled
        {
            get => _enabled;
            set { if (_enabled == value) return; _enabled = value; Stage.EnabledChanged(this); }
        }
        public bool isActiveAndEnabled => _enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, on, started;
        internal readonly List<Coroutine> routines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine) => Stage.StartRoutine(this, routine);
        public void StopCoroutine(IEnumerator routine) { foreach (var r in routines) if (r.Holds(routine)) r.done = true; }
    }

    public class Transform : Component, IEnumerable
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        internal void MoveTo(Transform t)
        {
            t.gameObject = gameObject; t.localPosition = localPosition; t.localRotation = localRotation; t.localScale = localScale;
            t._parent = _parent;
            if (_parent != null) _parent.children[_parent.children.IndexOf(this)] = t;
            t.children.AddRange(children);
            foreach (var c in children) c._parent = t;
        }

        public Transform parent
        {
            get => _parent;
            set => SetParent(value, true);
        }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            if (ReferenceEquals(p, _parent)) return;
            bool was = gameObject.activeInHierarchy;
            Vector3 pos = position; Quaternion rot = rotation;
            _parent?.children.Remove(this);
            _parent = p;
            p?.children.Add(this);
            // Only position and rotation are restored here, and localScale is left as it was.
            // Unity also adjusts the scale so that the world scale stays the same.
            if (worldPositionStays) { position = pos; rotation = rot; }
            Stage.Reparented(this, was);
        }

        public Transform root => _parent is null ? this : _parent.root;
        public int childCount => children.Count;
        /// <summary>
        /// This walks a copy of the child list, so children can be added, removed or reparented
        /// during a foreach. Unity's enumerator walks the live children.
        /// </summary>
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (var part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.gameObject.name == part);
                if (t is null) return null;
            }
            return t;
        }

        internal Vector3 lossyScale => _parent is null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);
        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale, d = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
        }

        public Vector3 position
        {
            get => _parent is null ? localPosition : _parent.TransformPoint(localPosition);
            set => localPosition = _parent is null ? value : _parent.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => _parent is null ? localRotation : _parent.rotation * localRotation;
            set => localRotation = _parent is null ? value : Quaternion.Inverse(_parent.rotation) * value;
        }
        public Vector3 forward
        {
            get => rotation * Vector3.forward;
            set => rotation = Quaternion.LookRotation(value);
        }

        public void Translate(Vector3 t, Space relativeTo = Space.Self) => position += relativeTo == Space.World ? t : rotation * t;
        public void Rotate(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);

        internal void Collect<T>(List<T> list, bool inactive, bool self)
        {
            if (!inactive && !gameObject.activeInHierarchy) return;
            foreach (var c in gameObject.comps) if (c is T t && !c.destroyed) list.Add(t);
            foreach (var ch in children.ToList()) ch.Collect(list, inactive, false);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal MonoBehaviour owner;
        internal bool done;
        internal float until;
        internal int frame;
        internal object waitFor;
        internal bool Holds(IEnumerator e) => stack.Contains(e);
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool allowSceneActivation = true;
        public bool isDone { get; internal set; }
    }

    public class ScriptableObject : Object { }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    /// <summary>
    /// The header text is thrown away in this stub, whereas Unity shows it above the field in the
    /// inspector.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute { public string fileName; public string menuName; }
    /// <summary>
    /// The required type is ignored, so AddComponent never adds it in this stub. Unity adds any
    /// missing required component when the class is attached.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}

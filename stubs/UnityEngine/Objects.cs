// Stand-in for the Unity engine's objects (UnityEngine): Object, GameObject, components,
// MonoBehaviour and the Transform/RectTransform hierarchy. World units are screen pixels with the
// origin at the screen centre; there is no rotation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object compares equal to null, as in the engine.
        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();

        internal virtual Object Copy() => (Object)MemberwiseClone();

        /// <summary>A deep copy of a GameObject tree with its components, or a copy of a texture.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            // The copy keeps the original's name here, unlike Unity, which adds "(Clone)". A
            // component passed in is cloned alone rather than with its whole GameObject, as Unity
            // does.
            T copy = (T)original.Copy();
            if (copy is GameObject go)
                Host.Wake(go);
            return copy;
        }

        /// <summary>
        /// The rotation argument is ignored here, unlike Unity, which applies it to the copy.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = (T)original.Copy();
            if (copy is GameObject go)
            {
                go.transform.position = position;
                Host.Wake(go);
            }
            return copy;
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) => Host.destroyQueue.Add(obj);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool _active = true;

        /// <summary>
        /// Components given to this constructor are not woken here, unlike Unity, which calls their
        /// Awake and OnEnable at once.
        /// </summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Add(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            foreach (Type t in components.Where(t => t != typeof(RectTransform)))
                Add((Component)Activator.CreateInstance(t));
            Host.objects.Add(this);
        }

        GameObject(GameObject original)
        {
            name = original.name;
            _active = original._active;
            Host.objects.Add(this);
        }

        public GameObject gameObject => this;
        public Transform transform => (Transform)components[0];
        public bool activeSelf => _active;
        public bool activeInHierarchy => _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Turning an object off calls no OnDisable here, unlike Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            if (_active == value) return;
            _active = value;
            if (value) Host.Wake(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Add(c);
            Host.Wake(c);
            return c;
        }

        void Add(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        internal override Object Copy()
        {
            GameObject copy = new GameObject(this);
            foreach (Component c in components)
                copy.Add(c.CopyFor(copy));
            foreach (Transform child in transform.children)
                ((GameObject)child.gameObject.Copy()).transform.SetParent(copy.transform, false);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal bool awoken, started;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal virtual Component CopyFor(GameObject owner)
        {
            // The clone's fields still point to the same objects as the original's, unlike Unity,
            // which redirects references to objects inside the copied tree to their copies.
            Component c = (Component)MemberwiseClone();
            c.awoken = c.started = false;
            return c;
        }
    }

    public class MonoBehaviour : Component
    {
        /// <summary>Runs the routine at once up to its first yield; `yield return null` waits a frame.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // The yielded value is never examined here, so every yield, WaitForSeconds included,
            // waits exactly one frame, unlike Unity.
            if (routine.MoveNext())
                Host.coroutines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(this, routine));
            return new Coroutine();
        }

        public static void print(object message) => Debug.Log(message);
    }

    public sealed class Coroutine { }

    public class Transform : Component, IEnumerable
    {
        internal Transform _parent;
        internal List<Transform> children = new List<Transform>();
        Vector3 _localPosition;
        Vector3 _localScale = Vector3.one;

        public virtual Vector3 localPosition { get => _localPosition; set => _localPosition = value; }
        public virtual Vector3 localScale { get => _localScale; set => _localScale = value; }

        public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition);
            set
            {
                if (parent == null) { localPosition = value; return; }
                Vector3 s = parent.lossyScale, d = value - parent.position;
                localPosition = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
            }
        }

        public Transform parent => _parent;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            _parent?.children.Remove(this);
            _parent = p;
            p?.children.Add(this);
            // Only the world position is kept; localScale is left as it was, so the world scale
            // can change, unlike Unity, which adjusts localScale too.
            if (worldPositionStays) position = world;
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        internal override Component CopyFor(GameObject owner)
        {
            Transform t = (Transform)base.CopyFor(owner);
            t._parent = null;
            t.children = new List<Transform>();
            return t;
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 anchorMin = new Vector2(.5f, .5f);
        public Vector2 anchorMax = new Vector2(.5f, .5f);
        public Vector2 pivot = new Vector2(.5f, .5f);
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 anchoredPosition;
        float _z;

        // A Canvas at the root stands at the screen centre, scaled by its scaleFactor, and its rect
        // is the screen over that factor.
        Canvas rootCanvas => parent == null ? GetComponent<Canvas>() : null;

        Rect parentRect => parent is RectTransform p ? p.rect : new Rect();

        public Rect rect
        {
            get
            {
                Canvas c = rootCanvas;
                Vector2 size = c != null
                    ? new Vector2(Screen.width, Screen.height) / c.scaleFactor
                    : sizeDelta + Vector2.Scale(anchorMax - anchorMin, parentRect.size);
                return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
            }
        }

        // The point in the parent's rect that anchoredPosition is measured from.
        Vector2 anchorReference
        {
            get
            {
                Rect pr = parentRect;
                return pr.position + Vector2.Scale(anchorMin + Vector2.Scale(anchorMax - anchorMin, pivot), pr.size);
            }
        }

        public override Vector3 localPosition
        {
            get
            {
                Vector2 p = rootCanvas != null ? Vector2.zero : anchorReference + anchoredPosition;
                return new Vector3(p.x, p.y, _z);
            }
            set { anchoredPosition = (Vector2)value - anchorReference; _z = value.z; }
        }

        public override Vector3 localScale
        {
            get { Canvas c = rootCanvas; return c != null ? Vector3.one * c.scaleFactor : base.localScale; }
            set => base.localScale = value;
        }

        /// <summary>The upper right corner relative to the upper right anchor.</summary>
        public Vector2 offsetMax
        {
            get => anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot);
            set
            {
                Vector2 d = value - offsetMax;
                sizeDelta = sizeDelta + d;
                anchoredPosition = anchoredPosition + Vector2.Scale(d, pivot);
            }
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored here, unlike Unity, whose AddComponent also adds the required
        /// component.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}

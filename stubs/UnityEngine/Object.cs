// Stand-in for the Unity engine (not the engine): objects, game objects, components and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        private string _name;
        internal bool destroyed;

        public virtual string name
        {
            get => _name;
            set => _name = value;
        }

        public static bool operator ==(Object a, Object b)
        {
            var aNull = a is null || a.destroyed;
            var bNull = b is null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static implicit operator bool(Object o) => !(o == null);

        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;

        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj, float t = 0f) => Host.ScheduleDestroy(obj, t);

        /// <summary>
        /// The root of whatever hierarchy holds the object is kept, unlike Unity, which warns and
        /// keeps nothing when given an object that is not a root.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj) => Host.KeepOnLoad(Host.ObjectOf(obj).transform.root.gameObject);

        public static T FindObjectOfType<T>() where T : Object => Host.Find<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object => Host.Find<T>().ToArray();

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            // A component passed as original fails this cast, unlike Unity, which copies its game
            // object and returns the copied component.
            var copy = Host.Clone((GameObject) (Object) original, parent);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return Host.Awaken(copy) as T;
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            var source = (GameObject) (Object) original;
            var copy = Host.Clone(source, parent);
            if (worldPositionStays) copy.transform.position = source.transform.position;
            return Host.Awaken(copy) as T;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T) Activator.CreateInstance(typeof(T), true);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Host.Register(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy =>
            activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        internal void Attach(Component component)
        {
            component.owner = this;
            components.Add(component);
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            var wasActive = activeInHierarchy;
            activeSelf = value;
            if (wasActive == activeInHierarchy) return;
            if (value) Host.Awaken(this);
            else Host.Deactivate(this);
        }

        public T AddComponent<T>() where T : Component
        {
            var component = (T) Activator.CreateInstance(typeof(T), true);
            Attach(component);
            if (activeInHierarchy && !Host.Building) Host.Wake(component);
            return component;
        }

        public bool CompareTag(string value) => tag == value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        /// <summary>The object's own first, then its active children depth first.</summary>
        public T[] GetComponentsInChildren<T>() => SelfAndActiveChildren().SelectMany(g => g.components.OfType<T>()).ToArray();

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default;
        }

        internal IEnumerable<GameObject> SelfAndActiveChildren()
        {
            yield return this;
            foreach (var child in transform.children.Where(c => c.gameObject.activeSelf).ToList())
                foreach (var g in child.gameObject.SelfAndActiveChildren())
                    yield return g;
        }

        internal IEnumerable<GameObject> Subtree()
        {
            yield return this;
            foreach (var child in transform.children.ToList())
                foreach (var g in child.gameObject.Subtree())
                    yield return g;
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string value) =>
            Host.Find<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.tag == value);

        /// <summary>
        /// Reaches behaviours even on an inactive object and is silent when none has the method,
        /// unlike Unity, which skips inactive objects and logs an error when there is no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
                Host.Call(behaviour, methodName, value);
        }

        public void SendMessageUpwards(string methodName, object value = null)
        {
            for (var t = transform; t != null; t = t.parent) t.gameObject.SendMessage(methodName, value);
        }
    }

    public class Component : Object
    {
        internal GameObject owner;
        internal bool awoken, on, started;

        public GameObject gameObject => owner;
        public Transform transform => owner.transform;

        public override string name
        {
            get => owner.name;
            set => owner.name = value;
        }

        public string tag
        {
            get => owner.tag;
            set => owner.tag = value;
        }

        public bool CompareTag(string value) => owner.tag == value;
        public T GetComponent<T>() => owner.GetComponent<T>();
        public T[] GetComponents<T>() => owner.GetComponents<T>();
        public T GetComponentInChildren<T>() => owner.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => owner.GetComponentsInChildren<T>();
        public T GetComponentInParent<T>() => owner.GetComponentInParent<T>();
        public void SendMessage(string methodName, object value = null) => owner.SendMessage(methodName, value);
        public void SendMessageUpwards(string methodName, object value = null) => owner.SendMessageUpwards(methodName, value);

        /// <summary>Gives a copied component its own state where a field holds a collection.</summary>
        internal virtual void AfterClone()
        {
        }
    }

    public class Behaviour : Component
    {
        internal bool _enabled = true;

        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (value && awoken && owner.activeInHierarchy) Host.Wake(this);
                else if (!value && on) Host.Disable(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartRoutine(this, routine);

        public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator) Host.Call(this, methodName, null));

        public void Invoke(string methodName, float time) => Host.ScheduleInvoke(this, methodName, time);
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform _parent;

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        /// <summary>
        /// Kept per transform without combining parents, unlike Unity's world rotation.
        /// </summary>
        public Quaternion rotation { get; set; } = Quaternion.identity;

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value.x, value.y, value.z);
        }

        /// <summary>
        /// Only the parent's position is added; unlike Unity, its rotation and scale are not
        /// applied.
        /// </summary>
        public Vector3 position
        {
            get => _parent is null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent is null ? value : value - _parent.position;
        }

        public Transform parent
        {
            get => _parent;
            set => SetParent(value, true);
        }

        public Transform root => _parent is null ? this : _parent.root;
        public int childCount => children.Count;

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (ReferenceEquals(newParent, _parent)) return;
            var world = position;
            _parent?.children.Remove(this);
            _parent = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays) position = world;
        }

        public Transform GetChild(int index) => children[index];

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }
}

// Stand-in for the Unity engine (not the engine): the calls a host uses to build scenes, run frames and tell
// contacts, and the object lifecycle, coroutines, invokes and scene loads behind them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.Playables;

namespace UnityEngine
{
    public static class Host
    {
        private static readonly List<GameObject> Objects = new List<GameObject>();
        private static readonly HashSet<GameObject> Kept = new HashSet<GameObject>();
        private static readonly Dictionary<int, (string name, Action build)> Scenes = new Dictionary<int, (string, Action)>();
        private static readonly List<object> Loads = new List<object>();
        private static readonly List<(Object obj, double at)> Destroys = new List<(Object, double)>();
        private static readonly List<Coroutine> Routines = new List<Coroutine>();
        private static readonly List<(MonoBehaviour behaviour, string method, double at)> Invokes = new List<(MonoBehaviour, string, double)>();
        private static readonly List<Contact> Contacts = new List<Contact>();
        private static readonly Dictionary<(Type, string), MethodInfo> Methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>The assets that Resources.LoadAll returns.</summary>
        public static readonly List<Object> Resources = new List<Object>();

        private static int _frame;

        public static bool Building { get; private set; }
        public static bool QuitRequested { get; internal set; }
        public static string SceneName { get; private set; }
        public static int SceneIndex { get; private set; } = -1;

        public static void RegisterScene(int buildIndex, string sceneName, Action build) => Scenes[buildIndex] = (sceneName, build);

        /// <summary>Destroys every object, kept ones too, and clears time, input and all that is pending.</summary>
        public static void Reset()
        {
            foreach (var root in Objects.Where(o => o.transform.parent is null).ToList()) DestroyNow(root);
            Kept.Clear();
            Loads.Clear();
            Destroys.Clear();
            Routines.Clear();
            Invokes.Clear();
            Contacts.Clear();
            Resources.Clear();
            Time.Reset();
            Input.NextFrame(Array.Empty<KeyCode>());
            Input.NextFrame(Array.Empty<KeyCode>());
            QuitRequested = false;
            SceneName = null;
            SceneIndex = -1;
        }

        /// <summary>Loads a scene now: what is not kept is destroyed, then the scene is built and awakened.</summary>
        public static void LoadScene(int buildIndex)
        {
            LoadNow(buildIndex);
            FinishDestroys();
        }

        public static void RunFrame(float length, IEnumerable<KeyCode> held)
        {
            _frame++;
            Input.NextFrame(held);
            Time.Advance(length);
            foreach (var b in Behaviours().Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start", null);
            }
            // FixedUpdate runs exactly once per frame here, with the frame's own length, unlike
            // Unity, which runs it zero or more times per frame on a fixed timestep.
            Each("FixedUpdate");
            ContactMessages();
            Each("Update");
            foreach (var routine in Routines.ToList()) Step(routine);
            Routines.RemoveAll(r => r.done);
            foreach (var invoke in Invokes.Where(i => i.at <= Time.now).ToList())
            {
                Invokes.Remove(invoke);
                if (!invoke.behaviour.destroyed) Call(invoke.behaviour, invoke.method, null);
            }
            foreach (var director in Find<PlayableDirector>().Where(d => d.enabled).ToList()) director.Advance(Time.deltaTime);
            Each("LateUpdate");
            FinishDestroys();
            while (Loads.Count > 0)
            {
                var scene = Loads[0];
                Loads.RemoveAt(0);
                // A scene name or index that was never registered throws here
                // (InvalidOperationException from First, or KeyNotFoundException in LoadNow),
                // whereas Unity logs an error and loads nothing.
                LoadNow(scene is int index ? index : Scenes.First(s => s.Value.name == (string) scene).Key);
                FinishDestroys();
            }
        }

        /// <summary>The two colliders begin to touch; the messages go out in the next frame.</summary>
        public static void Touch(Collider2D a, Collider2D b)
        {
            if (FindContact(a, b) == null) Contacts.Add(new Contact {a = a, b = b, fresh = true});
        }

        public static void Part(Collider2D a, Collider2D b) => Contacts.Remove(FindContact(a, b));

        public static IEnumerable<GameObject> AllObjects => Objects.Where(o => !o.destroyed);

        internal static void QueueLoad(object scene) => Loads.Add(scene);

        internal static void Register(GameObject gameObject) => Objects.Add(gameObject);

        internal static void KeepOnLoad(GameObject root) => Kept.Add(root);

        internal static GameObject ObjectOf(Object obj) => obj as GameObject ?? ((Component) obj).gameObject;

        internal static IEnumerable<T> Find<T>() =>
            Objects.Where(o => !o.destroyed && o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

        private static IEnumerable<MonoBehaviour> Behaviours() =>
            Find<MonoBehaviour>().Where(b => b.on && !b.destroyed && b.gameObject.activeInHierarchy);

        private static void Each(string method)
        {
            foreach (var b in Behaviours().Where(b => b.started).ToList())
                if (b.on && b.gameObject.activeInHierarchy) Call(b, method, null);
        }

        private static void LoadNow(int buildIndex)
        {
            foreach (var root in Objects.Where(o => o.transform.parent is null && !Kept.Contains(o)).ToList()) DestroyNow(root);
            Kept.RemoveWhere(o => o.destroyed);
            Contacts.Clear();
            var (sceneName, build) = Scenes[buildIndex];
            SceneName = sceneName;
            SceneIndex = buildIndex;
            var first = Objects.Count;
            Building = true;
            try
            {
                build();
            }
            finally
            {
                Building = false;
            }
            foreach (var created in Objects.Skip(first).ToList())
                if (!created.destroyed && created.activeInHierarchy)
                    foreach (var component in created.components.ToList()) Wake(component);
        }

        internal static GameObject Awaken(GameObject gameObject)
        {
            if (Building || !gameObject.activeInHierarchy) return gameObject;
            foreach (var g in gameObject.Subtree().ToList())
                if (g.activeInHierarchy)
                    foreach (var component in g.components.ToList()) Wake(component);
            return gameObject;
        }

        /// <summary>Awake once, then OnEnable where the behaviour is enabled and not yet on.</summary>
        internal static void Wake(Component component)
        {
            if (component.destroyed || !component.gameObject.activeInHierarchy) return;
            if (!component.awoken)
            {
                component.awoken = true;
                if (component is MonoBehaviour mb) Call(mb, "Awake", null);
            }
            if (component is Behaviour b && b._enabled && !b.on && !b.destroyed && b.gameObject.activeInHierarchy)
            {
                b.on = true;
                if (b is MonoBehaviour m) Call(m, "OnEnable", null);
            }
        }

        internal static void Disable(Behaviour behaviour)
        {
            behaviour.on = false;
            if (behaviour is MonoBehaviour m) Call(m, "OnDisable", null);
        }

        internal static void Deactivate(GameObject gameObject)
        {
            foreach (var g in gameObject.Subtree().ToList())
            {
                foreach (var b in g.components.OfType<Behaviour>().Where(b => b.on).ToList()) Disable(b);
                Routines.ForEach(r => r.done |= r.owner.gameObject == g);
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay) => Destroys.Add((obj, Time.now + delay));

        private static void FinishDestroys()
        {
            foreach (var item in Destroys.Where(d => d.at <= Time.now).ToList())
            {
                Destroys.Remove(item);
                if (!item.obj.destroyed) DestroyNow(item.obj);
            }
        }

        private static void DestroyNow(Object obj)
        {
            var targets = obj is GameObject g ? g.Subtree().ToList() : new List<GameObject>();
            var components = obj is Component c ? new List<Component> {c} : targets.SelectMany(t => t.components).ToList();
            foreach (var b in components.OfType<Behaviour>().Where(b => b.on)) Disable(b);
            foreach (var b in components.OfType<MonoBehaviour>().Where(b => b.awoken)) Call(b, "OnDestroy", null);
            foreach (var component in components)
            {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
            }
            foreach (var t in targets)
            {
                t.destroyed = true;
                Objects.Remove(t);
            }
            if (obj is GameObject root) root.transform.SetParent(null, false);
            Routines.ForEach(r => r.done |= r.owner.destroyed);
        }

        /// <summary>Copies the object and its children: new components of the same types with their fields
        /// copied, references inside the copied tree pointing at the copies.</summary>
        internal static GameObject Clone(GameObject original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            var copy = CloneTree(original, parent, map);
            copy.name = original.name + "(Clone)";
            foreach (var component in map.Values.OfType<Component>())
            foreach (var field in Fields(component.GetType()))
                if (field.GetValue(component) is Object value && map.TryGetValue(value, out var mapped))
                    field.SetValue(component, mapped);
            return copy;
        }

        private static GameObject CloneTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) {tag = original.tag, layer = original.layer, activeSelf = original.activeSelf};
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.rotation = original.transform.rotation;
            foreach (var component in original.components.Where(c => !(c is Transform)))
            {
                var clone = (Component) Activator.CreateInstance(component.GetType(), true);
                // Every instance field is copied, private and non-serialized ones too, and a
                // collection stays shared unless AfterClone replaces it; Unity copies only
                // serialized fields, giving lists their own copies, and leaves the rest as the new
                // instance starts them.
                foreach (var field in Fields(component.GetType())) field.SetValue(clone, field.GetValue(component));
                clone.AfterClone();
                copy.Attach(clone);
                map[component] = clone;
            }
            foreach (var child in original.transform.children.ToList()) CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        private static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (var t = type; t != typeof(Component); t = t.BaseType)
                foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return field;
        }

        /// <summary>Calls a method by name, whatever its access, with the value where it takes one.</summary>
        internal static object Call(MonoBehaviour behaviour, string name, object value)
        {
            var key = (behaviour.GetType(), name);
            if (!Methods.TryGetValue(key, out var method))
            {
                for (var t = behaviour.GetType(); method == null && t != null; t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1)
                        .OrderBy(m => m.GetParameters().Length == (value == null ? 0 : 1) ? 0 : 1)
                        .FirstOrDefault();
                Methods[key] = method;
            }
            if (method == null) return null;
            try
            {
                // An exception from the called method escapes with its own stack and ends the
                // frame, unlike Unity, which logs exceptions from message methods and carries on
                // with the frame.
                return method.Invoke(behaviour, method.GetParameters().Length == 1 ? new[] {value} : null);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        internal static void ScheduleInvoke(MonoBehaviour behaviour, string method, float delay) =>
            Invokes.Add((behaviour, method, Time.now + delay));

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Coroutine {owner = owner, body = body};
            Routines.Add(routine);
            Advance(routine);
            return routine;
        }

        private static void Step(Coroutine routine)
        {
            if (routine.done) return;
            if (routine.owner.destroyed || !routine.owner.gameObject.activeInHierarchy)
            {
                routine.done = true;
                return;
            }
            if (routine.frame == _frame) return;
            if (routine.wait is WaitForSeconds && Time.now < routine.resumeAt) return;
            if (routine.wait is Coroutine inner && !inner.done) return;
            Advance(routine);
        }

        private static void Advance(Coroutine routine)
        {
            if (!routine.body.MoveNext())
            {
                routine.done = true;
                return;
            }
            routine.wait = routine.body.Current;
            routine.frame = _frame;
            if (routine.wait is WaitForSeconds wait) routine.resumeAt = Time.now + wait.seconds;
        }

        private static Contact FindContact(Collider2D a, Collider2D b) =>
            Contacts.FirstOrDefault(c => (c.a == a && c.b == b) || (c.a == b && c.b == a));

        private static bool Touching(Collider2D c) => !c.destroyed && c.enabled && c.gameObject.activeInHierarchy;

        private static void ContactMessages()
        {
            foreach (var contact in Contacts.ToList())
            {
                if (!Touching(contact.a) || !Touching(contact.b))
                {
                    Contacts.Remove(contact);
                    continue;
                }
                // Trigger contacts get an enter and then stays, solid ones a single enter, and
                // nothing else; Unity also sends OnCollisionStay2D, OnCollisionExit2D and
                // OnTriggerExit2D, and sends none of these unless one side has a Rigidbody2D.
                var trigger = contact.a.isTrigger || contact.b.isTrigger;
                if (trigger)
                {
                    var message = contact.fresh ? "OnTriggerEnter2D" : "OnTriggerStay2D";
                    contact.a.gameObject.SendMessage(message, contact.b);
                    contact.b.gameObject.SendMessage(message, contact.a);
                }
                else if (contact.fresh)
                {
                    contact.a.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(contact.a, contact.b));
                    contact.b.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(contact.b, contact.a));
                }
                contact.fresh = false;
            }
        }

        private sealed class Contact
        {
            public Collider2D a, b;
            public bool fresh;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator body;
        internal object wait;
        internal double resumeAt;
        internal int frame;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}

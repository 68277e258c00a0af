// A plain stand-in for the Unity engine, not Unity: the scene, its objects and components, and the frames that run them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>Copies the object of original and its children, active, and returns the copy's counterpart of original.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var copy = source.Copy(map);
            copy.name += "(Clone)";
            foreach (var (from, to) in map)
            {
                if (to is Transform moved)
                    moved.position = position + (((Transform)from).position - source.transform.position);
                // A field that points into the original's own objects points into the copy's.
                for (var type = to.GetType(); type.Assembly != typeof(Object).Assembly; type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (field.GetValue(to) is Object target && map.TryGetValue(target, out var counterpart))
                            field.SetValue(to, counterpart);
            }
            copy.transform.rotation = rotation;
            // The root and every object active in the original come out active, so a copy of an
            // inactive prefab is live. Unity instead gives a clone its original's active state, so
            // an inactive original gives an inactive clone.
            foreach (var (from, to) in map)
                if (from is GameObject o && (o == source || o.activeSelf))
                    ((GameObject)to).SetActive(true);
            return (T)map[original];
        }

        /// <summary>The object and its children leave the scene at the end of the frame.</summary>
        public static void Destroy(Object obj) => Engine.destroyed.Add((GameObject)obj);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal readonly List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
            Engine.Objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (activeSelf) component.Wake();
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        /// <summary>An inactive object is a prefab: finds, frames and contacts pass it by.</summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value) foreach (var component in components.ToList()) component.Wake();
        }

        public static GameObject Find(string name) => Engine.Live.FirstOrDefault(o => o.name == name);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live.Where(o => o.tag == tag).ToArray();

        internal GameObject Copy(Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name) { tag = tag, layer = layer, activeSelf = false };
            map[this] = copy;
            map[transform] = copy.transform;
            copy.transform.position = transform.position;
            copy.transform.rotation = transform.rotation;
            copy.transform.localScale = transform.localScale;
            foreach (var component in components.Skip(1))
            {
                var clone = component.Clone();
                clone.gameObject = copy;
                copy.components.Add(clone);
                map[component] = clone;
            }
            foreach (var child in transform.children)
                child.gameObject.Copy(map).transform.SetParent(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        internal virtual void Wake() { }
        /// <summary>
        /// A clone is a shallow copy, so a list or array field is shared with the original. Unity's
        /// Instantiate instead copies serialized collections into the clone.
        /// </summary>
        internal virtual Component Clone() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new();

        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
        public Vector3 forward => rotation * new Vector3(0, 0, 1);
        public Vector3 right => rotation * new Vector3(1, 0, 0);
        public Vector3 up => rotation * new Vector3(0, 1, 0);

        /// <summary>
        /// SetParent only records the child. The child neither follows the parent's motion nor
        /// leaves an earlier parent, unlike Unity, where it does both.
        /// </summary>
        public void SetParent(Transform parent) => parent.children.Add(this);

        /// <summary>A direct child by name, or null.</summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c.gameObject.name == n);

        public void LookAt(Transform target)
        {
            var d = target.position - position;
            var pitch = Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z));
            rotation = Quaternion.Euler((float)(-pitch * 180 / Math.PI), (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI), 0);
        }
    }

    public class MonoBehaviour : Component
    {
        bool awoken, started;

        public void Invoke(string methodName, float time) => Engine.Schedule(this, time, () => Call(methodName));

        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);

        internal override void Wake()
        {
            if (awoken) return;
            awoken = true;
            Call("Awake");
        }

        /// <summary>Start comes once, before any other call but Awake.</summary>
        internal void Begin()
        {
            if (started) return;
            started = true;
            Call("Start");
        }

        internal override Component Clone()
        {
            var clone = (MonoBehaviour)base.Clone();
            clone.awoken = clone.started = false;
            return clone;
        }

        internal void Call(string method, params object[] args) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }

    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;

        public WaitForSecondsRealtime(float time) => seconds = time;
    }

    /// <summary>Stand-in only: what Unity's player loop does, one frame a call, and emptying the scene for tests.</summary>
    public static class Engine
    {
        public static readonly List<GameObject> Objects = new();
        internal static readonly HashSet<GameObject> destroyed = new();
        static readonly List<(MonoBehaviour owner, double due, Action run)> timers = new();
        static readonly HashSet<(Collider, Collider)> touching = new();
        static int frame;

        internal static double Now => frame * (double)Time.deltaTime;
        internal static IEnumerable<GameObject> Live => Objects.Where(o => o.activeSelf);
        internal static IEnumerable<T> All<T>() => Live.SelectMany(o => o.components).OfType<T>();

        internal static void Schedule(MonoBehaviour owner, double delay, Action run) => timers.Add((owner, Now + delay, run));

        /// <summary>Runs a coroutine to its next yield: WaitForSecondsRealtime, or null for the next frame.</summary>
        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                Schedule(owner, routine.Current is WaitForSecondsRealtime wait ? wait.seconds : Time.deltaTime, () => Resume(owner, routine));
        }

        public static void Frame()
        {
            var behaviours = All<MonoBehaviour>().ToList();
            foreach (var behaviour in behaviours) behaviour.Begin();
            foreach (var behaviour in behaviours) behaviour.Call("Update");
            for (int i; (i = timers.FindIndex(t => t.due <= Now + 1e-6)) >= 0;)
            {
                var timer = timers[i];
                timers.RemoveAt(i);
                timer.run();
            }
            foreach (var o in Live.ToList())
            {
                o.GetComponent<AI.NavMeshAgent>()?.Step();
                var body = o.GetComponent<Rigidbody>();
                if (body != null) o.transform.position += body.velocity * Time.deltaTime;
            }
            var colliders = All<Collider>().ToList();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var (a, b) = (colliders[i], colliders[j]);
                    if (a.gameObject == b.gameObject) continue;
                    if (!a.Overlaps(b)) touching.Remove((a, b));
                    else if (touching.Add((a, b)))
                    {
                        // Each newly overlapping pair gets OnCollisionEnter both ways, with or
                        // without a Rigidbody. Unity sends collision messages only when one of the
                        // two has a Rigidbody.
                        Touch(a.gameObject, b.gameObject);
                        Touch(b.gameObject, a.gameObject);
                    }
                }
            var gone = new HashSet<GameObject>();
            void Remove(GameObject o)
            {
                if (gone.Add(o)) foreach (var child in o.transform.children) Remove(child.gameObject);
            }
            foreach (var o in destroyed) Remove(o);
            Objects.RemoveAll(gone.Contains);
            timers.RemoveAll(t => gone.Contains(t.owner.gameObject));
            touching.RemoveWhere(pair => gone.Contains(pair.Item1.gameObject) || gone.Contains(pair.Item2.gameObject));
            destroyed.Clear();
            frame++;
            Input.pressed.Clear();
        }

        static void Touch(GameObject self, GameObject other)
        {
            foreach (var behaviour in self.components.OfType<MonoBehaviour>().ToList())
            {
                behaviour.Begin();
                behaviour.Call("OnCollisionEnter", new Collision(other));
            }
        }

        public static void Clear()
        {
            Objects.Clear();
            destroyed.Clear();
            timers.Clear();
            touching.Clear();
            frame = 0;
            Input.Release();
        }
    }
}

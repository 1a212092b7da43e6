// Stand-in for the Unity engine (UnityEngine core), not Unity itself: objects, the hierarchy, the
// lifecycle, coroutines and a fixed-step frame loop, so that the game's scripts build and run on .NET.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        internal static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();

        public virtual string name { get; set; }

        static bool Dead(Object o) => (object)o == null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : (object)a == b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original, Transform parent) where T : Object => Clone(original, parent, null, default);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent = null) where T : Object
            => Clone(original, parent, position, rotation);

        /// <summary>Copies the whole hierarchy, then its serialized fields with references into it pointed at the copies.</summary>
        static T Clone<T>(T original, Transform parent, Vector3? position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            bool loading = Simulation.loading;
            Simulation.loading = true;
            GameObject copy = source.CopyTree(map);
            copy.name = source.name + "(Clone)";
            foreach (var pair in map)
            {
                if (pair.Key is Component)
                {
                    Serializer.CopyFields(pair.Key, pair.Value, map);
                }
            }
            copy.transform.SetParent(parent, false);
            if (position.HasValue)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation;
            }
            Simulation.loading = loading;
            copy.Sync();
            return (T)map[original];
        }

        public static void Destroy(Object obj, float t = 0) => destroyQueue.Add((obj, Time.time + t));

        internal static void DestroyDue()
        {
            foreach (var entry in destroyQueue.ToArray())
            {
                if (Time.time >= entry.at)
                {
                    destroyQueue.Remove(entry);
                    DestroyImmediate(entry.obj);
                }
            }
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj is GameObject go && go)
            {
                go.DestroyTree();
            }
            else if (obj is Component c && c)
            {
                c.gameObject.components.Remove(c);
                c.Kill();
            }
            else if (obj)
            {
                obj.destroyed = true;
            }
        }

        public static T FindObjectOfType<T>() where T : Object
            => GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();

        public static Object[] FindObjectsOfType(Type type, bool includeInactive)
            => GameObject.all.Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public int layer;
        public string tag = "Untagged";

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            all.Add(this);
            transform = new Transform();
            Attach(transform);
            foreach (Type type in components)
            {
                AddComponent(type);
            }
        }

        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf != value)
            {
                activeSelf = value;
                Sync();
            }
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            Serializer.FillLists(component);
            Attach(component);
            Sync();
            return component;
        }

        void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                foreach (T found in t.gameObject.components.OfType<T>())
                {
                    return found;
                }
            }
            return default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }

        void Collect<T>(List<T> found, bool includeInactive)
        {
            if (includeInactive || activeInHierarchy)
            {
                found.AddRange(components.OfType<T>());
                foreach (Transform child in transform.children)
                {
                    child.gameObject.Collect(found, includeInactive);
                }
            }
        }

        /// <summary>Brings every behaviour below this object in line with its active state: Awake, OnEnable, OnDisable.</summary>
        internal void Sync()
        {
            if (Simulation.loading)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
            {
                behaviour.Sync();
            }
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.Sync();
            }
        }

        internal GameObject CopyTree(Dictionary<Object, Object> map)
        {
            var copy = new GameObject(name) { activeSelf = activeSelf, layer = layer, tag = tag };
            map[this] = copy;
            map[transform] = copy.transform;
            foreach (Component component in components.Skip(1))
            {
                var clone = (Component)Activator.CreateInstance(component.GetType(), true);
                copy.Attach(clone);
                map[component] = clone;
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.CopyTree(map).transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        internal void DestroyTree()
        {
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.DestroyTree();
            }
            foreach (Component component in components)
            {
                component.Kill();
            }
            destroyed = true;
            all.Remove(this);
            transform.parent?.children.Remove(transform);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);

        internal virtual void Kill() => destroyed = true;
    }

    public class MonoBehaviour : Component
    {
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        [SerializeField]
        bool isEnabled = true;
        internal bool awoken, live, started;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                isEnabled = value;
                Sync();
            }
        }

        internal void Sync()
        {
            if (Simulation.loading || destroyed)
            {
                return;
            }
            if (gameObject.activeInHierarchy && !awoken)
            {
                awoken = true;
                Call("Awake");
            }
            bool on = gameObject.activeInHierarchy && isEnabled && !destroyed;
            if (on != live)
            {
                live = on;
                Call(on ? "OnEnable" : "OnDisable");
            }
            if (!gameObject.activeInHierarchy)
            {
                Coroutine.running.ForEach(c => c.done |= c.owner == this);
            }
        }

        internal override void Kill()
        {
            if (live)
            {
                live = false;
                Call("OnDisable");
            }
            if (awoken)
            {
                Call("OnDestroy");
            }
            base.Kill();
        }

        /// <summary>Calls a message method found by name on the most derived class that declares it, as Unity does.</summary>
        internal void Call(string message, Collider other = null)
        {
            Type type = GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo method))
            {
                Type[] parameters = other == null ? Type.EmptyTypes : new[] { typeof(Collider) };
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, parameters, null);
                }
                methods[(type, message)] = method;
            }
            try
            {
                // A message declared as IEnumerator, such as Start, only has its iterator built
                // and dropped here, so its body never runs; Unity runs such a Start as a
                // coroutine.
                method?.Invoke(this, other == null ? null : new object[] { other });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { routine = routine, owner = this };
            Coroutine.running.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopCoroutine(Coroutine coroutine) => coroutine.done = true;
    }

    public sealed class Coroutine
    {
        internal static readonly List<Coroutine> running = new List<Coroutine>();
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal bool done;
        float resumeAt;
        int frame;

        internal void Step()
        {
            frame = Time.frameCount;
            try
            {
                done |= !routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                done = true;
            }
            // Only WaitForSeconds is honoured; any other yielded value, a nested IEnumerator or
            // Coroutine included, waits just one frame, unlike Unity, which waits for a nested
            // routine to finish.
            resumeAt = routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        }

        /// <summary>Resumes each coroutine once a frame, when its wait is over; ends those whose object is gone or inactive.</summary>
        internal static void ResumeAll()
        {
            foreach (Coroutine c in running.ToArray())
            {
                c.done |= c.owner == null || !c.owner.gameObject.activeInHierarchy;
                if (!c.done && c.frame < Time.frameCount && Time.time >= c.resumeAt)
                {
                    c.Step();
                }
            }
            running.RemoveAll(c => c.done);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get => parentTransform; set => SetParent(value); }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Transform root => parentTransform == null ? this : parentTransform.root;
        public Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);
        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, localPosition);
            set => localPosition = parentTransform == null ? value
                : Vector3.Scale(Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position), Vector3.Inverse(parentTransform.lossyScale));
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 oldPosition = position, oldScale = lossyScale;
            Quaternion oldRotation = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays)
            {
                position = oldPosition;
                rotation = oldRotation;
                localScale = newParent == null ? oldScale : Vector3.Scale(oldScale, Vector3.Inverse(newParent.lossyScale));
            }
            gameObject.Sync();
        }
    }

    /// <summary>The host's side: loads a scene built in code and runs frames of a fixed step on a simulated clock.</summary>
    public static class Simulation
    {
        public const float Step = 0.05f;
        internal static bool loading;

        public static void LoadScene(int buildIndex, Action build)
        {
            foreach (GameObject go in GameObject.all.ToArray())
            {
                // Unloading only flags objects as destroyed: no OnDisable or OnDestroy runs,
                // unlike a Unity scene load.
                go.destroyed = true;
                go.components.ForEach(c => c.destroyed = true);
            }
            GameObject.all.Clear();
            Coroutine.running.Clear();
            Object.destroyQueue.Clear();
            Physics.touching.Clear();
            UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.axes.Clear();
            Time.Reset();
            // Reseeds Random with 0 on every load, which Unity does not do.
            Random.InitState(0);
            SceneManagement.SceneManager.buildIndex = buildIndex;
            loading = true;
            try
            {
                build();
            }
            finally
            {
                loading = false;
            }
            foreach (GameObject go in GameObject.all.ToArray())
            {
                if (go.transform.parent == null)
                {
                    go.Sync();
                }
            }
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                // Every frame is a fixed 0.05 s, scaled by timeScale for deltaTime, rather than a
                // measured frame time.
                Time.Advance(Step);
                MonoBehaviour[] behaviours = GameObject.all.ToArray().SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray();
                foreach (MonoBehaviour b in behaviours.Where(b => b.live && !b.started))
                {
                    b.started = true;
                    b.Call("Start");
                }
                Physics.Simulate();
                foreach (MonoBehaviour b in behaviours.Where(b => b.live && b.started))
                {
                    // Only Start and Update are sent each frame; FixedUpdate and LateUpdate are
                    // never sent, unlike in Unity.
                    b.Call("Update");
                }
                Coroutine.ResumeAll();
                Object.DestroyDue();
            }
        }
    }

    /// <summary>What Unity's serializer does: public and [SerializeField] fields, lists never null.</summary>
    static class Serializer
    {
        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && Serializable(f.FieldType))
                    {
                        yield return f;
                    }
                }
            }
        }

        /// <summary>
        /// Nested lists or arrays pass this test, though Unity does not serialize collections of
        /// collections.
        /// </summary>
        static bool Serializable(Type t) => t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
            || (t.IsArray ? Serializable(t.GetElementType()) : t.IsGenericType ? t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0])
            : t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System"));

        internal static void FillLists(object target)
        {
            foreach (FieldInfo f in Fields(target.GetType()))
            {
                if (f.GetValue(target) == null && (f.FieldType.IsArray || f.FieldType.IsGenericType))
                {
                    f.SetValue(target, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType));
                }
            }
        }

        internal static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in Fields(source.GetType()))
            {
                f.SetValue(target, Remap(f.GetValue(source), map));
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out Object copy) ? copy : o;
                case Array array:
                    Array newArray = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++)
                    {
                        newArray.SetValue(Remap(array.GetValue(i), map), i);
                    }
                    return newArray;
                case IList list:
                    var newList = (IList)Activator.CreateInstance(list.GetType());
                    foreach (object item in list)
                    {
                        newList.Add(Remap(item, map));
                    }
                    return newList;
                case null:
                case string _:
                    return value;
            }
            if (value.GetType().IsValueType)
            {
                return value;
            }
            object inline = Activator.CreateInstance(value.GetType(), true);
            CopyFields(value, inline, map);
            return inline;
        }
    }
}

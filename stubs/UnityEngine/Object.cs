// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): not the engine, only what src/ and the host use. Lifecycle calls,
// invokes and coroutines are run by Host (Host.cs) on its frames.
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
        public virtual string name { get; set; } = "";

        /// <summary>False when null or destroyed.</summary>
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object o) => Host.destroyQueue.Add(o);

        /// <summary>
        /// Marks the object wherever it sits in the hierarchy, while Unity keeps only root objects
        /// (or components on them) across loads and only warns for the others.
        /// </summary>
        public static void DontDestroyOnLoad(Object o) => ((o as Component)?.gameObject ?? (GameObject)o).keep = true;

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Instantiate(original, position, (Quaternion?)rotation);

        /// <summary>Copies a GameObject with its children and components; references into the copied
        /// tree point at the copy. The copy wakes at once.</summary>
        static T Instantiate<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            // Only a Component or a GameObject can be copied here. Any other Object, such as a
            // Material, leaves source null, and Copy then throws, while Unity's Instantiate copies
            // any Object.
            var source = (original as Component)?.gameObject ?? original as GameObject;
            var map = new Dictionary<object, object>();
            Host.building++;
            var copy = Copy(source, null, map);
            foreach (var c in copy.Tree(false).SelectMany(g => g.components.Skip(1)))
                for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(c, Remap(f.GetValue(c), map));
            Host.building--;
            copy.name = source.name + "(Clone)";
            if (position.HasValue) { copy.transform.position = position.Value; copy.transform.rotation = rotation.Value; }
            Host.Wake(copy);
            return (T)map[original];
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.parent = parent;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (var c in source.components.Skip(1))
            {
                // Every field is copied, including private and non-serialized ones, and the loop
                // in Instantiate remaps all of them. Unity copies only serialized fields and
                // leaves the rest at their initial values.
                var clone = (Component)c.MemberwiseCopy();
                clone.gameObject = go;
                if (clone is Behaviour b) { b.awoken = b.started = false; }
                go.components.Add(clone);
                map[c] = clone;
            }
            foreach (var child in source.transform.children)
                Copy(child.gameObject, go.transform, map);
            return go;
        }

        /// <summary>
        /// Only a direct Object field or an Object[] array is pointed at the copy. A List of
        /// references keeps pointing at the originals, while Unity also remaps serialized lists.
        /// </summary>
        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value is Object o && map.TryGetValue(o, out var mapped)) return mapped;
            if (value is Object[] array && array.Any(map.ContainsKey))
            {
                var copy = (Object[])array.Clone();
                for (int i = 0; i < copy.Length; i++) copy[i] = (Object)Remap(copy[i], map);
                return copy;
            }
            return value;
        }

        internal object MemberwiseCopy() => MemberwiseClone();
        public override string ToString() => name;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep, asset;
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            Host.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>Wakes and enables the scripts that become active, or disables those that stop being active.</summary>
        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (Host.building > 0 || asset) return;
            if (!was && activeInHierarchy) Host.Wake(this, true);
            else if (was && !activeInHierarchy)
                foreach (var b in Tree(true).SelectMany(g => g.components).OfType<Behaviour>().ToList())
                    if (b.awoken && b.enabled) Host.Call(b, "OnDisable");
        }

        /// <summary>This object and its descendants; with activeOnly, inactive children are skipped.</summary>
        internal IEnumerable<GameObject> Tree(bool activeOnly)
        {
            yield return this;
            foreach (var child in transform.children.ToList())
                if (!activeOnly || child.gameObject.activeSelf)
                    foreach (var g in child.gameObject.Tree(activeOnly)) yield return g;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (Host.building == 0 && !asset && activeInHierarchy) Host.Wake(this);
            return c;
        }

        public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => Tree(true).Where(g => g == this || g.activeSelf).SelectMany(g => g.GetComponents<T>()).ToArray();

        /// <summary>Calls the method of that name, with the value or none, on every script of this object.</summary>
        public void SendMessage(string method, object value = null)
        {
            // A message that no component has a method for is silently ignored. Unity's default,
            // SendMessageOptions.RequireReceiver, logs an error.
            foreach (var c in components.ToList())
            {
                var m = Host.Find(c.GetType(), method);
                if (m == null) continue;
                var p = m.GetParameters();
                Host.Invoke(m, c, p.Length == 0 ? null : new[] { value is IConvertible && p[0].ParameterType != typeof(object) ? Convert.ChangeType(value, p[0].ParameterType) : value });
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
        internal bool awoken, started;
        bool _enabled = true;
        public bool isActiveAndEnabled => _enabled && gameObject.activeInHierarchy && !destroyed;

        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (awoken && gameObject.activeInHierarchy) Host.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) => Debug.Log(message);

        /// <summary>Calls the method of that name, public or not, after the delay, even while the object is inactive.</summary>
        public void Invoke(string method, float time) => Host.invokes.Add(new Host.Timer { owner = this, method = method, at = Host.clock + time, rate = -1 });
        public void InvokeRepeating(string method, float time, float rate) => Host.invokes.Add(new Host.Timer { owner = this, method = method, at = Host.clock + time, rate = rate });
        public void CancelInvoke(string method) => Host.invokes.RemoveAll(t => t.owner == this && t.method == method);
        public void CancelInvoke() => Host.invokes.RemoveAll(t => t.owner == this);

        /// <summary>
        /// This starts even when the GameObject is inactive, while Unity refuses to start the
        /// coroutine and logs an error.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            Host.Step(c);
            return c;
        }
    }

    public class Transform : Component, IEnumerable
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        /// <summary>Setting it keeps the local position, rotation and scale.</summary>
        public Transform parent
        {
            get => _parent;
            // Unity's parent setter keeps the world position, rotation and scale instead, and
            // changes the local values to match.
            set { _parent?.children.Remove(this); _parent = value; value?.children.Add(this); }
        }

        public Vector3 lossyScale => _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);

        public Vector3 position
        {
            get => _parent == null ? localPosition : _parent.position + _parent.rotation * Vector3.Scale(_parent.lossyScale, localPosition);
            set
            {
                if (_parent == null) { localPosition = value; return; }
                var s = _parent.lossyScale;
                var v = Quaternion.Inverse(_parent.rotation) * (value - _parent.position);
                localPosition = new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
            }
        }

        public Quaternion rotation
        {
            get => _parent == null ? localRotation : _parent.rotation * localRotation;
            set => localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 up => rotation * Vector3.up;
        public Vector3 right => rotation * Vector3.right;
        public Vector3 forward => rotation * Vector3.forward;

        /// <summary>Turns forward toward the target, keeping the world's up.</summary>
        public void LookAt(Transform target)
        {
            var d = target.position - position;
            if (d.magnitude < 1e-5f) return;
            rotation = Quaternion.Euler(-MathF.Asin(d.y / d.magnitude) * Mathf.Rad2Deg, MathF.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double at;
        internal bool endOfFrame;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }
}

// Stand-in for the Unity engine's objects: Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform and RectTransform. The life cycle and frames that drive them are in Host.cs.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        static bool IsNull(Object o) => (object)o == null || o.destroyed;
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : (object)a == (object)b;
        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Only GameObjects can be cloned here, and passing a component fails the cast; Unity
        /// clones the component's GameObject and returns the matching component of the copy.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => (T)(Object)Host.Clone((GameObject)(Object)original, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)(Object)Host.Clone((GameObject)(Object)original, t => { t.position = position; t.rotation = rotation; });
        /// <summary>
        /// Destroying anything but a GameObject does nothing in this stub, whereas Unity removes a
        /// destroyed component from its GameObject.
        /// </summary>
        public static void Destroy(Object obj) { if (obj is GameObject go) Host.destroying.Add(go); }
        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).keep = true;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool asset, keep, active = true;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name = "GameObject", params System.Type[] components)
        {
            this.name = name;
            // Of the listed component types only RectTransform is honoured, and it only picks the
            // transform; Unity adds every listed component to the new object.
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(transform);
            Host.scene.Add(this);
        }

        internal GameObject(string name, Transform t) { this.name = name; transform = t; Attach(t); }
        internal void Attach(Component c) { c.go = this; components.Add(c); }

        public bool activeSelf => active;
        internal bool activeInHierarchy => active && (transform.parentT == null || transform.parentT.go.activeInHierarchy);
        internal bool live => !asset && !destroyed && activeInHierarchy;

        public void SetActive(bool value)
        {
            active = value;
            if (value) Host.AwakeTree(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component, new() { var c = new T(); Attach(c); return c; }

        public static GameObject FindGameObjectWithTag(string tag) => Host.scene.FirstOrDefault(g => g.tag == tag && g.live);
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.scene.Where(g => g.tag == tag && g.live).ToArray();

        public void SendMessage(string methodName, object value)
        {
            foreach (var c in components.OfType<MonoBehaviour>().ToList()) Host.Call(c, methodName, value);
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, started;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public string tag { get => go.tag; set => go.tag = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        internal Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here, so switching it calls no OnEnable or OnDisable, which Unity calls
        /// when a MonoBehaviour's enabled property changes.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Host.timers.Add(new Host.Timer { owner = this, method = methodName, due = Time.time + time });
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Host.timers.Add(new Host.Timer { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });
        public void CancelInvoke() => Host.timers.RemoveAll(t => t.owner == (object)this);
        public void CancelInvoke(string methodName) => Host.timers.RemoveAll(t => t.owner == (object)this && t.method == methodName);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var r = new Coroutine { owner = this, routine = routine };
            Host.Step(r);
            return r;
        }

        public static void print(object message) => Debug.Log(message);
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float wake;
        internal int frame;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get => parentT; set => SetParent(value); }

        public void SetParent(Transform p)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            parentT?.children.Remove(this);
            parentT = p;
            p?.children.Add(this);
            position = pos;
            rotation = rot;
        }

        Vector3 lossyScale => parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale);

        public Vector3 position
        {
            get => parentT == null ? localPosition : parentT.TransformPoint(localPosition);
            set => localPosition = parentT == null ? value : parentT.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentT == null ? localRotation : parentT.rotation * localRotation;
            set => localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }

        public Vector3 forward => rotation * new Vector3(0, 0, 1);

        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        public Vector3 TransformPoint(float x, float y, float z) => TransformPoint(new Vector3(x, y, z));

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale, l = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(l.x / s.x, l.y / s.y, l.z / s.z);
        }

        public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (var part in n.Split('/')) t = t?.children.FirstOrDefault(c => c.go.name == part);
            return t;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}

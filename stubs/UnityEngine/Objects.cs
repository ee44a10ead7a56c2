// Stand-in for Unity 4's object model (UnityEngine): Object, GameObject, Component, Transform,
// Behaviour and MonoBehaviour, with Unity's rules for finds, activation, messages, Invoke and
// coroutines. Engine.cs runs them frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        /// <summary>False for null and for a destroyed object, as in Unity.</summary>
        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if (!a || !b) return !a && !b;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object other && this == other; }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static Object Instantiate(Object original) { return Engine.Instantiate(original, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Engine.Instantiate(original, position, rotation);
        }
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) { if (obj) Engine.pendingDestroys.Add(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            Engine.kept.Add(go.transform.root.gameObject);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Func<GameObject> builder;
        bool active = true;
        /// <summary>
        /// Any string is taken as a tag here, where Unity throws when a tag that is not defined in
        /// the tag manager is set.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            if (inScene) Engine.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (value == active) return;
            bool was = activeInHierarchy;
            active = value;
            if (was && !activeInHierarchy) Engine.Deactivated(this);
            if (!was && activeInHierarchy) Engine.Awaken(this);
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components) if (c is T t) return t;
            return null;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Attach(c);
            if (c is MonoBehaviour mb)
            {
                Engine.behaviours.Add(mb);
                if (Engine.building == 0 && activeInHierarchy) Engine.Awaken(mb);
            }
            return c;
        }

        void Attach(Component c) { c.gameObject = this; components.Add(c); }

        /// <summary>Calls the method of that exact name on every script of the object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour) Engine.Call(c, methodName, value);
        }

        /// <summary>
        /// Compares whole names, so a name containing slashes matches only an object named that
        /// way, where Unity reads it as a path down the hierarchy.
        /// </summary>
        public static GameObject Find(string name) { return Engine.FindFirst(g => g.name == name); }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        public static GameObject FindGameObjectWithTag(string tag) { return Engine.FindFirst(g => g.tag == tag); }
        /// <summary>
        /// Any tag is accepted and an unknown one gives an empty array, where Unity throws for a
        /// tag that is not defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.FindAll(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }

        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }

        public AudioSource audio { get { return gameObject.audio; } }
        public Collider collider { get { return gameObject.collider; } }
        public Camera camera { get { return gameObject.camera; } }
        public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        /// <summary>Setting it keeps the world position and rotation.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.Find(c => c.gameObject.name == part);
                if (t == null) return null;
            }
            return t;
        }

        Vector3 lossyScale
        {
            get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
        }

        public Vector3 position
        {
            get
            {
                if (parentTransform == null) return localPosition;
                return parentTransform.position + parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, localPosition);
            }
            set
            {
                if (parentTransform == null) { localPosition = value; return; }
                Vector3 s = parentTransform.lossyScale;
                Vector3 v = Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
                localPosition = new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
            }
        }

        static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position, Vector3.up); }

        /// <summary>Turns about the object's own axes.</summary>
        public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(float x, float y, float z) { position = position + rotation * new Vector3(x, y, z); }

        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here, so changing it calls no OnEnable or OnDisable, unlike Unity's
        /// enabled property.
        /// </summary>
        public bool enabled = true;
    }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal object waitFor;
        internal double resumeAt;
        internal bool done;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal readonly List<KeyValuePair<double, string>> invokes = new List<KeyValuePair<double, string>>();
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        /// <summary>Calls the named method after that many seconds of scaled time.</summary>
        public void Invoke(string methodName, float time)
        {
            invokes.Add(new KeyValuePair<double, string>(Engine.time + time, methodName));
        }

        public bool IsInvoking(string methodName)
        {
            return invokes.Exists(i => i.Value == methodName);
        }

        /// <summary>Runs the routine to its first yield at once, then on from frame to frame.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { routine = routine };
            coroutines.Add(c);
            Engine.Step(this, c);
            return c;
        }
    }
}

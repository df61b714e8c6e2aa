// Stand-in for the Unity engine (the host program): objects, game objects, components, transforms and
// scripts, with Unity's null rules, copying by Instantiate and the script life cycle (see Engine.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string _name = "";
        internal bool destroyed;
        public virtual string name { get => _name; set => _name = value; }

        // A destroyed object equals null, as in Unity.
        static bool Dead(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : !Dead(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;
        internal Object Copy() => (Object)MemberwiseClone();

        public static Object Instantiate(Object original)
        {
            if (original is GameObject go) return Engine.Clone(go);
            // A component is copied alone: the copy still points at the original's GameObject and
            // sits on none, unlike Unity, which copies the whole GameObject and returns that
            // copy's component.
            Object o = original.Copy();
            o.destroyed = false;
            o.name = original.name + "(Clone)";
            return o;
        }
        /// <summary>
        /// Destruction happens at once here, unlike Unity, which waits until the current frame's
        /// Update loop is over.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (o is GameObject go) Engine.Destroy(go);
            else if (o is Component c && c) { c.destroyed = true; c.gameObject.components.Remove(c); }
            else if (o != null) o.destroyed = true;
        }
        /// <summary>
        /// Does nothing here, unlike Unity, which keeps the object when a new scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object o) { }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true, asset;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Activation wakes scripts with Awake only; OnEnable and OnDisable are never sent, unlike
        /// Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (!asset && was != activeInHierarchy) Engine.Activated(this, activeInHierarchy);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t) return t;
            return default;
        }
        public T[] GetComponents<T>()
        {
            var l = new List<T>();
            foreach (Component c in components) if (c is T t) l.Add(t);
            return l.ToArray();
        }
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            if (!Engine.Loading && !asset && activeInHierarchy) Engine.Wake(c);
            return c;
        }

        /// <summary>
        /// Matches the exact name only, unlike Unity, which also takes a slash-separated path
        /// through parents.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject g in Engine.objects) if (g.name == name && g.activeInHierarchy) return g;
            return null;
        }
        /// <summary>
        /// A tag that is not defined gives an empty result here, and null from
        /// FindGameObjectWithTag, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var l = new List<GameObject>();
            foreach (GameObject g in Engine.objects) if (g.tag == tag && g.activeInHierarchy) l.Add(g);
            return l.ToArray();
        }
        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] a = FindGameObjectsWithTag(tag);
            return a.Length > 0 ? a[0] : null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StopCoroutine(IEnumerator routine) => Engine.routines.RemoveAll(r => r.e == routine);
    }

    public sealed class Transform : Component
    {
        internal Vector3 localPos;
        internal Quaternion localRot = Quaternion.identity;
        internal Transform par;
        internal List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => par;
            set
            {
                Vector3 p = position; Quaternion r = rotation;
                par?.children.Remove(this);
                par = value;
                par?.children.Add(this);
                position = p; rotation = r;
            }
        }
        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Vector3 position
        {
            get => par == null ? localPos : par.rotation * localPos + par.position;
            set => localPos = par == null ? value : Quaternion.Inverse(par.rotation) * (value - par.position);
        }
        public Quaternion rotation
        {
            get => par == null ? localRot : par.rotation * localRot;
            set => localRot = Quaternion.Normalize(par == null ? value : Quaternion.Inverse(par.rotation) * value);
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRot.eulerAngles; set => localRot = Quaternion.Euler(value); }
        public Vector3 up => rotation * Vector3.up;
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;

        /// <summary>
        /// Matches a direct child's name only, unlike Unity's Transform.Find, which also follows
        /// slash-separated paths.
        /// </summary>
        public Transform Find(string n) => children.Find(c => c.name == n);
        public void Translate(Vector3 v) => position += rotation * v;
        public void Rotate(float x, float y, float z) => rotation = rotation * Quaternion.Euler(x, y, z);
        public void LookAt(Vector3 p) { if (p != position) rotation = Quaternion.LookRotation(p - position); }
        public Vector3 TransformDirection(Vector3 v) => rotation * v;
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator e;
        internal float wakeAt;
        internal int frame;
        internal bool endOfFrame;
    }
    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class HideInInspector : Attribute { }
    public sealed class RequireComponent : Attribute { public RequireComponent(Type t) { } }
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
}

namespace UnityEngine.UI { }

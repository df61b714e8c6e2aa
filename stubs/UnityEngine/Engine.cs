// Stand-in for the Unity engine (the host program): the world, the frame loop, coroutines and a simple
// sphere physics. Not part of Unity's API: the start and the tests drive the game through this class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> routines = new List<Coroutine>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static Dictionary<string, Object> Prefabs = new Dictionary<string, Object>();
        public static bool QuitRequested;
        internal static bool Loading;
        static int FrameCount;
        public static IEnumerable<GameObject> Objects => objects;

        public static void Reset(int seed)
        {
            objects.Clear(); routines.Clear(); touching.Clear(); keys.Clear(); Prefabs.Clear();
            Random.rng = new System.Random(seed);
            Time.time = 0; FrameCount = 0; QuitRequested = false;
            PlayerPrefs.Load(Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt");
        }

        // Objects made while a scene loads wake together once their fields are set, as in a Unity scene.
        public static void Load(Action build)
        {
            Loading = true;
            try { build(); } finally { Loading = false; }
            foreach (GameObject g in objects.ToArray())
                if (g.activeInHierarchy) foreach (Component c in g.components.ToArray()) Wake(c);
        }

        public static void Prefab(GameObject go)
        {
            objects.Remove(go);
            go.asset = true;
            foreach (Transform t in go.transform.children) Prefab(t.gameObject);
        }

        public static void PressKey(KeyCode k) => keys.Add(k);

        public static void Frames(int n) { for (int i = 0; i < n && !QuitRequested; i++) Frame(); }

        public static void Frame()
        {
            FrameCount++;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour b in Running()) if (!b.started && Runs(b)) { b.started = true; Call(b, "Start"); }
            foreach (MonoBehaviour b in Running()) if (b.started && Runs(b)) Call(b, "Update");
            Resume(false);
            // FixedUpdate runs once a frame, after Update and with the frame's deltaTime, unlike
            // Unity, which runs it before Update zero or more times at a fixed step.
            foreach (MonoBehaviour b in Running()) if (b.started && Runs(b)) Call(b, "FixedUpdate");
            Physics.Step();
            foreach (MonoBehaviour b in Running()) if (b.started && Runs(b)) Call(b, "LateUpdate");
            Resume(true);
            keys.Clear();
        }

        static bool Runs(MonoBehaviour b) => b && b.enabled && b.gameObject.activeInHierarchy;
        static List<MonoBehaviour> Running()
        {
            var l = new List<MonoBehaviour>();
            foreach (GameObject g in objects.ToArray())
                if (g.activeInHierarchy) foreach (Component c in g.components.ToArray()) if (c is MonoBehaviour b) l.Add(b);
            return l;
        }

        // Calls a script message by name, public or not; an exception is printed, as Unity logs it, and play goes on.
        internal static void Call(MonoBehaviour b, string message, object arg = null)
        {
            Type t = b.GetType();
            if (!methods.TryGetValue((t, message), out MethodInfo m))
                methods[(t, message)] = m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try { m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Console.WriteLine("Exception in " + t.Name + "." + message + ": " + e.InnerException); }
        }

        internal static void Wake(Component c)
        {
            if (c is MonoBehaviour b && !b.awoken) { b.awoken = true; Call(b, "Awake"); }
        }

        internal static void Activated(GameObject go, bool on)
        {
            if (on)
            {
                foreach (Component c in go.components.ToArray()) if (!Loading) Wake(c);
                foreach (Transform t in go.transform.children.ToArray()) if (t.gameObject.active) Activated(t.gameObject, true);
            }
            else routines.RemoveAll(r => !r.owner.gameObject.activeInHierarchy);
        }

        internal static void Destroy(GameObject go)
        {
            if (!go) return;
            foreach (Transform t in go.transform.children.ToArray()) Destroy(t.gameObject);
            go.transform.par?.children.Remove(go.transform);
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            objects.Remove(go);
            routines.RemoveAll(r => r.owner.gameObject == go);
        }

        // Copies a tree of objects; references that point inside the tree are pointed at the copies.
        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(original, null, map);
            copy.name = original.name + "(Clone)";
            foreach (Object o in map.Values)
            {
                if (!(o is MonoBehaviour b)) continue;
                for (Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Only Object references and arrays of them are pointed at the copies;
                        // lists and arrays of other types stay shared between original and copy,
                        // unlike Unity, which copies serialized lists and arrays.
                        object v = f.GetValue(b);
                        if (v is Object r && map.TryGetValue(r, out Object n)) f.SetValue(b, n);
                        else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
                        {
                            Array na = (Array)a.Clone();
                            for (int i = 0; i < na.Length; i++)
                                if (na.GetValue(i) is Object e && map.TryGetValue(e, out Object ne)) na.SetValue(ne, i);
                            f.SetValue(b, na);
                        }
                    }
            }
            if (copy.activeInHierarchy) Activated(copy, true);
            return copy;
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag, active = src.active };
            map[src] = go; map[src.transform] = go.transform;
            go.transform.par = parent;
            parent?.children.Add(go.transform);
            go.transform.localPos = src.transform.localPos;
            go.transform.localRot = src.transform.localRot;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                Component n = (Component)c.Copy();
                n.gameObject = go;
                if (n is MonoBehaviour b) b.awoken = b.started = false;
                go.components.Add(n);
                map[c] = n;
            }
            foreach (Transform t in src.transform.children) CloneTree(t.gameObject, go.transform, map);
            return go;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator e)
        {
            var r = new Coroutine { owner = owner, e = e };
            Step(r);
            return r;
        }

        // Runs a coroutine to its next yield and files it by what it waits for.
        static void Step(Coroutine r)
        {
            routines.Remove(r);
            try { if (!r.e.MoveNext()) return; }
            catch (Exception ex) { Console.WriteLine("Exception in coroutine of " + r.owner.GetType().Name + ": " + ex); return; }
            r.frame = FrameCount;
            // Any yielded value other than WaitForEndOfFrame or WaitForSeconds, a Coroutine
            // included, resumes next frame, unlike Unity, which waits for a yielded coroutine to
            // finish.
            r.endOfFrame = r.e.Current is WaitForEndOfFrame;
            r.wakeAt = r.e.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
            routines.Add(r);
        }

        static void Resume(bool endOfFrame)
        {
            foreach (Coroutine r in routines.ToArray())
                if (routines.Contains(r) && r.endOfFrame == endOfFrame && (endOfFrame || r.frame < FrameCount) && Time.time >= r.wakeAt - 1e-4f)
                    Step(r);
        }

        internal static List<Collider> Colliders()
        {
            var l = new List<Collider>();
            foreach (GameObject g in objects)
                if (g.activeInHierarchy) foreach (Component c in g.components) if (c is Collider k && k.enabled) l.Add(k);
            return l;
        }

        // Sends enter and exit messages for sphere pairs that start or stop touching; one of each pair needs a Rigidbody.
        internal static void PhysicsStep()
        {
            // Every enabled collider is tested as a sphere of its radius, unlike Unity, whose
            // colliders keep their box, capsule or mesh shapes.
            List<Collider> all = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (a.gameObject == b.gameObject || (a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null)) continue;
                    if (Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius) now.Add((a, b));
                }
            foreach (var p in now)
                if (!touching.Contains(p) && p.Item1 && p.Item2)
                {
                    if (p.Item1.isTrigger || p.Item2.isTrigger) { Send(p.Item1, "OnTriggerEnter", p.Item2); Send(p.Item2, "OnTriggerEnter", p.Item1); }
                    else
                    {
                        Vector3 point = (p.Item1.transform.position + p.Item2.transform.position) / 2;
                        Send(p.Item1, "OnCollisionEnter", new Collision(p.Item2.gameObject, point));
                        Send(p.Item2, "OnCollisionEnter", new Collision(p.Item1.gameObject, point));
                    }
                }
            // Only pairs with a trigger get an exit message; OnCollisionExit and the Stay messages
            // are never sent, unlike Unity.
            foreach (var p in touching)
                if (!now.Contains(p) && p.Item1 && p.Item2 && p.Item1.gameObject.activeInHierarchy && p.Item2.gameObject.activeInHierarchy && (p.Item1.isTrigger || p.Item2.isTrigger))
                { Send(p.Item1, "OnTriggerExit", p.Item2); Send(p.Item2, "OnTriggerExit", p.Item1); }
            touching = now;
        }

        // As Unity, trigger and collision messages reach disabled scripts too.
        static void Send(Collider to, string message, object arg)
        {
            if (!to.gameObject.activeInHierarchy) return;
            foreach (Component c in to.gameObject.components.ToArray()) if (c is MonoBehaviour b) Call(b, message, arg);
        }
    }
}

// Unity engine stand-in (not the engine): the player loop that Unity runs, driven by the host.
// The host registers scenes, runs frames and delivers contacts; the rest is for the other stubs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static int frame;
        static int holdAwake;
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>Every object of the active scene, active or not, in creation order.</summary>
        public static IReadOnlyList<GameObject> SceneObjects => objects;

        /// <summary>Takes an object and its children out of the scene: a prefab or other asset.</summary>
        public static GameObject Asset(GameObject go)
        {
            foreach (var t in go.SelfAndDescendants())
            {
                t.gameObject.inScene = false;
                objects.Remove(t.gameObject);
            }
            return go;
        }

        static IEnumerable<Transform> SelfAndDescendants(this GameObject go)
        {
            yield return go.transform;
            foreach (var child in go.transform.children.ToList())
                foreach (var t in child.gameObject.SelfAndDescendants()) yield return t;
        }

        internal static void Register(GameObject go)
        {
            go.inScene = true;
            objects.Add(go);
        }

        internal static void Attach(GameObject go, Component component)
        {
            component.owner = go;
            go.components.Add(component);
        }

        internal static void Awaken(Component component)
        {
            if (holdAwake > 0 || component is not MonoBehaviour mb || mb.awoken) return;
            if (!mb.gameObject.inScene || !mb.gameObject.activeInHierarchy) return;
            mb.awoken = true;
            Send(mb, "Awake");
        }

        internal static void Activated(GameObject go)
        {
            foreach (var t in go.SelfAndDescendants().ToList())
                foreach (var c in t.gameObject.components.ToList()) Awaken(c);
        }

        internal static void StopCoroutinesIn(GameObject go)
        {
            var inside = go.SelfAndDescendants().Select(t => t.gameObject).ToHashSet();
            coroutines.RemoveAll(c => inside.Contains(c.owner.gameObject));
        }

        /// <summary>Calls a message method (public or private) on a script, as Unity does, and
        /// logs what it throws instead of passing it on.</summary>
        public static object Send(Component target, string message, params object[] args)
        {
            var type = target.GetType();
            // Only a method whose parameter count matches args is found. An OnCollisionEnter or
            // OnTriggerEnter declared with no parameter is therefore never called here, though
            // Unity calls it.
            if (!methods.TryGetValue((type, message, args.Length), out var method))
            {
                method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
                methods[(type, message, args.Length)] = method;
            }
            if (method == null) return null;
            try { return method.Invoke(target, args); }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
            return null;
        }

        public static void LogException(Exception e)
        {
            string at = e.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
            Debug.LogError(e.GetType().Name + ": " + e.Message + (at == null ? "" : " " + at));
        }

        /// <summary>Delivers a contact to the scripts of both objects, as the physics engine does.
        /// Trigger messages take the other's Collider, collision messages a Collision.</summary>
        public static void Contact(string message, GameObject a, GameObject b)
        {
            bool trigger = message.StartsWith("OnTrigger");
            object ArgFor(GameObject other) => trigger
                ? (object)(other.GetComponent<Collider>() ?? other.AddComponent<Collider>())
                : new Collision(other);
            object argA = ArgFor(b), argB = ArgFor(a);
            // A trigger contact gives the other object a Collider if it lacks one, which Unity
            // never does; Unity reports contacts only between objects that already have colliders.
            foreach (var c in a.components.OfType<MonoBehaviour>().ToList()) if (a.activeInHierarchy) Send(c, message, argA);
            foreach (var c in b.components.OfType<MonoBehaviour>().ToList()) if (b.activeInHierarchy) Send(c, message, argB);
        }

        internal static T Clone<T>(T original, Transform parent, bool setPose, Vector3 position, Quaternion rotation) where T : Object
        {
            var source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            holdAwake++;
            var clone = CloneTree(source, map);
            holdAwake--;
            foreach (var pair in map.Where(p => p.Key is Component && p.Key is not Transform).ToList())
                CopyFields(pair.Key, pair.Value, map);
            clone.name = source.name + "(Clone)";
            if (parent != null) clone.transform.SetParent(parent, false);
            if (setPose)
            {
                clone.transform.position = position;
                clone.transform.rotation = rotation;
            }
            if (holdAwake == 0) Activated(clone);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            if (!source.activeSelf) go.SetActive(false);
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localEulerAngles = source.transform.localEulerAngles;
            go.transform.localScale = source.transform.localScale;
            foreach (var component in source.components.Where(c => c is not Transform))
            {
                var copy = (Component)Activator.CreateInstance(component.GetType(), true);
                Attach(go, copy);
                map[component] = copy;
            }
            foreach (var child in source.transform.children)
                CloneTree(child.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }

        // Engine components copy their whole state; scripts copy what Unity serializes (public or
        // [SerializeField] fields). References into the cloned hierarchy point at the clone.
        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (var type = from.GetType(); type != typeof(Component); type = type.BaseType)
            {
                bool engine = type.Assembly == typeof(Engine).Assembly;
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized) continue;
                    if (!engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
                    // Each copied field is assigned by reference, so a serializable plain class or
                    // a collection of non-object values is shared by original and clone, where
                    // Unity gives the clone its own copy.
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
            if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0]))
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }

        internal static void Step(Coroutine c)
        {
            c.steppedFrame = frame;
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { LogException(e); more = false; }
            if (!more) { coroutines.Remove(c); return; }
            // Anything but WaitForSeconds resumes next frame. Yielding a nested coroutine,
            // WaitForEndOfFrame or WaitForFixedUpdate therefore does not wait as it does in Unity.
            c.resumeAt = c.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        }

        static IEnumerable<MonoBehaviour> Live(List<MonoBehaviour> list) =>
            list.Where(mb => mb.gameObject.inScene && !mb.destroyed && mb.gameObject.activeInHierarchy && mb.enabled);

        /// <summary>One frame of Unity's player loop.</summary>
        public static void Frame()
        {
            frame++;
            Time.time += Time.deltaTime;
            var scripts = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().Where(m => m.awoken).ToList();
            foreach (var mb in Live(scripts).Where(m => !m.started).ToList())
            {
                mb.started = true;
                Send(mb, "Start");
            }
            // FixedUpdate runs exactly once per frame here, with the frame's deltaTime, where
            // Unity runs it zero or more times on a fixed timestep.
            foreach (var mb in Live(scripts).ToList()) Send(mb, "FixedUpdate");
            // Bodies move by velocity times deltaTime after FixedUpdate, with no collisions;
            // contacts arrive only through Contact.
            foreach (var rb in Object.FindObjectsOfType<Rigidbody>().Where(r => !r.isKinematic))
                rb.transform.position += rb.velocity * Time.deltaTime;
            foreach (var mb in Live(scripts).ToList()) Send(mb, "Update");
            foreach (var c in coroutines.ToList())
            {
                if (!coroutines.Contains(c) || c.steppedFrame == frame) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { coroutines.Remove(c); continue; }
                if (Time.time + 0.0001f >= c.resumeAt) Step(c);
            }
            foreach (var mb in Live(scripts).ToList())
            {
                GUI.drawing = mb.gameObject;
                Send(mb, "OnGUI");
            }
            GUI.drawing = null;
            foreach (var o in destroyQueue.ToList()) DestroyNow(o);
            destroyQueue.Clear();
            SceneManager.EndOfFrame();
            Input.EndOfFrame();
        }

        /// <summary>
        /// No OnDisable or OnDestroy message is sent here, unlike Unity, whether a script, a whole
        /// object or, in Load, the scene is destroyed.
        /// </summary>
        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                coroutines.RemoveAll(r => r.owner == c);
                return;
            }
            var go = (GameObject)o;
            go.transform.SetParent(null, false);
            foreach (var t in go.SelfAndDescendants().ToList())
            {
                MarkDestroyed(t.gameObject);
                objects.Remove(t.gameObject);
            }
            coroutines.RemoveAll(r => r.owner.destroyed);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (var c in go.components) c.destroyed = true;
        }

        /// <summary>Replaces the scene: every object goes, the builder makes the new one, then
        /// Awake runs on what is active.</summary>
        internal static void Load(Action builder)
        {
            foreach (var go in objects) MarkDestroyed(go);
            objects.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            holdAwake++;
            try { builder(); }
            finally { holdAwake--; }
            foreach (var go in objects.ToList())
                if (go.activeInHierarchy)
                    foreach (var c in go.components.ToList()) Awaken(c);
        }
    }
}

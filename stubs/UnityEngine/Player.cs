// Stand-in for the Unity engine: the player that holds the scene's objects, builds the scenes that the host
// registers, and runs the frame loop that calls the scripts the way Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;

namespace UnityEngine
{
    public static class Player
    {
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string scene;
        public static bool quit;
        internal static string nextScene;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroying = new List<GameObject>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float wakeAt)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static float time;

        // Keeps a GameObject out of the scene: it is never updated, found or hit, only instantiated.
        public static void Prefab(GameObject asset) => asset.asset = true;

        public static void Load(string name)
        {
            foreach (GameObject o in objects)
            {
                o.destroyed = true;
            }
            objects.Clear();
            destroying.Clear();
            routines.Clear();
            touching.Clear();
            nextScene = null;
            scene = name;
            Console.WriteLine("scene: " + name);
            scenes[name]();
        }

        public static void Frame()
        {
            time += Time.deltaTime;
            // Awake waits for the next frame in this stub; Unity calls it as soon as the object is
            // instantiated or the component is added to an active object.
            foreach (MonoBehaviour m in Scripts().Where(m => !m.awoken))
            {
                m.awoken = true;
                Call(m, "Awake");
            }
            foreach (MonoBehaviour m in Scripts().Where(m => !m.started))
            {
                m.started = true;
                Call(m, "Start");
            }
            // FixedUpdate runs exactly once each frame, just before Update; Unity runs it on its
            // own fixed step, zero or more times a frame.
            foreach (MonoBehaviour m in Scripts()) { Call(m, "FixedUpdate"); }
            foreach (MonoBehaviour m in Scripts()) { Call(m, "Update"); }
            Camera eye = Camera.main;
            if (Input.GetMouseButtonDown(0) && eye != null
                && Physics.Raycast(eye.ScreenPointToRay(Input.mousePosition), out RaycastHit hit, float.PositiveInfinity, -1))
            {
                foreach (MonoBehaviour m in hit.collider.gameObject.components.OfType<MonoBehaviour>().ToArray()) { Call(m, "OnMouseDown"); }
            }
            foreach (NavMeshAgent agent in Object.FindObjectsOfType<NavMeshAgent>()) { agent.Walk(); }
            // Coroutines of inactive or destroyed objects stop; the others resume once their wait is over.
            foreach (var r in routines.ToArray().Where(r => !r.owner.gameObject.Live || time >= r.wakeAt))
            {
                routines.Remove(r);
                if (r.owner.gameObject.Live) { Resume(r.owner, r.routine); }
            }
            Trigger();
            foreach (GameObject o in destroying.ToArray())
            {
                Remove(o);
                o.transform.parent = null;
            }
            destroying.Clear();
            if (nextScene != null)
            {
                Load(nextScene);
            }
            Input.EndFrame();
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                routines.Add((owner, routine, time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0)));
            }
        }

        // OnTriggerEnter on both objects when two colliders' boxes begin to overlap.
        static void Trigger()
        {
            // Any two overlapping box colliders fire here, with no trigger flag or Rigidbody
            // needed as Unity requires, and only OnTriggerEnter is sent, never OnTriggerStay or
            // OnTriggerExit.
            Collider[] colliders = Object.FindObjectsOfType<Collider>()
                .Where(c => c.gameObject.components.OfType<MonoBehaviour>().All(m => m.started)).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    if (Overlap(colliders[i].bounds, colliders[j].bounds))
                    {
                        now.Add((colliders[i], colliders[j]));
                    }
                }
            }
            foreach ((Collider a, Collider b) in now.Where(pair => !touching.Contains(pair)).ToArray())
            {
                foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour>().ToArray()) { Call(m, "OnTriggerEnter", b); }
                foreach (MonoBehaviour m in b.gameObject.components.OfType<MonoBehaviour>().ToArray()) { Call(m, "OnTriggerEnter", a); }
            }
            touching = now;
        }

        static bool Overlap(Bounds a, Bounds b) =>
            Math.Abs(a.center.x - b.center.x) * 2 < a.size.x + b.size.x
            && Math.Abs(a.center.y - b.center.y) * 2 < a.size.y + b.size.y
            && Math.Abs(a.center.z - b.center.z) * 2 < a.size.z + b.size.z;

        static IEnumerable<MonoBehaviour> Scripts() =>
            objects.Where(o => o.Live).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();

        // Calls the script's method of that name, if it has one, while its object is active; only Awake and
        // Start come before Start.
        internal static void Call(MonoBehaviour m, string name, params object[] args)
        {
            if (!m.gameObject.Live || (!m.started && name != "Awake" && name != "Start"))
            {
                return;
            }
            if (!methods.TryGetValue((m.GetType(), name), out MethodInfo method))
            {
                method = methods[(m.GetType(), name)] = m.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            method?.Invoke(m, method.GetParameters().Length == 0 ? null : args);
        }

        static void Remove(GameObject o)
        {
            o.destroyed = true;
            objects.Remove(o);
            foreach (Transform child in o.transform.children)
            {
                Remove(child.gameObject);
            }
        }

        // Copies the object with its children and the public and serialized fields of their components; a
        // reference to a part of the original points at the copy's part.
        internal static GameObject Copy(GameObject original)
        {
            var parts = new Dictionary<object, object>();
            GameObject copy = Clone(original, null, parts);
            copy.name = original.name + "(Clone)";
            foreach (Component from in parts.Keys.OfType<Component>().Where(c => !(c is Transform)).ToArray())
            {
                for (Type type = from.GetType(); type != typeof(MonoBehaviour) && type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(f => f.IsPublic || f.IsDefined(typeof(SerializeField))))
                    {
                        field.SetValue(parts[from], Part(field.GetValue(from), parts));
                    }
                }
            }
            return copy;
        }

        static GameObject Clone(GameObject original, Transform parent, Dictionary<object, object> parts)
        {
            var copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, activeState = original.activeState };
            copy.transform.parent = parent;
            copy.transform.position = original.transform.position;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.rotation = original.transform.rotation;
            copy.transform.forward = original.transform.forward;
            parts[original] = copy;
            parts[original.transform] = copy.transform;
            foreach (Component c in original.components)
            {
                var part = (Component)Activator.CreateInstance(c.GetType());
                part.gameObject = copy;
                copy.components.Add(part);
                parts[c] = part;
            }
            foreach (Transform child in original.transform.children)
            {
                Clone(child.gameObject, copy.transform, parts);
            }
            return copy;
        }

        static object Part(object value, Dictionary<object, object> parts)
        {
            if (value is Object o && parts.TryGetValue(o, out object part))
            {
                return part;
            }
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) { copy.SetValue(Part(copy.GetValue(i), parts), i); }
                return copy;
            }
            if (value is IList list)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) { copy.Add(Part(item, parts)); }
                return copy;
            }
            return value;
        }
    }
}

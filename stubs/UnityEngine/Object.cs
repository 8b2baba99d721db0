// Stand-in for the Unity engine: Object, GameObject, Component, MonoBehaviour and Transform, with only the
// members that the game's scripts call and those the host needs to build a scene.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

#pragma warning disable 660, 661
namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;
        internal virtual bool Gone => destroyed;

        // Unity's rule: a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.Gone, bNull = b is null || b.Gone;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static GameObject Instantiate(GameObject original) => Player.Copy(original);
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Player.Copy(original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }
        public static void Destroy(GameObject obj) => Player.destroying.Add(obj);
        public static T FindObjectOfType<T>() where T : Component => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Component =>
            Player.objects.Where(o => o.Live).SelectMany(o => o.components.OfType<T>()).ToArray();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;
        internal bool activeState = true, asset;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Player.objects.Add(this);
        }

        // Active in the scene: itself and its parents active, not destroyed and not a prefab asset.
        internal bool Live => activeState && !Gone && !asset && (transform.parent is null || transform.parent.gameObject.Live);
        public void SetActive(bool value) => activeState = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        public bool TryGetComponent<T>(out T component) where T : Component => (component = GetComponent<T>()) != null;
        public T GetComponentInChildren<T>() where T : Component =>
            GetComponent<T>() ?? transform.children.Where(c => c.gameObject.activeState)
                .Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

        // Calls the method of that name, private ones too, on each of the object's scripts.
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToArray())
            {
                Player.Call(m, methodName, value);
            }
        }

        public static GameObject Find(string name) => Player.objects.FirstOrDefault(o => o.Live && o.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal override bool Gone => gameObject.Gone;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public bool CompareTag(string value) => gameObject.tag == value;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public bool TryGetComponent<T>(out T component) where T : Component => gameObject.TryGetComponent(out component);
        public T GetComponentInChildren<T>() where T : Component => gameObject.GetComponentInChildren<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        // Runs the routine up to its first yield now; the frame loop resumes it.
        public void StartCoroutine(IEnumerator routine) => Player.Resume(this, routine);
    }

    public class Transform : Component
    {
        internal Vector3 localPosition;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;
        public Vector3 forward = new Vector3(0, 0, 1);

        // A child keeps its offset from its parent, so it moves with it.
        public Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform is null ? value : value - parentTransform.position;
        }

        // Setting the parent keeps the world position, as Unity does.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }
    }
}

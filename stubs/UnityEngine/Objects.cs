// Stand-in for the Unity engine: objects, components, transforms and behaviours.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        internal virtual bool Gone => destroyed;

        static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.Gone;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) =>
            ReferenceEquals(a, null) ? !Alive(b) : ReferenceEquals(b, null) ? !Alive(a) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();

        public static GameObject Instantiate(GameObject original)
        {
            // Unlike Unity, children are not copied and each component is a shallow memberwise
            // copy, so reference fields such as lists stay shared with the original.
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
            copy.SetActive(original.activeSelf);
            copy.transform.position = original.transform.position;
            copy.transform.rotation = original.transform.rotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (var component in original.components.Skip(1))
            {
                copy.Attach((Component)component.MemberwiseClone());
            }
            return copy;
        }

        /// <summary>Destroys the object and its children at the end of the frame.</summary>
        public static void Destroy(GameObject obj)
        {
            if (obj)
            {
                Engine.doomed.Add(obj);
            }
        }

        /// <summary>Destroys the object after t scaled seconds.</summary>
        public static void Destroy(GameObject obj, float t) => Engine.delayed.Add((obj, () => Destroy(obj), Time.time + t));

        public static void DontDestroyOnLoad(GameObject target) => target.kept = true;
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        /// <summary>The first active object of that name.</summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => Engine.Runs(g) && g.name == name);

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only the flag changes: no OnEnable or OnDisable is sent, as Unity would.
        /// </summary>
        public void SetActive(bool value) => active = value;
        public bool CompareTag(string tag) => this.tag == tag;
        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public void SendMessage(string methodName, object value = null) =>
            Engine.Send(this, methodName, value == null ? new object[0] : new[] { value });

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                behaviour.started = false;
                // Awake runs at once even on an inactive object, whereas Unity waits until the
                // object is first activated.
                Engine.Call(behaviour, "Awake");
            }
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal override bool Gone => gameObject.destroyed;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    }

    /// <summary>Children follow their parent's position and scale; rotation is kept per object.</summary>
    public class Transform : Component
    {
        Vector3 local;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation;
        public Transform parent { get; private set; }
        internal readonly List<Transform> children = new List<Transform>();

        Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            get => parent == null ? local : parent.position + Vector3.Scale(parent.lossyScale, local);
            set
            {
                if (parent == null)
                {
                    local = value;
                    return;
                }
                Vector3 offset = value - parent.position, scale = parent.lossyScale;
                local = new Vector3(offset.x / scale.x, offset.y / scale.y, offset.z / scale.z);
            }
        }

        public Vector3 localEulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation.eulerAngles = value;
        }

        public void SetParent(Transform parent)
        {
            var world = position;
            this.parent?.children.Remove(this);
            this.parent = parent;
            parent?.children.Add(this);
            position = world;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public void StopCoroutine(IEnumerator routine) =>
            Engine.StopCoroutines(r => ReferenceEquals(r.owner, this) && r.body == routine);

        public void StopCoroutine(string methodName) =>
            Engine.StopCoroutines(r => ReferenceEquals(r.owner, this) && r.body.GetType().Name.StartsWith("<" + methodName + ">"));

        /// <summary>Calls the method after time scaled seconds, unless this behaviour is destroyed meanwhile.</summary>
        public void Invoke(string methodName, float time) => Engine.delayed.Add((this, () => Engine.Call(this, methodName), Time.time + time));
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}

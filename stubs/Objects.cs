// Stand-in for the Unity engine's objects, components and transforms: only what the game calls and
// the little a host needs to run it. Nothing is rendered.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>A destroyed object compares equal to null.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        public static GameObject Instantiate(GameObject original) =>
            Instantiate(original, original.transform.localPosition, original.transform.rotation, null);

        /// <summary>A copy in the scene, with copies of the original's component fields, at the world
        /// position given under the parent given.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag, activeSelf = original.activeSelf };
            copy.transform.SetParent(parent);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (var c in original.components.Where(c => !(c is Transform)))
            {
                var field = (Component)c.Copy();
                field.gameObject = copy;
                // Only components are copied, and each is copied shallowly. The original's
                // children are not copied, and fields that point at the original's own objects
                // still point there, while Unity copies the children and redirects such references
                // to the copies.
                copy.Attach(field);
            }
            return copy;
        }

        /// <summary>Destroyed at the end of the frame in which the delay has passed.</summary>
        public static void Destroy(GameObject obj, float t = 0f) => Engine.due.Add((obj, Time.time + t));

        public static void DontDestroyOnLoad(GameObject target) => target.kept = true;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, prefab;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Sends no OnEnable or OnDisable, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake waits for the next Engine.Frame here, unlike Unity, which calls Awake at once
            // when the object is active.
            var c = new T { gameObject = this };
            Attach(c);
            return c;
        }

        internal void Attach(Component c)
        {
            components.Add(c);
            if (!prefab && c is MonoBehaviour b)
                Engine.behaviours.Add(b);
        }

        public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal object Copy() => MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    /// <summary>Positions and scales go through the parent chain; the parents' rotation does not
    /// count.</summary>
    public class Transform : Component
    {
        public Transform parent { get; private set; }
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion localRotation = Quaternion.identity;

        public Quaternion rotation { get => localRotation; set => localRotation = value; }

        public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition);
            set
            {
                Vector3 s = parent == null ? new Vector3(1, 1, 1) : parent.lossyScale;
                Vector3 d = parent == null ? value : value - parent.position;
                localPosition = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
            }
        }

        /// <summary>Keeps the world position.</summary>
        public void SetParent(Transform p)
        {
            Vector3 keep = position;
            parent = p;
            position = keep;
        }

        /// <summary>
        /// Moves along world axes, while Unity's Translate moves along the object's own rotated
        /// axes by default.
        /// </summary>
        public void Translate(Vector3 translation) => position += translation;
    }
}

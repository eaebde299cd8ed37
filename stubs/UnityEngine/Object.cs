// A plain stand-in for the Unity engine (4.x API): objects, components and the transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;
        internal float dieAt = float.MaxValue;

        internal virtual bool alive => !destroyed;

        // The engine's truth test: false for null and for a destroyed object.
        public static implicit operator bool(Object o) => o is not null && o.alive;

        // Copies the object with its children and components into the frame loop; returns the copy of
        // what it was given.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var copy = source.Copy(null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return original is GameObject ? copy : copy.comps[source.comps.IndexOf((Component)original)];
        }

        public static void Destroy(Object obj, float t = 0)
        {
            if (!obj) return;
            obj.dieAt = Math.Min(obj.dieAt, Time.time + t);
            Engine.dying.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target) => (target as GameObject ?? ((Component)target).gameObject).keep = true;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool keep;
        internal readonly List<Component> comps = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)comps[0];
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Renderer renderer => GetComponent<Renderer>();
        public Collider collider => GetComponent<Collider>();
        public AudioSource audio => GetComponent<AudioSource>();
        public Animation animation => GetComponent<Animation>();
        public GUIText guiText => GetComponent<GUIText>();
        public GUITexture guiTexture => GetComponent<GUITexture>();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            comps.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

        public Component GetComponent(Type type) => comps.FirstOrDefault(type.IsInstanceOfType);

        public T[] GetComponents<T>() where T : Component => comps.OfType<T>().ToArray();

        public bool CompareTag(string tag) => this.tag == tag;

        // Calls the named method on every MonoBehaviour of the object, public or not.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var b in GetComponents<MonoBehaviour>()) Engine.Call(b, methodName, value);
        }

        // "/Root/child" looks among the root objects only; a plain name among all of them.
        public static GameObject Find(string name)
        {
            var parts = name.TrimStart('/').Split('/', 2);
            var root = Engine.objects.FirstOrDefault(o => o.name == parts[0] && (name[0] != '/' || o.transform.parent == null));
            return parts.Length == 1 || root == null ? root : root.transform.Find(parts[1])?.gameObject;
        }

        /// <summary>
        /// A tag that no object carries gives null in this stub; Unity instead throws when the tag
        /// is not defined in its tag list.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag);

        internal GameObject Copy(Transform parent)
        {
            var g = new GameObject(name) { tag = tag };
            g.transform.parent = parent;
            g.transform.localPosition = transform.localPosition;
            g.transform.localRotation = transform.localRotation;
            g.transform.localScale = transform.localScale;
            foreach (var c in comps.Skip(1)) g.comps.Add(c.Copy(g));
            foreach (var child in transform.children) child.gameObject.Copy(g.transform);
            return g;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        internal override bool alive => !destroyed && gameObject.alive;

        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public Rigidbody rigidbody => gameObject.rigidbody;
        public Renderer renderer => gameObject.renderer;
        public Collider collider => gameObject.collider;
        public AudioSource audio => gameObject.audio;
        public Animation animation => gameObject.animation;
        public GUIText guiText => gameObject.guiText;
        public GUITexture guiTexture => gameObject.guiTexture;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        internal Component Copy(GameObject owner)
        {
            // Every field is copied shallowly, private and unserialized ones included, and
            // references into the source hierarchy still point at the source. Unity copies only
            // serialized fields and redirects references inside the copied hierarchy to the
            // copies.
            var c = (Component)MemberwiseClone();
            c.gameObject = owner;
            return c;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine_Auto(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public class Transform : Component
    {
        public Vector3 localPosition, localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;
        Transform up;
        internal readonly List<Transform> children = new List<Transform>();

        // Setting the parent keeps the world place and turn.
        public Transform parent
        {
            get => up;
            set
            {
                // Unity also adjusts localScale here so that the world scale stays the same; this
                // stub leaves localScale as it was.
                Vector3 p = position;
                Quaternion r = rotation;
                up?.children.Remove(this);
                up = value;
                up?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Vector3 position
        {
            // The parent's scale plays no part in the world position in this stub, whereas Unity
            // scales the local position by every ancestor's scale.
            get => up == null ? localPosition : up.position + up.rotation * localPosition;
            set => localPosition = up == null ? value : Quaternion.Inverse(up.rotation) * (value - up.position);
        }

        public Quaternion rotation
        {
            get => up == null ? localRotation : up.rotation * localRotation;
            set => localRotation = up == null ? value : Quaternion.Inverse(up.rotation) * value;
        }

        public Transform Find(string name)
        {
            var t = this;
            foreach (var part in name.Split('/'))
                if ((t = t.children.FirstOrDefault(c => c.gameObject.name == part)) == null) return null;
            return t;
        }

        public void LookAt(Transform target) => LookAt(target.position);

        // Turns +z toward the point, keeping +y up.
        public void LookAt(Vector3 worldPosition)
        {
            var d = worldPosition - position;
            if (d.magnitude > 0)
                rotation = Quaternion.Euler(-MathF.Asin(d.y / d.magnitude) * Mathf.Rad2Deg, MathF.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
        }

        public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);

        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
    }
}

// A plain stand-in for the Unity engine (4.x API): the components that the scripts use. Colliders are
// axis-aligned boxes; art is a plain material.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material
    {
        public Color color = new Color(1, 1, 1, 1);
        internal Renderer owner;
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        /// <summary>
        /// Unity's Material has no parameterless constructor and needs a shader or another
        /// material; this one takes nothing and starts white.
        /// </summary>
        public Material() { }

        public Material(Material source)
        {
            color = source.color;
            offsets = new Dictionary<string, Vector2>(source.offsets);
        }

        public void SetTextureOffset(string propertyName, Vector2 offset) => offsets[propertyName] = offset;

        public Vector2 GetTextureOffset(string propertyName) => offsets.GetValueOrDefault(propertyName);
    }

    public class Renderer : Behaviour
    {
        Material shared;

        // Reading it gives this renderer its own copy, so changing one object's colour leaves the others.
        public Material material
        {
            get
            {
                if (shared != null && shared.owner != this) shared = new Material(shared) { owner = this };
                return shared;
            }
            set => shared = value;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public bool useGravity = true;

        // The force acts over one 0.02 s physics step.
        public void AddForce(float x, float y, float z) => velocity += new Vector3(x, y, z) * (0.02f / mass);
    }

    public class Collider : Component
    {
        public bool isTrigger;
        /// <summary>
        /// Unity's Collider has no size and cannot be added directly; here every collider is this
        /// box.
        /// </summary>
        public Vector3 size = Vector3.one;

        internal Vector3 half
        {
            get
            {
                var s = transform.localScale;
                return new Vector3(size.x * s.x, size.y * s.y, size.z * s.z) * 0.5f;
            }
        }

        internal Vector3 ClosestPointOnBounds(Vector3 p)
        {
            Vector3 c = transform.position, h = half;
            return new Vector3(Math.Clamp(p.x, c.x - h.x, c.x + h.x), Math.Clamp(p.y, c.y - h.y, c.y + h.y), Math.Clamp(p.z, c.z - h.z, c.z + h.z));
        }

        // True when the boxes overlap; push is the shortest move that takes this box out of the other.
        internal bool Overlaps(Collider other, out Vector3 push)
        {
            Vector3 d = transform.position - other.transform.position, h = half + other.half;
            float px = h.x - Math.Abs(d.x), py = h.y - Math.Abs(d.y), pz = h.z - Math.Abs(d.z);
            push = px < py && px < pz ? new Vector3(d.x < 0 ? -px : px, 0, 0)
                : py < pz ? new Vector3(0, d.y < 0 ? -py : py, 0) : new Vector3(0, 0, d.z < 0 ? -pz : pz);
            return px > 0 && py > 0 && pz > 0;
        }
    }

    public class CharacterController : Collider
    {
        public bool isGrounded;

        /// <summary>
        /// Unity's Move returns CollisionFlags and moves a capsule; this one returns nothing and
        /// pushes a box out of each solid collider it overlaps.
        /// </summary>
        public void Move(Vector3 motion)
        {
            transform.position += motion;
            isGrounded = false;
            foreach (var c in Engine.Colliders())
                if (!c.isTrigger && c.gameObject != gameObject && Overlaps(c, out var push))
                {
                    transform.position += push;
                    isGrounded |= push.y > 0;
                }
        }
    }

    public class Collision
    {
        public GameObject gameObject;
        public ContactPoint[] contacts;

        public Transform transform => gameObject.transform;
    }

    public struct ContactPoint
    {
        public Vector3 point, normal;
    }

    public class Animation : Behaviour
    {
        public Dictionary<string, float> lengths = new Dictionary<string, float>(); // seconds; a clip without one loops
        public string current;
        float since;

        public void Play(string animation)
        {
            current = animation;
            since = Time.time;
        }

        public bool IsPlaying(string name) => current == name && (!lengths.TryGetValue(name, out var l) || Time.time - since < l);
    }

    public class AudioSource : Behaviour
    {
        public int plays;

        /// <summary>
        /// Unity plays the clip; this only counts calls.
        /// </summary>
        public void Play() => plays++;
    }

    public class GUIText : Behaviour
    {
        public string text = "";
    }

    public class GUITexture : Behaviour
    {
        public Rect pixelInset;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
    }
}

// Stand-in for Unity's built-in components that the scripts use: 2D physics data and raycasts,
// renderers, audio, animator, particles and the canvas group. No simulation and no drawing: they
// hold what the scripts read back, and the host delivers contacts as Unity's physics would.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }
    public enum ForceMode2D { Force, Impulse }
    public enum ParticleSystemStopAction { None, Disable, Destroy, Callback }

    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType;
        public Vector2 velocity;
        public float angularVelocity;
        public float mass = 1;

        /// <summary>An impulse adds force / mass to the velocity; a force adds it over one physics step.</summary>
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) =>
            velocity += force / mass * (mode == ForceMode2D.Impulse ? 1 : Time.fixedDeltaTime);
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class EdgeCollider2D : Collider2D
    {
        public Vector2[] points = new Vector2[0];

        public bool SetPoints(List<Vector2> value)
        {
            points = value.ToArray();
            return true;
        }
    }

    public struct ContactPoint2D
    {
        public Vector2 point, normal;

        public ContactPoint2D(Vector2 point, Vector2 normal) { this.point = point; this.normal = normal; }
    }

    /// <summary>A contact as the host's physics reports it: the other collider and its body.</summary>
    public class Collision2D
    {
        public Collider2D collider;
        public Rigidbody2D rigidbody;
        public Vector2 relativeVelocity;
        public ContactPoint2D[] contacts;

        public Collision2D(Collider2D collider, Rigidbody2D rigidbody, Vector2 relativeVelocity, params ContactPoint2D[] contacts)
        {
            this.collider = collider;
            this.rigidbody = rigidbody;
            this.relativeVelocity = relativeVelocity;
            this.contacts = contacts;
        }

        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit2D
    {
        public Vector2 point, normal;
        public float distance;
        public Collider2D collider;
    }

    public static class Physics2D
    {
        /// <summary>Every active BoxCollider2D on the mask's layers that the ray meets within the
        /// distance, nearest first; a box holding the origin is met at the origin.</summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            Vector2 dir = direction.normalized;
            var hits = new List<RaycastHit2D>();
            // Only BoxCollider2D shapes are tested here, so a ray passes through every other
            // collider type; Unity's RaycastAll reports hits on all 2D collider shapes.
            foreach (var box in Engine.objects.Where(o => o.activeInHierarchy && (1 << o.layer & layerMask) != 0)
                         .SelectMany(o => o.components.OfType<BoxCollider2D>()).Where(b => b.enabled).ToList())
            {
                Transform t = box.transform;
                Vector2 o = t.InverseTransformPoint(origin), d = (Vector2)t.InverseTransformPoint(origin + dir) - o;
                Vector2 min = box.offset - box.size / 2, max = box.offset + box.size / 2;
                float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
                Vector2 localNormal = Vector2.zero;
                bool miss = false;
                for (int axis = 0; axis < 2; axis++)
                {
                    float oa = axis == 0 ? o.x : o.y, da = axis == 0 ? d.x : d.y;
                    float lo = axis == 0 ? min.x : min.y, hi = axis == 0 ? max.x : max.y;
                    if (Math.Abs(da) < 1e-9f)
                    {
                        miss |= oa < lo || oa > hi;
                        continue;
                    }
                    float t1 = (lo - oa) / da, t2 = (hi - oa) / da, near = Math.Min(t1, t2);
                    if (near > enter)
                    {
                        enter = near;
                        float side = da > 0 ? -1 : 1;
                        localNormal = axis == 0 ? new Vector2(side, 0) : new Vector2(0, side);
                    }
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (miss || enter > exit || exit < 0 || enter > distance) continue;
                if (enter <= 0)
                {
                    hits.Add(new RaycastHit2D { point = origin, normal = -dir, distance = 0, collider = box });
                    continue;
                }
                Vector3 scale = t.lossyScale;
                Vector2 normal = (t.rotation * new Vector3(localNormal.x * Math.Sign(scale.x), localNormal.y * Math.Sign(scale.y), 0));
                hits.Add(new RaycastHit2D { point = origin + dir * enter, normal = normal.normalized, distance = enter, collider = box });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
    }

    public class Sprite : Object { }

    public class Renderer : Component
    {
        public int sortingOrder;
        [NonSerialized] private Material _material;

        /// <summary>Reading it gives this renderer its own material, as Unity does.</summary>
        public Material material
        {
            get => _material ??= new Material { name = name + " (Instance)" };
            set => _material = value;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class LineRenderer : Renderer
    {
        private List<Vector3> positions = new List<Vector3>();

        public int positionCount
        {
            get => positions.Count;
            set
            {
                while (positions.Count > value) positions.RemoveAt(positions.Count - 1);
                while (positions.Count < value) positions.Add(Vector3.zero);
            }
        }

        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class Animator : Behaviour
    {
        private Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        /// <summary>No mixing here: a one-shot marks the source as playing.</summary>
        public void PlayOneShot(AudioClip oneShot) => isPlaying = true;
    }

    public class ParticleSystem : Component
    {
        private ParticleSystemStopAction stopAction;

        public MainModule main => new MainModule(this);

        /// <summary>With the Callback stop action the object hears OnParticleSystemStopped.</summary>
        public void Stop()
        {
            // The callback fires the moment Stop is called here; Unity sends
            // OnParticleSystemStopped only once every particle of the stopped system has died.
            if (stopAction == ParticleSystemStopAction.Callback) gameObject.SendMessage("OnParticleSystemStopped");
        }

        /// <summary>Writes through to its system, as Unity's module does.</summary>
        public struct MainModule
        {
            private readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }

            public ParticleSystemStopAction stopAction
            {
                get => system.stopAction;
                set => system.stopAction = value;
            }
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }
}

// Stand-in for UnityEngine's built-in components: colliders, rigidbody, physics ray test, renderer, camera,
// audio and legacy animation. Nothing is drawn or heard: each keeps the state the scripts set and read.
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Rigidbody attachedRigidbody
        {
            get { for (Transform t = transform; t != null; t = t.parent) { var r = t.gameObject.GetComponent<Rigidbody>(); if (r != null) return r; } return null; }
        }
        /// <summary>The world box the collider fills.</summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
    }
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public override Bounds bounds
        {
            get
            {
                Vector3 s = Vector3.Scale(transform.lossyScale, size);
                return new Bounds(transform.TransformPoint(center), new Vector3(System.Math.Abs(s.x), System.Math.Abs(s.y), System.Math.Abs(s.z)));
            }
        }
    }
    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                float d = 2 * radius * System.Math.Max(System.Math.Abs(s.x), System.Math.Max(System.Math.Abs(s.y), System.Math.Abs(s.z)));
                return new Bounds(transform.TransformPoint(center), new Vector3(d, d, d));
            }
        }
    }
    public class Collision { public Collider collider; public GameObject gameObject { get { return collider.gameObject; } } }

    public class Rigidbody : Component
    {
        public bool useGravity = true, isKinematic;
        public Vector3 velocity;
        public Vector3 angularVelocity;
        /// <summary>
        /// Adds the force straight to velocity, with no mass and no time step, unlike Unity's
        /// default force mode, which divides by mass and scales by the physics step.
        /// </summary>
        public void AddForce(Vector3 force) { if (!isKinematic) velocity += force; }
        public void AddTorque(Vector3 torque) { if (!isKinematic) angularVelocity += torque; }
        public void Sleep() { velocity = Vector3.zero; }
        public void WakeUp() { }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        /// <summary>The nearest collider on the given layers that the ray meets within the distance.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            float best = float.MaxValue;
            Vector3 d = direction.normalized;
            foreach (Collider c in PlayerLoop.AllObjects().Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0)
                         .SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled && !c.isTrigger))
            {
                Bounds b = c.bounds;
                // Each collider is tested as its axis-aligned box, so a sphere can be hit at its
                // box's corners, unlike Unity, which tests the real shape; a ray that starts
                // inside a box hits it at distance zero, whereas Unity skips colliders the ray
                // starts inside.
                float near = 0, far = distance;
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    if (System.Math.Abs(d[i]) < 1e-6f) { miss = origin[i] < b.min[i] || origin[i] > b.max[i]; continue; }
                    float t1 = (b.min[i] - origin[i]) / d[i], t2 = (b.max[i] - origin[i]) / d[i];
                    near = System.Math.Max(near, System.Math.Min(t1, t2));
                    far = System.Math.Min(far, System.Math.Max(t1, t2));
                    miss = near > far;
                }
                if (!miss && near < best)
                {
                    best = near;
                    hitInfo = new RaycastHit { point = origin + d * near, distance = near, collider = c };
                }
            }
            return best != float.MaxValue;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }
    public class MeshRenderer : Renderer { }

    public class Camera : Behaviour
    {
        public float orthographicSize = 1;
        public bool orthographic = true;
        public static Camera main
        {
            get { return PlayerLoop.AllObjects().Where(g => g.activeInHierarchy && g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }
        /// <summary>An orthographic camera: world units to pixels around the screen's centre.</summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            // The camera's rotation, its orthographic flag and any perspective are ignored, unlike
            // Unity.
            Vector3 local = p - transform.position;
            float scale = Screen.height / (2 * orthographicSize);
            return new Vector3(Screen.width / 2f + local.x * scale, Screen.height / 2f + local.y * scale, local.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float scale = Screen.height / (2 * orthographicSize);
            return transform.position + new Vector3((p.x - Screen.width / 2f) / scale, (p.y - Screen.height / 2f) / scale, p.z);
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float volumeScale) { }
    }

    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class AnimationState { public float speed = 1, time; public WrapMode wrapMode; }

    public class Animation : Behaviour
    {
        readonly System.Collections.Generic.Dictionary<string, AnimationState> states = new System.Collections.Generic.Dictionary<string, AnimationState>();
        public AnimationState this[string name] { get { return states.TryGetValue(name, out var s) ? s : states[name] = new AnimationState(); } }
        public WrapMode wrapMode;
        public string playing;
        public bool isPlaying { get { return playing != null; } }
        public bool Play() { playing = "default"; return true; }
        public bool Play(string animation) { playing = animation; return true; }
        public void Stop() { playing = null; }
    }
}

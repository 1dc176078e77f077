// Stand-in for Unity's rendering, animation, audio, camera and physics components: a plain
// replacement that keeps their state so the game's scripts run; it draws and plays nothing.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class AudioClip : Object
    {
    }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;

        /// <summary>No shader runs here, so nothing reads the value.</summary>
        public void SetFloat(string name, float value) { }
    }

    public class Renderer : Component
    {
        Material m_Material;

        /// <summary>A renderer always has a material: a blank one until another is set.</summary>
        public Material material
        {
            get { return m_Material ?? (m_Material = new Material { name = "Default" }); }
            set { m_Material = value; }
        }

        /// <summary>
        /// Shares one field with material but has no default, so it can be null here; in Unity,
        /// reading material makes a copy for this renderer and sharedMaterial stays the shared
        /// original.
        /// </summary>
        public Material sharedMaterial { get { return m_Material; } set { m_Material = value; } }

        public int sortingOrder { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public struct AnimatorStateInfo
    {
        internal string state;

        public bool IsName(string name) { return state == name; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        string state = "";

        public float speed { get; set; } = 1f;

        public void SetBool(string name, bool value) { bools[name] = value; }

        public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }

        public void Play(string stateName) { state = stateName; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = state }; }
    }

    public class AudioSource : Behaviour
    {
        public float pitch { get; set; } = 1f;

        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true until Stop here, whereas in Unity it turns false once a non-looping
        /// clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }

        public void Stop() { isPlaying = false; }

        public void PlayOneShot(AudioClip clip) { }
    }

    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }

        public Vector3 size { get; set; } = Vector3.one;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                GameObject camera = GameObject.FindGameObjectWithTag("MainCamera");
                return camera == null ? null : camera.GetComponent<Camera>();
            }
        }

        /// <summary>Screen x, y are world x, y; the ray looks along +z.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray { origin = new Vector3(position.x, position.y, transform.position.z) };
        }
    }

    public static class Physics
    {
        /// <summary>Hits the nearest active box collider whose box holds the ray's x, y.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            BoxCollider nearest = EngineHost.objects
                .Where(o => o.activeInHierarchy)
                .SelectMany(o => o.GetComponents<BoxCollider>())
                .Where(box =>
                {
                    Vector3 c = box.transform.position + box.center;
                    return System.Math.Abs(ray.origin.x - c.x) <= box.size.x / 2f && System.Math.Abs(ray.origin.y - c.y) <= box.size.y / 2f
                        && c.z - ray.origin.z <= maxDistance;
                })
                .OrderBy(box => box.transform.position.z + box.center.z - box.size.z / 2f)
                .FirstOrDefault();
            hitInfo = new RaycastHit { collider = nearest };
            return nearest != null;
        }
    }
}

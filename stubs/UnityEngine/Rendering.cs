// Stand-in for the Unity engine (not the engine): camera, sprites, animator and sound. Nothing is
// drawn or played; the values are kept for the scripts and the host to read.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// An orthographic camera looking along z.
    /// </summary>
    public class Camera : Component
    {
        public float aspect = 16 / 9f;
        public float orthographicSize = 5;

        /// <summary>
        /// The camera tagged "MainCamera".
        /// </summary>
        public static Camera main
        {
            get { return System.Array.Find(FindObjectsOfType<Camera>(), c => c.CompareTag("MainCamera")); }
        }

        public Vector3 ViewportToWorldPoint(Vector3 point)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (point.x - 0.5f) * 2 * orthographicSize * aspect, c.y + (point.y - 0.5f) * 2 * orthographicSize, c.z + point.z);
        }
    }

    /// <summary>
    /// A blank placeholder picture with a size in world units.
    /// </summary>
    public class Sprite : Object
    {
        internal readonly Vector3 size;

        public Sprite(string name, Vector3 size)
        {
            this.name = name;
            this.size = size;
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;

        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(Mathf.Abs(sprite.size.x * s.x), Mathf.Abs(sprite.size.y * s.y)));
            }
        }
    }

    public class Animator : Component
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }

        public float GetFloat(string name)
        {
            float value;
            return floats.TryGetValue(name, out value) ? value : 0;
        }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            bool value;
            return bools.TryGetValue(name, out value) && value;
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }
    }
}

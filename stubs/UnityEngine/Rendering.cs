// Stand-in for the Unity engine's sprites, renderers, camera, resources, animation, sound and
// particles. There is no renderer or sound device: these keep the values the scripts give them.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object
    {
        /// <summary>A sprite of the given size in units; the host makes the scenes' own art this way.</summary>
        public Sprite(float width, float height) => bounds = new Bounds(new Vector3(0, 0), new Vector3(width, height));

        public Bounds bounds { get; }
    }

    public struct Bounds
    {
        public Vector3 center, size;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }
    }

    public class Renderer : Component
    {
        public string sortingLayerName = "Default";
        public int sortingOrder;

        /// <summary>The sprite's size times the scale, about the position.</summary>
        public Bounds bounds
        {
            get
            {
                Vector3 size = (this as SpriteRenderer)?.sprite?.bounds.size ?? new Vector3(0, 0);
                Vector3 scale = transform.localScale;
                return new Bounds(transform.position, new Vector3(size.x * Math.Abs(scale.x), size.y * Math.Abs(scale.y), size.z * Math.Abs(scale.z)));
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Camera : Component
    {
        public float orthographicSize = 5;
        public float aspect = 16f / 9;

        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera");
    }

    public static class Resources
    {
        /// <summary>A sprite from Resources/&lt;path&gt;.png beside the program, 100 pixels a unit; null when missing.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
            if (typeof(T) != typeof(Sprite) || !File.Exists(file))
            {
                return null;
            }
            var header = new byte[24];
            using (FileStream png = File.OpenRead(file))
            {
                png.ReadExactly(header);
            }
            return new Sprite(BinaryPrimitives.ReadInt32BigEndian(header.AsSpan(16)) / 100f,
                BinaryPrimitives.ReadInt32BigEndian(header.AsSpan(20)) / 100f) { name = path } as T;
        }
    }

    public class Animator : Component
    {
        Dictionary<string, bool> values;

        public void SetBool(string name, bool value) => (values ??= new Dictionary<string, bool>())[name] = value;

        public bool GetBool(string name) => values != null && values.TryGetValue(name, out bool value) && value;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying;

        public void Play() => isPlaying = true;

        /// <summary>No sound device: a one-shot leaves nothing to keep.</summary>
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
        }
    }

    public class ParticleSystem : Component
    {
        public float startSize = 1;
    }
}

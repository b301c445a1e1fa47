// Stand-in for UnityEngine's assets and renderers. No renderer, sound device or particle system is here:
// Sprite, Texture2D, AudioClip are named placeholders; SpriteRenderer, AudioSource, Animator,
// ParticleSystem and the like hold the values the scripts set.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }
    public class Sprite : Object { }
    public class AudioClip : Object
    {
        internal AudioClip() { }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) => new AudioClip { name = name };
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
    }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
    public class MeshRenderer : Renderer { }
    public class TrailRenderer : Renderer { }
    public class TextMesh : Component
    {
        public string text = "";
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool mute, loop, playOnAwake = true;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Once Play has run, isPlaying stays true until Stop is called, even for a clip that is
        /// not looped; in Unity it turns false when such a clip has played to its end.
        /// </summary>
        public void Play() => isPlaying = clip != null;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) { }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
        /// <summary>
        /// The id here is string.GetHashCode, which .NET Core seeds per process, so the same name
        /// can give a different id in another run; Unity's hash of a name is the same in every run.
        /// </summary>
        public static int StringToHash(string name) => name.GetHashCode();
        public void SetTrigger(string name) => parameters[StringToHash(name)] = true;
        public void SetBool(int id, bool value) => parameters[id] = value;
    }

    public class ParticleSystem : Component
    {
        public struct MinMaxGradient
        {
            public Color color;
            public MinMaxGradient(Color color) { this.color = color; }
            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
        }
        public class MainModule
        {
            public MinMaxGradient startColor;
        }
        [SerializeField] MainModule mainModule = new MainModule();
        public MainModule main => mainModule;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }
}

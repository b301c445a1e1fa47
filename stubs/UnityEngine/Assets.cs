// Stand-in for UnityEngine's assets and renderers. No renderer, sound device or particle system is here:
// Sprite, Texture2D, AudioClip, Material are named placeholders; SpriteRenderer, AudioSource, Animator,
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
        public bool LoadImage(byte[] data) => data != null;
        public void Apply() { }
    }
    public class Sprite : Object
    {
        public Texture2D texture { get; internal set; }
        public Rect rect { get; internal set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
            new Sprite { texture = texture, rect = rect, name = texture?.name };
    }
    public class AudioClip : Object
    {
        public float length => 1;
    }
    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public string sortingLayerName = "Default";
        public Material material = new Material();
        public Material sharedMaterial;
        public bool isVisible => enabled && gameObject.activeInHierarchy;
    }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX, flipY;
        public Vector2 size = Vector2.one;
    }
    public class MeshRenderer : Renderer { }
    public class TrailRenderer : Renderer
    {
        public float time = 5;
        public void Clear() { }
    }
    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
        public int fontSize;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
        public bool mute, loop, playOnAwake = true;
        public bool isPlaying { get; private set; }
        public float time;
        public void Play() => isPlaying = clip != null;
        public void Stop() => isPlaying = false;
        public void Pause() => isPlaying = false;
        public void UnPause() => isPlaying = clip != null;
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
        public float speed = 1;
        public static int StringToHash(string name) => name.GetHashCode();
        public void SetTrigger(string name) => parameters[StringToHash(name)] = true;
        public void ResetTrigger(string name) => parameters.Remove(StringToHash(name));
        public void SetBool(string name, bool value) => SetBool(StringToHash(name), value);
        public void SetBool(int id, bool value) => parameters[id] = value;
        public bool GetBool(string name) => parameters.TryGetValue(StringToHash(name), out object v) && v is bool b && b;
        public void SetFloat(string name, float value) => parameters[StringToHash(name)] = value;
        public void SetInteger(string name, int value) => parameters[StringToHash(name)] = value;
        public void Play(string stateName) { }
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
            public float duration = 1;
            public bool loop;
        }
        [SerializeField] MainModule mainModule = new MainModule();
        public MainModule main => mainModule;
        public bool isPlaying { get; private set; }
        public bool isStopped => !isPlaying;
        public int particleCount { get; private set; }
        public float time;
        public void Play() => isPlaying = true;
        public void Play(bool withChildren) => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Stop(bool withChildren) => isPlaying = false;
        public void Pause() => isPlaying = false;
        public void Clear() => particleCount = 0;
        public void Emit(int count) => particleCount += count;
    }
}

// Stand-in for Unity's assets and media components: textures, fonts and clips are blank
// placeholders; Renderer / Material hold their values; Animation and AudioSource only keep time;
// Camera projects points for WorldToViewportPoint. Nothing is drawn or heard. Not Unity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object { }
    public class Texture2D : Texture
    {
        /// <summary>
        /// The size arguments are dropped; Unity keeps them as the texture's width and height.
        /// </summary>
        public Texture2D(int width, int height) { }
    }
    public class Font : Object { }
    public class AudioClip : Object { public float length; }
    public class AnimationClip : Object { public float length = 1; }

    public class Material : Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public Material() { }
        public Material(Material source) { foreach (var kv in source.values) values[kv.Key] = kv.Value; name = source.name; }

        T Get<T>(string key) => values.TryGetValue(key, out var v) ? (T)v : default;
        public Texture mainTexture { get => Get<Texture>("_MainTex"); set => values["_MainTex"] = value; }
        public Vector2 mainTextureOffset { get => GetTextureOffset("_MainTex"); set => SetTextureOffset("_MainTex", value); }
        public void SetColor(string name, Color value) => values[name] = value;
        public Color GetColor(string name) => Get<Color>(name);
        public void SetFloat(string name, float value) => values[name] = value;
        public float GetFloat(string name) => Get<float>(name);
        public void SetTextureOffset(string name, Vector2 value) => values[name + "_ST"] = value;
        public Vector2 GetTextureOffset(string name) => Get<Vector2>(name + "_ST");
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        [SerializeField] Material _material;
        // Each renderer its own material, as Renderer.material gives in Unity.
        public Material material { get => _material ??= new Material(); set => _material = value; }
        internal override void OnCopied() { if (_material != null) _material = new Material(_material); }
    }

    public class ParticleEmitter : Component { public bool emit = true; }

    public class Light : Behaviour { }

    [Serializable]
    public class AnimationState
    {
        public string name;
        public AnimationClip clip;
        public float time, speed = 1;
        public bool playing;
        public float length => clip == null ? 0 : clip.length;
    }

    public class Animation : Behaviour
    {
        [SerializeField] AnimationState[] states = new AnimationState[0];

        public void AddClip(AnimationClip clip, string newName)
        {
            var state = this[newName];
            if (state == null) states = states.Append(state = new AnimationState { name = newName }).ToArray();
            state.clip = clip;
        }

        public AnimationState this[string name] => states.FirstOrDefault(s => s.name == name);

        public bool Play() => states.Length > 0 && Play(states[0].name);
        public bool Play(string name)
        {
            var state = this[name];
            if (state == null) return false;
            foreach (var s in states.Where(s => s != state)) { s.playing = false; s.time = 0; }
            if (!state.playing) { state.playing = true; state.time = 0; }
            return true;
        }
        // Blending is not modelled: the fade ends at once.
        public void CrossFade(string name) => Play(name);
        public void CrossFade(string name, float fadeLength) => Play(name);
        public bool IsPlaying(string name) => this[name]?.playing == true;

        /// <summary>
        /// Time only grows and playing stays true past the clip's length, whereas Unity stops a
        /// clip with the default wrap mode at its end, so IsPlaying turns false there.
        /// </summary>
        internal void Advance(float dt) { foreach (var s in states.Where(s => s.playing)) s.time += dt * s.speed; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public float time;
        [SerializeField] bool playing;
        public bool isPlaying => playing;
        public void Play() { playing = clip != null; time = 0; }
        public void Stop() { playing = false; time = 0; }

        internal void Advance(float dt)
        {
            if (!playing) return;
            time += dt;
            if (time >= clip.length) { if (loop) time -= clip.length > 0 ? clip.length : time; else playing = false; }
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public float aspect => (float)Screen.width / Screen.height;

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float h = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2) * l.z;
            return new Vector3(0.5f + l.x / (h * aspect) / 2, 0.5f + l.y / h / 2, l.z);
        }
    }
}

// Stand-in for the Unity engine: camera, animator, sound, sprites and lights. Nothing is drawn; a sound
// prints a line, since sound is a device. Sprites and clips are placeholders with a name.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5;
        public float farClipPlane { get; set; } = 1000;

        /// <summary>The enabled Camera on the object tagged MainCamera.</summary>
        public static Camera main
        {
            get { return Engine.objects.Where(o => o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
        }

        /// <summary>Orthographic: the offset from the screen centre in units, the given z as depth,
        /// turned by the camera's rotation and added to its position.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = orthographicSize / (Screen.height / 2f);
            Vector3 local = new Vector3((position.x - Screen.width / 2f) * unitsPerPixel, (position.y - Screen.height / 2f) * unitsPerPixel, position.z);
            return transform.position + transform.rotation * local;
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string tag;
        internal AnimatorStateInfo(string tag) { this.tag = tag; }
        public bool IsTag(string tag) { return this.tag == tag; }
    }

    /// <summary>Parameters and the state last played; there are no clips or transitions.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        /// <summary>Host hook: the tag of the animator's states.</summary>
        public string stateTag { get; set; }
        /// <summary>Host hook: the state last played.</summary>
        public string state { get; private set; }
        /// <summary>Host hook: the parameters, in the order first set.</summary>
        public IEnumerable<KeyValuePair<string, object>> Parameters { get { return parameters; } }

        public void SetInteger(string name, int value) { parameters[name] = value; }
        public int GetInteger(string name) { return parameters.TryGetValue(name, out object value) && value is int i ? i : 0; }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void Play(string stateName) { state = stateName; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(stateTag); }
        public void Update(float deltaTime) { }
    }

    public sealed class AudioClip : Object
    {
        /// <summary>Host hook: a placeholder clip with a name.</summary>
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1;

        public void Play() { Sound(clip, volume); }
        public void PlayOneShot(AudioClip clip) { Sound(clip, volume); }
        public void PlayOneShot(AudioClip clip, float volumeScale) { Sound(clip, volume * volumeScale); }

        static void Sound(AudioClip clip, float volume)
        {
            Console.WriteLine("sound: " + clip?.name + " (volume " + volume.ToString("0.##", CultureInfo.InvariantCulture) + ")");
        }
    }

    public sealed class Sprite : Object
    {
        /// <summary>Host hook: a blank placeholder sprite with a name.</summary>
        public Sprite(string name) { this.name = name; }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public class Material
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public void SetColor(string name, Color color) { colors[name] = color; }
        public Color GetColor(string name) { return colors.TryGetValue(name, out Color color) ? color : new Color(); }
    }

    public class TrailRenderer : Renderer
    {
        public Material material { get; set; } = new Material();
    }

    public class Light : Behaviour { }

    public enum RenderMode { WorldSpace, ScreenSpaceCamera }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
    }

    public class CanvasRenderer : Component
    {
        float alpha = 1;
        public void SetAlpha(float alpha) { this.alpha = alpha; }
        public float GetAlpha() { return alpha; }
    }
}

// Stand-in for the Unity engine's assets and plain renderer, sound and physics components:
// Sprite, Shader, Material, Texture2D (a size only), Renderer, AudioClip, AudioSource, Camera, Rigidbody,
// WheelCollider, AnimationCurve and Gizmos. Nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Holds only the state that scripts set and read: a material's colours by property name, a
    /// texture's size and an audio source's playing flag.
    /// </summary>
    public class Sprite : Object { }

    public class Shader : Object
    {
        /// <summary>The colour property that Material.color reads (a shader's [MainColor], else "_Color").</summary>
        public string mainColor = "_Color";
    }

    public class Material : Object
    {
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Shader shader;
        public Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public Color color { get { return GetColor(MainColor); } set { SetColor(MainColor, value); } }
        string MainColor { get { return shader != null ? shader.mainColor : "_Color"; } }
        public Color GetColor(string property) { Color c; return colors.TryGetValue(property, out c) ? c : default(Color); }
        public void SetColor(string property, Color c) { colors[property] = c; }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D() : this(2, 2) { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        /// <summary>Reads a PNG's size from its header; other data leaves the texture as it was.</summary>
        public bool LoadImage(byte[] data)
        {
            byte[] png = { 137, 80, 78, 71, 13, 10, 26, 10 };
            // A JPG, which Unity's LoadImage accepts, returns false here.
            if (data == null || data.Length < 24) return false;
            for (int i = 0; i < png.Length; i++) if (data[i] != png[i]) return false;
            width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            return true;
        }
        public bool Resize(int width, int height)
        {
            this.width = width;
            this.height = height;
            return true;
        }
        public void Apply() { }
    }

    /// <summary>Draws nothing: it holds the material a model is shown with.</summary>
    public class Renderer : Component
    {
        public Material sharedMaterial;
    }

    public class MeshRenderer : Renderer { }

    public class AudioClip : Object
    {
        /// <summary>
        /// Always one second here; in Unity it is the clip's duration.
        /// </summary>
        public float length { get { return 1; } }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
        public float spatialBlend;
        public bool mute, loop, playOnAwake;
        public bool isPlaying { get; private set; }
        public void Play() { if (isActiveAndEnabled) isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        /// <summary>
        /// Unity plays the clip; this does nothing.
        /// </summary>
        public void PlayOneShot(AudioClip c) { }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic, useGravity = true;
        public float mass = 1;
        public Vector3 velocity;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class WheelCollider : Collider
    {
        public float radius = 0.35f;
        public bool isGrounded { get; internal set; }
    }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    /// <summary>Evaluate interpolates linearly between the keys and holds the end values outside them.</summary>
    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
        public static AnimationCurve Linear(float t0, float v0, float t1, float v1)
        {
            return new AnimationCurve(new Keyframe(t0, v0), new Keyframe(t1, v1));
        }
        /// <summary>
        /// Unity follows the key tangents, so keys built from a time and a value alone ease between
        /// points; here each segment is straight.
        /// </summary>
        public float Evaluate(float t)
        {
            if (keys == null || keys.Length == 0) return 0;
            if (t <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
            {
                if (t <= keys[i].time)
                {
                    Keyframe a = keys[i - 1], b = keys[i];
                    float span = b.time - a.time;
                    return span <= 0 ? b.value : a.value + (b.value - a.value) * (t - a.time) / span;
                }
            }
            return keys[keys.Length - 1].value;
        }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}

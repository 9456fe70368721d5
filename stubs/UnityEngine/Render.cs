// Stand-in for the Unity engine (UnityEngine): camera maths and visibility, sprites, textures
// (decoded by StbImageSharp), Animator and audio. Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;
using StbImageSharp;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;
        public float aspect { get { return Screen.width / (float)Screen.height; } }

        public static Camera main
        {
            get
            {
                foreach (var go in Player.SceneObjects())
                    if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }

        float HalfHeight(float distance) { return orthographic ? orthographicSize : distance * Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2); }

        /// <summary>
        /// Uses only the camera's position and takes the view to run along world z, whereas Unity
        /// also applies the camera's rotation.
        /// </summary>
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            var p = transform.position;
            float h = HalfHeight(v.z), w = h * aspect;
            return new Vector3(p.x + (v.x - 0.5f) * 2 * w, p.y + (v.y - 0.5f) * 2 * h, p.z + v.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 world)
        {
            var d = world - transform.position;
            float h = HalfHeight(d.z), w = h * aspect;
            if (h == 0 || w == 0) return new Vector3(0.5f, 0.5f, d.z);
            return new Vector3(d.x / (2 * w) + 0.5f, d.y / (2 * h) + 0.5f, d.z);
        }

        internal static void UpdateVisibility()
        {
            var cam = main;
            if (cam == null) return;
            foreach (var go in Player.SceneObjects().ToList())
            {
                if (!go.activeInHierarchy) continue;
                foreach (var r in go.components.OfType<Renderer>().ToList())
                {
                    var v = cam.WorldToViewportPoint(r.transform.position);
                    // A renderer counts as seen when its pivot point falls inside the main
                    // camera's viewport, whereas Unity tests the renderer's bounds against every
                    // camera.
                    bool visible = r.enabled && (cam.orthographic || v.z > 0) && v.x >= 0 && v.x <= 1 && v.y >= 0 && v.y <= 1;
                    if (visible == r.isVisible) continue;
                    r.isVisible = visible;
                    go.SendMessage(visible ? "OnBecameVisible" : "OnBecameInvisible");
                }
            }
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        [NonSerialized] bool visible;
        public bool isVisible { get { return visible; } internal set { visible = value; } }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp, Mirror, MirrorOnce }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
        public FilterMode filterMode = FilterMode.Bilinear;
        public TextureWrapMode wrapMode;
    }

    public class Texture2D : Texture
    {
        /// <summary>RGBA bytes, 4 a pixel, row by row.</summary>
        [NonSerialized] internal byte[] pixels;
        public Texture2D(int width, int height)
        {
            this.width = width; this.height = height;
            pixels = new byte[Math.Max(0, width * height * 4)];
        }
        internal Texture2D(int width, int height, byte[] rgba) { this.width = width; this.height = height; pixels = rgba; }

        /// <summary>Decodes PNG, JPEG or GIF bytes; false (and the texture unchanged) when they are not an image.</summary>
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length == 0) return false;
            try
            {
                var img = ImageResult.FromMemory(data, ColorComponents.RedGreenBlueAlpha);
                width = img.Width; height = img.Height; pixels = img.Data;
                return true;
            }
            catch (Exception) { return false; }
        }
    }

    public class Sprite : Object
    {
        public Rect rect { get; private set; }
        /// <summary>
        /// The pivot and the texture are not kept, unlike Unity's sprite, which holds both.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { rect = rect, name = texture == null ? "" : texture.name };
        }
    }

    public class Animator : Behaviour
    {
        public string state = "";
        /// <summary>
        /// Only records the name, and no animation runs, unlike Unity.
        /// </summary>
        public void Play(string stateName) { state = stateName; }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            // No sample data is held, and channels and stream are ignored.
            return new AudioClip { name = name, length = lengthSamples / (float)frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool playOnAwake = true;
        [NonSerialized] bool playing;
        [NonSerialized] float startedAt;

        public bool isPlaying
        {
            get
            {
                if (!playing || clip == null) return false;
                return loop || Time.realtimeSinceStartup < startedAt + clip.length / Math.Max(Math.Abs(pitch), 0.01f);
            }
        }
        public void Play() { playing = true; startedAt = Time.realtimeSinceStartup; }
        public void Stop() { playing = false; }
    }
}

// Stand-in for Unity's rendering types (UnityEngine): nothing is drawn. Camera is a plain
// perspective camera (60° field of view, 1280x720) that projects points; Render counts a frame
// into its target texture; Renderer.material makes the renderer's own copy of the shared one.
using System;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;
        public Vector2 mainTextureOffset;

        public Material() { }
        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            mainTextureOffset = source.mainTextureOffset;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        bool ownMaterial;

        public Material material
        {
            get
            {
                if (!ownMaterial)
                {
                    sharedMaterial = sharedMaterial == null ? new Material() : new Material(sharedMaterial);
                    ownMaterial = true;
                }
                return sharedMaterial;
            }
        }
    }

    public class RenderTexture : Object
    {
        public int renderedFrames;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public int pixelWidth = 1280, pixelHeight = 720;
        public RenderTexture targetTexture;

        public static Camera main
        {
            get
            {
                foreach (var cam in Host.Live<Camera>())
                    if (cam.enabled && cam.tag == "MainCamera")
                        return cam;
                return null;
            }
        }

        public void Render()
        {
            if (targetTexture != null)
                targetTexture.renderedFrames++;
        }

        float HalfHeight(float depth) => (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2) * depth;
        float Aspect => (float)pixelWidth / pixelHeight;

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = HalfHeight(p.z);
            return new Vector3(0.5f + p.x / (2 * h * Aspect), 0.5f + p.y / (2 * h), p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var v = WorldToViewportPoint(position);
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float h = HalfHeight(position.z);
            var p = new Vector3((position.x / pixelWidth - 0.5f) * 2 * h * Aspect, (position.y / pixelHeight - 0.5f) * 2 * h, position.z);
            return transform.position + transform.rotation * p;
        }
    }

    public class ParticleSystem : Component
    {
        bool emitting = true;
        Color startColor = Color.white;

        /// <summary>
        /// This starts false and stays so until Play, while in Unity a system with the default Play
        /// On Awake setting is already playing.
        /// </summary>
        public bool isPlaying { get; private set; }
        public int particleCount { get; private set; }
        public EmissionModule emission => new EmissionModule { system = this };
        public MainModule main => new MainModule { system = this };

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        /// <summary>
        /// Here particles only accumulate, with none simulated or expiring, and Play adds none,
        /// unlike Unity.
        /// </summary>
        public void Emit(int count) => particleCount += count;

        public struct EmissionModule
        {
            internal ParticleSystem system;
            public bool enabled { get => system.emitting; set => system.emitting = value; }
        }

        public struct MainModule
        {
            internal ParticleSystem system;
            public Color startColor { get => system.startColor; set => system.startColor = value; }
        }
    }
}

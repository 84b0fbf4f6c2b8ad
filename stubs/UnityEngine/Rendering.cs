// Stand-in for Unity's engine (UnityEngine): renderers, materials, textures, particle systems and
// cameras keep their values; nothing is drawn. Cameras do the projection maths that picking and
// the HUD need.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material materialShared;
        bool visible;

        public bool enabled { get; set; } = true;

        public Material sharedMaterial
        {
            get { return materialShared ?? (materialShared = new Material()); }
        }

        public Material material
        {
            get { return sharedMaterial; }
        }

        public Material[] sharedMaterials
        {
            get { return new[] { sharedMaterial }; }
        }

        /// <summary>
        /// Sends OnBecameVisible and OnBecameInvisible as a renderer's position enters or leaves
        /// the main camera's view.
        /// </summary>
        internal static void UpdateVisibility()
        {
            Camera camera = Camera.main;
            foreach (Renderer renderer in Engine.Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.Components).OfType<Renderer>().ToList())
            {
                Vector3 v = camera == null ? Vector3.zero : camera.WorldToViewportPoint(renderer.transform.position);
                bool inView = renderer.enabled && camera != null && v.z > 0 && v.x >= 0 && v.x <= 1 && v.y >= 0 && v.y <= 1;
                if (inView != renderer.visible)
                {
                    renderer.visible = inView;
                    Engine.SendToObject(renderer.gameObject, inView ? "OnBecameVisible" : "OnBecameInvisible", null);
                }
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class ParticleRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[2];
        Color startColor;
        Color endColor;
        float startWidth;
        float endWidth;

        public void SetVertexCount(int count)
        {
            Array.Resize(ref positions, count);
        }

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }

        public void SetColors(Color start, Color end)
        {
            startColor = start;
            endColor = end;
        }

        public void SetWidth(float start, float end)
        {
            startWidth = start;
            endWidth = end;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public Texture mainTexture { get; set; }

        public void SetFloat(string propertyName, float value)
        {
            floats[propertyName] = value;
        }
    }

    public class Texture : Object
    {
    }

    public enum TextureFormat
    {
        RGB24 = 3,
    }

    public class Texture2D : Texture
    {
        readonly int width;
        readonly int height;

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Nothing is rendered, so there are no screen pixels to read.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        public void Apply()
        {
        }

        /// <summary>
        /// No pixels are rendered, so the image is empty.
        /// </summary>
        public byte[] EncodeToPNG()
        {
            return new byte[0];
        }
    }

    /// <summary>
    /// Plays on creation; a system that does not loop is alive for its duration.
    /// </summary>
    public class ParticleSystem : Component
    {
        readonly float timeStarted = Time.time;

        public float playbackSpeed { get; set; } = 1;
        public float duration { get; set; } = 5;
        public bool loop { get; set; } = true;

        public bool IsAlive()
        {
            return loop || Time.time < timeStarted + duration;
        }
    }

    /// <summary>
    /// A perspective camera looks along its forward axis with a vertical field of view; an
    /// orthographic one shows orthographicSize units above and below its centre.
    /// </summary>
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 1;

        /// <summary>
        /// The first enabled camera on an active object tagged "MainCamera".
        /// </summary>
        public static Camera main
        {
            get
            {
                GameObject o = GameObject.FindWhere(g => g.tag == "MainCamera" && g.GetComponent<Camera>() != null && g.GetComponent<Camera>().enabled);
                return o == null ? null : o.GetComponent<Camera>();
            }
        }

        float Aspect { get { return (float)Screen.width / Screen.height; } }
        float HalfHeightAtUnitDepth { get { return (float)Math.Tan(fieldOfView * Math.PI / 360.0); } }

        /// <summary>
        /// The ray from the camera through a pixel, (0,0) being the bottom left.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 screenPosition)
        {
            float x = screenPosition.x / Screen.width * 2 - 1;
            float y = screenPosition.y / Screen.height * 2 - 1;
            if (orthographic)
                return new Ray(transform.position + transform.right * (x * orthographicSize * Aspect) + transform.up * (y * orthographicSize), transform.forward);
            float h = HalfHeightAtUnitDepth;
            return new Ray(transform.position, transform.forward + transform.right * (x * h * Aspect) + transform.up * (y * h));
        }

        /// <summary>
        /// (0,0) is the bottom left of the view and (1,1) the top right; z is the depth.
        /// </summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            float depth = Vector3.Dot(d, transform.forward);
            float halfHeight = orthographic ? orthographicSize : HalfHeightAtUnitDepth * depth;
            return new Vector3(
                Vector3.Dot(d, transform.right) / (halfHeight * Aspect) / 2 + 0.5f,
                Vector3.Dot(d, transform.up) / halfHeight / 2 + 0.5f,
                depth);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float halfHeight = orthographic ? orthographicSize : HalfHeightAtUnitDepth * position.z;
            return transform.position
                + transform.right * ((position.x - 0.5f) * 2 * halfHeight * Aspect)
                + transform.up * ((position.y - 0.5f) * 2 * halfHeight)
                + transform.forward * position.z;
        }
    }
}

// Stand-in for Unity's engine (UnityEngine): renderers and cameras hold their settings; nothing is
// drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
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
            System.Array.Resize(ref positions, count);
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

    public class Camera : Behaviour
    {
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
    }
}

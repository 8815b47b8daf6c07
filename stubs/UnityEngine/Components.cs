// Stand-in for the Unity engine, not Unity's code: renderers, assets, sound and animation as plain
// data holders; nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
        // A blank placeholder one unit square.
        public Bounds bounds = new Bounds(Vector3.zero, new Vector3(1f, 1f));
    }

    public class Material : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class Mesh : Object
    {
        public Vector3[] vertices;
        public int[] triangles;
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Renderer : Component
    {
        public string sortingLayerName;
        public int sortingOrder;
        public Material material;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;

        /// <summary>
        /// Unlike Unity's renderer bounds, which enclose the rotated sprite around its pivot, these
        /// bounds ignore rotation and centre the scaled sprite size on the transform position.
        /// </summary>
        public Bounds bounds
        {
            get
            {
                Vector3 size = sprite == null ? Vector3.zero : sprite.bounds.size;
                Vector3 scale = transform.localScale;
                return new Bounds(transform.position, new Vector3(size.x * scale.x, size.y * scale.y, size.z * scale.z));
            }
        }
    }

    public class LineRenderer : Renderer
    {
        public Color startColor;
        public Color endColor;
        public float startWidth;
        public float endWidth;
        public int numCornerVertices;
        public int numCapVertices;
        public bool useWorldSpace = true;
        Vector3[] positions = new Vector3[0];

        public int positionCount
        {
            get { return positions.Length; }
            set { Array.Resize(ref positions, value); }
        }

        public void SetPositions(Vector3[] points)
        {
            Array.Copy(points, positions, Math.Min(points.Length, positions.Length));
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;

        /// <summary>Stand-in only: how often Play was called.</summary>
        public int playCount;

        /// <summary>
        /// isPlaying stays true until Stop, even with no clip, while Unity clears it when the clip
        /// finishes.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
            playCount++;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }
    }

    public class ParticleSystem : Component
    {
        public Color startColor;
        public int particleCount;

        /// <summary>
        /// particleCount only grows here; in Unity, particles die at the end of their lifetime.
        /// </summary>
        public void Emit(int count)
        {
            particleCount += count;
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1f;
    }

    public class Text : Behaviour
    {
        public string text;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class CanvasScaler : Behaviour
    {
        public float referencePixelsPerUnit = 100f;
    }
}

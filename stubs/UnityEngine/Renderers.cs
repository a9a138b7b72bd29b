// Stand-in for Unity's renderers, TextMesh, ParticleSystem, AudioSource and Camera: components holding their values, nothing drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        Material mat;
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingLayerID;
        public int sortingOrder;

        /// <summary>
        /// First read makes a blank Material, where Unity returns an instanced copy of the assigned
        /// material.
        /// </summary>
        public Material material { get { return mat ?? (mat = new Material { name = name }); } set { mat = value; } }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class ParticleSystem : Component
    {
        MinMaxCurve emissionRate;

        public struct MinMaxCurve
        {
            public float constantMax;
        }

        public struct EmissionModule
        {
            internal ParticleSystem system;
            public MinMaxCurve rate { get { return system.emissionRate; } set { system.emissionRate = value; } }
        }

        public EmissionModule emission { get { return new EmissionModule { system = this }; } }
        public void Play() { }
        public void Stop() { }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;

        /// <summary>
        /// Plays nothing here; Unity starts the clip.
        /// </summary>
        public void Play() { }
        public void Stop() { }
        public void PlayOneShot(AudioClip oneShot) { }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                // Unity gives null without a camera tagged MainCamera; this stub creates one.
                return FindObjectOfType<Camera>() ?? new GameObject("Main Camera").AddComponent<Camera>();
            }
        }

        float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / (2f * HalfWidth) * Screen.width + Screen.width / 2f,
                (p.y - c.y) / (2f * orthographicSize) * Screen.height + Screen.height / 2f, p.z - c.z);
        }
    }
}

// Stand-in for Unity's rendering, plain: there is no renderer. Cameras, renderers, materials,
// sprites and textures hold what the scripts give them and give it back; Camera.Render draws nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5;
        public RenderTexture targetTexture;

        /// <summary>The enabled camera tagged MainCamera.</summary>
        public static Camera main => Engine.Find<Camera>(false).Find(c => c.enabled && c.CompareTag("MainCamera"));
        public int pixelWidth => targetTexture ? targetTexture.width : Screen.width;
        public int pixelHeight => targetTexture ? targetTexture.height : Screen.height;
        public void Render() { }

        /// <summary>
        /// Maps as an orthographic camera even when orthographic is false. For a perspective
        /// camera, Unity maps the point through its frustum, with p.z as the distance in front of
        /// the camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float halfHeight = orthographicSize, halfWidth = orthographicSize * pixelWidth / pixelHeight;
            var local = new Vector3((p.x / pixelWidth * 2 - 1) * halfWidth, (p.y / pixelHeight * 2 - 1) * halfHeight, p.z);
            return transform.position + transform.rotation * local;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        internal Renderer owner;
        public Color color = Color.white;
        public Material() { }
        public Material(Material source)
        {
            color = source.color;
            offsets = new Dictionary<string, Vector2>(source.offsets);
        }
        public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out Vector2 o) ? o : Vector2.zero;
        public void SetTextureOffset(string name, Vector2 offset) => offsets[name] = offset;
    }

    public class MaterialPropertyBlock
    {
        internal readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public void SetFloat(string name, float value) => values[name] = value;
        public void SetColor(string name, Color value) => values[name] = value;
        public float GetFloat(string name) => values.TryGetValue(name, out object v) ? (float)v : 0;
        public Color GetColor(string name) => values.TryGetValue(name, out object v) ? (Color)v : Color.clear;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial = new Material();
        public string sortingLayerName = "Default";
        public int sortingOrder;
        readonly MaterialPropertyBlock block = new MaterialPropertyBlock();

        /// <summary>This renderer's own copy, made on first use.</summary>
        public Material material
        {
            get
            {
                if (sharedMaterial.owner != this) sharedMaterial = new Material(sharedMaterial) { owner = this };
                return sharedMaterial;
            }
            set => sharedMaterial = value;
        }

        public void GetPropertyBlock(MaterialPropertyBlock properties)
        {
            properties.values.Clear();
            foreach (var pair in block.values) properties.values[pair.Key] = pair.Value;
        }

        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
            block.values.Clear();
            foreach (var pair in properties.values) block.values[pair.Key] = pair.Value;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class TrailRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[0];
        public int positionCount
        {
            get => positions.Length;
            set => System.Array.Resize(ref positions, value);
        }
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
        public void SetPositions(Vector3[] newPositions)
        {
            for (int i = 0; i < newPositions.Length && i < positions.Length; i++) positions[i] = newPositions[i];
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
            new Sprite { texture = texture, rect = rect, pivot = pivot };
    }

    public enum TextureFormat { RGB24, RGBA32 }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
        internal Color[] pixels;
    }

    public class Texture2D : Texture
    {
        public bool applied { get; private set; }
        /// <summary>
        /// format and mipChain are ignored, and every texel is held as a Color.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }
        public void SetPixel(int x, int y, Color color)
        {
            pixels[y * width + x] = color;
            applied = false;
        }
        /// <summary>
        /// Out-of-range coordinates read a wrong texel or throw. Unity clamps or repeats them
        /// according to the texture's wrap mode.
        /// </summary>
        public Color GetPixel(int x, int y) => pixels[y * width + x];
        /// <summary>Copies from RenderTexture.active into this texture at (destX, destY).</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            // With no active render texture this throws, whereas Unity then reads from the screen.
            RenderTexture from = RenderTexture.active;
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                    pixels[(destY + y) * width + destX + x] = from.pixels[((int)source.y + y) * from.width + (int)source.x + x];
        }
        public void Apply() => applied = true;
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }
    }
}

// Stand-in for the Unity 4 engine's rendering: renderers, materials, shaders, textures, lights, fog and quality
// settings, Graphics, Gizmos and the cursor. Nothing is drawn; the objects hold what is set on them and a material
// keeps its named properties.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material[] _materials = new Material[0];
        private bool _ownsMaterials;

        public bool enabled { get; set; } = true;
        public bool castShadows { get; set; } = true;
        public bool receiveShadows { get; set; } = true;
        public bool useLightProbes { get; set; }
        public Transform lightProbeAnchor { get; set; }
        public Matrix4x4 worldToLocalMatrix { get { return transform.worldToLocalMatrix; } }

        public Material sharedMaterial
        {
            get { return _materials.Length > 0 ? _materials[0] : null; }
            set
            {
                _materials = _materials.Length == 0 ? new Material[1] : (Material[])_materials.Clone();
                _materials[0] = value;
                _ownsMaterials = false;
            }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])_materials.Clone(); }
            set { _materials = value == null ? new Material[0] : (Material[])value.Clone(); _ownsMaterials = false; }
        }

        // Reading the material gives this renderer its own copies of its shared materials (once), as the engine does.
        public Material material
        {
            get { OwnMaterials(); return sharedMaterial; }
            set { sharedMaterial = value; _ownsMaterials = true; }
        }

        public Material[] materials
        {
            get { OwnMaterials(); return (Material[])_materials.Clone(); }
            set { sharedMaterials = value; _ownsMaterials = true; }
        }

        private void OwnMaterials()
        {
            if (_ownsMaterials) return;
            Material[] own = new Material[_materials.Length];
            for (int i = 0; i < own.Length; i++)
                if (_materials[i] != null) own[i] = new Material(_materials[i]) { name = _materials[i].name + " (Instance)" };
            _materials = own;
            _ownsMaterials = true;
        }

        // The mesh the renderer draws, for its bounds; none for renderers that don't draw a mesh.
        internal virtual Mesh DrawnMesh { get { return null; } }

        // World bounds: the drawn mesh's bounds through the transform, or a point at the object's position.
        public Bounds bounds
        {
            get
            {
                Mesh mesh = DrawnMesh;
                if (mesh == null) return new Bounds(transform.position, Vector3.zero);
                Vector3 c = mesh.bounds.center, e = mesh.bounds.extents;
                Bounds world = new Bounds(transform.TransformPoint(c - e), Vector3.zero);
                for (int i = 1; i < 8; i++)
                {
                    Vector3 corner = new Vector3((i & 1) != 0 ? e.x : -e.x, (i & 2) != 0 ? e.y : -e.y, (i & 4) != 0 ? e.z : -e.z);
                    world.Encapsulate(transform.TransformPoint(c + corner));
                }
                return world;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
        internal override Mesh DrawnMesh
        {
            get { MeshFilter filter = GetComponent<MeshFilter>(); return filter != null ? filter.sharedMesh : null; }
        }
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
        public Transform[] bones { get; set; } = new Transform[0];
        public SkinQuality quality { get; set; }
        public bool updateWhenOffscreen { get; set; }

        internal override Mesh DrawnMesh { get { return sharedMesh; } }
    }

    public class LineRenderer : Renderer
    {
        private readonly Vector3[] _positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0 || index >= _positions.Length) { Debug.LogError("LineRenderer.SetPosition index out of bounds!"); return; }
            _positions[index] = position;
        }
    }

    public class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
    }

    // Shaders are not compiled or run: a shader is its name, and the global shader values are not kept.
    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> Found = new Dictionary<string, Shader>();
        private static readonly Dictionary<string, int> PropertyIds = new Dictionary<string, int>();

        // There are no shader files: a name gives a plain shader of that name (the same one each time).
        public static Shader Find(string name)
        {
            Shader s;
            if (!Found.TryGetValue(name, out s)) Found[name] = s = new Shader { name = name };
            return s;
        }

        public static int PropertyToID(string name)
        {
            int id;
            if (!PropertyIds.TryGetValue(name, out id)) PropertyIds[name] = id = PropertyIds.Count + 1;
            return id;
        }

        public static void SetGlobalColor(string propertyName, Color color) { }
        public static void SetGlobalVector(string propertyName, Vector4 vec) { }
        public static void SetGlobalVector(int nameID, Vector4 vec) { }
        public static void SetGlobalTexture(string propertyName, Texture tex) { }
        public static void SetGlobalMatrix(string propertyName, Matrix4x4 mat) { }
        public static void EnableKeyword(string keyword) { }
        public static void DisableKeyword(string keyword) { }
    }

    public class Material : Object
    {
        private readonly Dictionary<int, object> _props = new Dictionary<int, object>();
        private int _renderQueue = -1;

        // A blank material with no shader (what Resources.Load gives for a material that isn't here).
        private Material() { }

        public Material(Shader shader) { this.shader = shader; }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            _renderQueue = source._renderQueue;
            foreach (var p in source._props) _props[p.Key] = p.Value;
        }

        public Shader shader { get; set; }

        // -1 means "the shader's queue"; the plain shaders all draw with the opaque geometry (2000).
        public int renderQueue { get { return _renderQueue >= 0 ? _renderQueue : 2000; } set { _renderQueue = value; } }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
        public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }

        // Properties are kept by their shader property id (Shader.PropertyToID of the name).
        private T Get<T>(int id, T fallback) { object v; return _props.TryGetValue(id, out v) && v is T ? (T)v : fallback; }
        private static int Id(string name) { return Shader.PropertyToID(name); }

        // The plain shaders declare nothing: a material has the properties set on it.
        public bool HasProperty(string propertyName) { return _props.ContainsKey(Id(propertyName)); }

        public void SetColor(string propertyName, Color color) { _props[Id(propertyName)] = color; }
        public Color GetColor(string propertyName) { return Get(Id(propertyName), Color.white); }
        public void SetFloat(string propertyName, float value) { _props[Id(propertyName)] = value; }
        public void SetVector(string propertyName, Vector4 vector) { _props[Id(propertyName)] = vector; }
        public void SetTexture(string propertyName, Texture texture) { SetTexture(Id(propertyName), texture); }
        public void SetTexture(int nameID, Texture texture) { _props[nameID] = texture; }
        public Texture GetTexture(string propertyName) { return Get<Texture>(Id(propertyName), null); }
        public void SetTextureOffset(string propertyName, Vector2 offset) { _props[Id(propertyName + "_ST.offset")] = offset; }
        public Vector2 GetTextureOffset(string propertyName) { return Get(Id(propertyName + "_ST.offset"), Vector2.zero); }
        public void SetTextureScale(string propertyName, Vector2 scale) { _props[Id(propertyName + "_ST.scale")] = scale; }
        public Vector2 GetTextureScale(string propertyName) { return Get(Id(propertyName + "_ST.scale"), Vector2.one); }

        public void EnableKeyword(string keyword) { }

        // The plain shaders carry no tags: the default is the answer.
        public string GetTag(string tag, bool searchFallbacks, string defaultValue = "") { return defaultValue; }
    }

    public class Texture : Object
    {
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
    }

    // No pixels are kept: nothing reads them back.
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }

        public void SetPixel(int x, int y, Color color) { }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) { }

        public static RenderTexture active { get; set; }

        public bool useMipMap { get; set; }

        public bool Create() { return true; }
        public void Release() { }
        public void DiscardContents() { }
    }

    public class Font : Object
    {
        public Material material { get; set; }
    }

    public class TextMesh : Component
    {
        public string text { get; set; }
    }

    public class Light : Behaviour { }

    public static class RenderSettings
    {
        public static bool fog { get; set; }
        public static Color fogColor { get; set; } = new Color(0.5f, 0.5f, 0.5f, 1f);
        public static float fogDensity { get; set; } = 0.01f;
        public static float fogStartDistance { get; set; }
        public static float fogEndDistance { get; set; } = 300f;
        public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
    }

    public static class QualitySettings
    {
        public static BlendWeights blendWeights { get; set; } = BlendWeights.TwoBones;

        public static void SetQualityLevel(int index) { }
    }

    // Nothing is drawn: the blits copy no pixels.
    public static class Graphics
    {
        public static void Blit(Texture source, Material mat) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
    }

    // Editor drawing aids: nothing is drawn.
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawIcon(Vector3 center, string name) { }
    }

    public static class Cursor
    {
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { }
    }

    // Static batching merges nothing here: the objects stay as they are.
    public static class StaticBatchingUtility
    {
        public static void Combine(GameObject staticBatchRoot) { }
    }
}

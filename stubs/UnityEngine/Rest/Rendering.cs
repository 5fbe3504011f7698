// Stand-in for the Unity 4 engine's rendering: renderers, materials, shaders, textures, lights, fog and quality
// settings, Graphics, Gizmos and the cursor. Nothing is drawn; the objects hold what is set on them, a material keeps
// its named properties, and a Texture2D keeps its pixels.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material[] _materials = new Material[0];
        private bool _ownsMaterials;
        private bool _enabled = true;

        public bool enabled { get { return _enabled; } set { _enabled = value; } }
        public bool castShadows { get; set; } = true;
        public bool receiveShadows { get; set; } = true;
        public bool useLightProbes { get; set; }
        public Transform lightProbeAnchor { get; set; }
        public bool isVisible { get { return false; } }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public Matrix4x4 localToWorldMatrix { get { return transform.localToWorldMatrix; } }
        public Matrix4x4 worldToLocalMatrix { get { return transform.worldToLocalMatrix; } }

        public Material sharedMaterial
        {
            get { return _materials.Length > 0 ? _materials[0] : null; }
            set
            {
                if (_materials.Length == 0) _materials = new Material[1];
                else _materials = (Material[])_materials.Clone();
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
                Bounds local = mesh.bounds;
                Vector3 c = local.center, e = local.extents;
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
        public Transform rootBone { get; set; }
        public SkinQuality quality { get; set; }
        public bool updateWhenOffscreen { get; set; }
        public Bounds localBounds { get; set; }

        internal override Mesh DrawnMesh { get { return sharedMesh; } }

        // The posed mesh: with no animation running, the bind pose as stored.
        public void BakeMesh(Mesh mesh)
        {
            mesh.Clear();
            if (sharedMesh == null) return;
            mesh.vertices = sharedMesh.vertices;
            mesh.normals = sharedMesh.normals;
            mesh.uv = sharedMesh.uv;
            mesh.colors = sharedMesh.colors;
            mesh.subMeshCount = sharedMesh.subMeshCount;
            for (int i = 0; i < sharedMesh.subMeshCount; i++) mesh.SetTriangles(sharedMesh.GetTriangles(i), i);
        }
    }

    public class LineRenderer : Renderer
    {
        private Vector3[] _positions = new Vector3[0];

        public bool useWorldSpace { get; set; } = true;

        public void SetVertexCount(int count) { System.Array.Resize(ref _positions, count); }

        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0 || index >= _positions.Length) throw new System.IndexOutOfRangeException("LineRenderer.SetPosition index out of bounds!");
            _positions[index] = position;
        }

        public void SetWidth(float start, float end) { }
        public void SetColors(Color start, Color end) { }
    }

    public class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public bool autodestruct { get; set; }
    }

    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> Found = new Dictionary<string, Shader>();
        private static readonly Dictionary<string, int> PropertyIds = new Dictionary<string, int>();
        private static readonly Dictionary<string, object> Globals = new Dictionary<string, object>();
        private static readonly HashSet<string> GlobalKeywords = new HashSet<string>();

        public int maximumLOD { get; set; }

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

        public static void SetGlobalColor(string propertyName, Color color) { Globals[propertyName] = color; }
        public static void SetGlobalVector(string propertyName, Vector4 vec) { Globals[propertyName] = vec; }
        public static void SetGlobalFloat(string propertyName, float value) { Globals[propertyName] = value; }
        public static void SetGlobalTexture(string propertyName, Texture tex) { Globals[propertyName] = tex; }
        public static void SetGlobalMatrix(string propertyName, Matrix4x4 mat) { Globals[propertyName] = mat; }
        public static void EnableKeyword(string keyword) { GlobalKeywords.Add(keyword); }
        public static void DisableKeyword(string keyword) { GlobalKeywords.Remove(keyword); }
        public static bool IsKeywordEnabled(string keyword) { return GlobalKeywords.Contains(keyword); }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, object> _props = new Dictionary<string, object>();
        private readonly HashSet<string> _keywords = new HashSet<string>();
        private int _renderQueue = -1;

        public Material(Shader shader) { this.shader = shader; }

        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            _renderQueue = source._renderQueue;
            foreach (var p in source._props) _props[p.Key] = p.Value;
            _keywords.UnionWith(source._keywords);
        }

        public Shader shader { get; set; }

        // -1 means "the shader's queue"; the plain shaders all draw with the opaque geometry (2000).
        public int renderQueue { get { return _renderQueue >= 0 ? _renderQueue : 2000; } set { _renderQueue = value; } }

        public string[] shaderKeywords { get { return new List<string>(_keywords).ToArray(); } set { _keywords.Clear(); if (value != null) _keywords.UnionWith(value); } }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
        public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }

        private T Get<T>(string name, T fallback) { object v; return _props.TryGetValue(name, out v) && v is T ? (T)v : fallback; }

        public bool HasProperty(string propertyName) { return _props.ContainsKey(propertyName); }

        public void SetColor(string propertyName, Color color) { _props[propertyName] = color; }
        public Color GetColor(string propertyName) { return Get(propertyName, Color.white); }
        public void SetFloat(string propertyName, float value) { _props[propertyName] = value; }
        public float GetFloat(string propertyName) { return Get(propertyName, 0f); }
        public void SetInt(string propertyName, int value) { SetFloat(propertyName, value); }
        public void SetVector(string propertyName, Vector4 vector) { _props[propertyName] = vector; }
        public Vector4 GetVector(string propertyName) { return Get(propertyName, Vector4.zero); }
        public void SetMatrix(string propertyName, Matrix4x4 matrix) { _props[propertyName] = matrix; }
        public void SetTexture(string propertyName, Texture texture) { _props[propertyName] = texture; }
        public Texture GetTexture(string propertyName) { return Get<Texture>(propertyName, null); }
        public void SetTextureOffset(string propertyName, Vector2 offset) { _props[propertyName + "_ST.offset"] = offset; }
        public Vector2 GetTextureOffset(string propertyName) { return Get(propertyName + "_ST.offset", Vector2.zero); }
        public void SetTextureScale(string propertyName, Vector2 scale) { _props[propertyName + "_ST.scale"] = scale; }
        public Vector2 GetTextureScale(string propertyName) { return Get(propertyName + "_ST.scale", Vector2.one); }

        public void EnableKeyword(string keyword) { _keywords.Add(keyword); }
        public void DisableKeyword(string keyword) { _keywords.Remove(keyword); }
        public bool IsKeywordEnabled(string keyword) { return _keywords.Contains(keyword); }

        // The plain shaders carry no tags: the default is the answer.
        public string GetTag(string tag, bool searchFallbacks, string defaultValue = "") { return defaultValue; }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; }
        public int anisoLevel { get; set; } = 1;
        public float mipMapBias { get; set; }
    }

    public enum TextureWrapMode { Repeat, Clamp }

    public class Texture2D : Texture
    {
        private Color[] _pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) { }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
            this.format = format;
            _pixels = new Color[width * height];
        }

        public TextureFormat format { get; private set; }

        public static Texture2D whiteTexture { get { Texture2D t = new Texture2D(4, 4); for (int i = 0; i < t._pixels.Length; i++) t._pixels[i] = Color.white; return t; } }
        public static Texture2D blackTexture { get { Texture2D t = new Texture2D(4, 4); for (int i = 0; i < t._pixels.Length; i++) t._pixels[i] = Color.black; return t; } }

        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= width || y >= height) return;
            _pixels[y * width + x] = color;
        }

        public Color GetPixel(int x, int y)
        {
            x = Mathf.Clamp(x, 0, width - 1);
            y = Mathf.Clamp(y, 0, height - 1);
            return _pixels[y * width + x];
        }

        public Color[] GetPixels() { return (Color[])_pixels.Clone(); }
        public void SetPixels(Color[] colors) { System.Array.Copy(colors, _pixels, Mathf.Min(colors.Length, _pixels.Length)); }

        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }

        public bool Resize(int width, int height)
        {
            this.width = width;
            this.height = height;
            _pixels = new Color[width * height];
            return true;
        }

        // There are no image decoders here: the bytes are not read and the texture keeps its pixels.
        public bool LoadImage(byte[] data) { return false; }
    }

    public class RenderTexture : Texture
    {
        private bool _created;

        public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default) { }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
            this.format = format;
        }

        public static RenderTexture active { get; set; }

        public int depth { get; set; }
        public RenderTextureFormat format { get; set; }
        public bool useMipMap { get; set; }
        public bool isPowerOfTwo { get; set; }

        public bool Create() { _created = true; return true; }
        public void Release() { _created = false; }
        public bool IsCreated() { return _created; }
        public void DiscardContents() { }
        public void MarkRestoreExpected() { }
    }

    public class Font : Object
    {
        public Material material { get; set; }
    }

    public class TextMesh : Component
    {
        public string text { get; set; }
        public Font font { get; set; }
        public int fontSize { get; set; }
        public Color color { get; set; } = Color.white;
        public float characterSize { get; set; } = 1f;
    }

    public class Light : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
        public float range { get; set; } = 10f;
        public float spotAngle { get; set; } = 30f;
        public int cullingMask { get; set; } = -1;
    }

    public static class RenderSettings
    {
        public static bool fog { get; set; }
        public static Color fogColor { get; set; } = new Color(0.5f, 0.5f, 0.5f, 1f);
        public static float fogDensity { get; set; } = 0.01f;
        public static float fogStartDistance { get; set; }
        public static float fogEndDistance { get; set; } = 300f;
        public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
        public static Material skybox { get; set; }
    }

    public static class QualitySettings
    {
        private static int _level = 3;

        public static string[] names { get { return new[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" }; } }
        public static BlendWeights blendWeights { get; set; } = BlendWeights.TwoBones;
        public static int vSyncCount { get; set; }
        public static int antiAliasing { get; set; }

        public static int GetQualityLevel() { return _level; }
        public static void SetQualityLevel(int index) { SetQualityLevel(index, true); }
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { _level = Mathf.Clamp(index, 0, names.Length - 1); }
    }

    // Nothing is drawn: the blits copy no pixels.
    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest) { }
        public static void Blit(Texture source, Material mat) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass) { }
    }

    // Editor drawing aids: nothing is drawn.
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawRay(Vector3 from, Vector3 direction) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawIcon(Vector3 center, string name) { }
        public static void DrawIcon(Vector3 center, string name, bool allowScaling) { }
    }

    public static class Cursor
    {
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { }
    }

    // Static batching merges nothing here: the objects stay as they are.
    public static class StaticBatchingUtility
    {
        public static void Combine(GameObject staticBatchRoot) { }
        public static void Combine(GameObject[] gos, GameObject staticBatchRoot) { }
    }
}

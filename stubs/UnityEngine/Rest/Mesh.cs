// Stand-in for the Unity 4 engine's meshes: Mesh (vertex data and sub-mesh triangles, with the bounds, normals and
// combining worked out for real), MeshFilter, CombineInstance and BoneWeight. Nothing is uploaded or drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Mesh copies each array in and out through Copy, keeps one triangle list per sub-mesh and
    /// updates the bounds whenever triangles are set or meshes combined. MeshFilter passes its mesh
    /// out as the shared one until the mesh property is first read, which then gives it its own
    /// duplicate.
    /// </summary>
    public struct BoneWeight
    {
        public int boneIndex0 { get; set; }
        public int boneIndex1 { get; set; }
        public int boneIndex2 { get; set; }
        public int boneIndex3 { get; set; }
        public float weight0 { get; set; }
        public float weight1 { get; set; }
        public float weight2 { get; set; }
        public float weight3 { get; set; }
    }

    public struct CombineInstance
    {
        public Mesh mesh { get; set; }
        public Matrix4x4 transform { get; set; }
    }

    public class Mesh : Object
    {
        private Vector3[] _vertices = new Vector3[0];
        private Vector3[] _normals = new Vector3[0];
        private Vector4[] _tangents = new Vector4[0];
        private Vector2[] _uv = new Vector2[0];
        private Vector2[] _uv2 = new Vector2[0];
        private Color[] _colors = new Color[0];
        private BoneWeight[] _boneWeights = new BoneWeight[0];
        private Matrix4x4[] _bindposes = new Matrix4x4[0];
        private List<int[]> _subMeshes = new List<int[]> { new int[0] };

        public Mesh() { }

        private static T[] Copy<T>(T[] a) { return a == null ? new T[0] : (T[])a.Clone(); }

        public Vector3[] vertices { get { return Copy(_vertices); } set { _vertices = Copy(value); } }
        public Vector3[] normals { get { return Copy(_normals); } set { _normals = Copy(value); } }
        public Vector4[] tangents { get { return Copy(_tangents); } set { _tangents = Copy(value); } }
        public Vector2[] uv { get { return Copy(_uv); } set { _uv = Copy(value); } }
        // The second UV set: Unity 4 calls it both uv1 and uv2.
        public Vector2[] uv1 { get { return Copy(_uv2); } set { _uv2 = Copy(value); } }
        public Vector2[] uv2 { get { return Copy(_uv2); } set { _uv2 = Copy(value); } }
        public Color[] colors { get { return Copy(_colors); } set { _colors = Copy(value); } }
        public BoneWeight[] boneWeights { get { return Copy(_boneWeights); } set { _boneWeights = Copy(value); } }
        public Matrix4x4[] bindposes { get { return Copy(_bindposes); } set { _bindposes = Copy(value); } }
        public Bounds bounds { get; set; }

        public int vertexCount { get { return _vertices.Length; } }

        public int subMeshCount
        {
            get { return _subMeshes.Count; }
            set
            {
                while (_subMeshes.Count < value) _subMeshes.Add(new int[0]);
                if (value >= 0 && _subMeshes.Count > value) _subMeshes.RemoveRange(value, _subMeshes.Count - value);
            }
        }

        // All sub-meshes' triangles; setting them makes one sub-mesh. Setting triangles updates the bounds, as the engine does.
        public int[] triangles
        {
            get
            {
                List<int> all = new List<int>();
                foreach (int[] t in _subMeshes) all.AddRange(t);
                return all.ToArray();
            }
            // This stub keeps triangle indices that point past the vertex array, unlike Unity,
            // which logs an error and rejects them; such indices make RecalculateNormals throw
            // here.
            set
            {
                _subMeshes = new List<int[]> { Copy(value) };
                RecalculateBounds();
            }
        }

        public int[] GetTriangles(int submesh) { return Copy(_subMeshes[submesh]); }

        public void SetTriangles(int[] triangles, int submesh)
        {
            // An index past the last sub-mesh grows subMeshCount in this stub, unlike Unity, which
            // logs an error and sets nothing unless subMeshCount was raised first.
            if (submesh >= _subMeshes.Count) subMeshCount = submesh + 1;
            _subMeshes[submesh] = Copy(triangles);
            RecalculateBounds();
        }

        public void Clear()
        {
            _vertices = new Vector3[0];
            _normals = new Vector3[0];
            _tangents = new Vector4[0];
            _uv = new Vector2[0];
            _uv2 = new Vector2[0];
            _colors = new Color[0];
            _boneWeights = new BoneWeight[0];
            _subMeshes = new List<int[]> { new int[0] };
            bounds = new Bounds();
        }

        public void RecalculateBounds()
        {
            if (_vertices.Length == 0) { bounds = new Bounds(); return; }
            Bounds b = new Bounds(_vertices[0], Vector3.zero);
            for (int i = 1; i < _vertices.Length; i++) b.Encapsulate(_vertices[i]);
            bounds = b;
        }

        // Each vertex gets the normalised sum of the (area-weighted) normals of the triangles that use it.
        public void RecalculateNormals()
        {
            Vector3[] n = new Vector3[_vertices.Length];
            foreach (int[] tris in _subMeshes)
            {
                for (int i = 0; i + 2 < tris.Length; i += 3)
                {
                    int a = tris[i], b = tris[i + 1], c = tris[i + 2];
                    Vector3 face = Vector3.Cross(_vertices[b] - _vertices[a], _vertices[c] - _vertices[a]);
                    n[a] += face;
                    n[b] += face;
                    n[c] += face;
                }
            }
            for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
            _normals = n;
        }

        internal Mesh Duplicate()
        {
            return new Mesh
            {
                name = name + " Instance", _vertices = _vertices, _normals = _normals, _tangents = _tangents, _uv = _uv,
                _uv2 = _uv2, _colors = _colors, _boneWeights = _boneWeights, _bindposes = _bindposes,
                _subMeshes = new List<int[]>(_subMeshes), bounds = bounds
            };
        }

        /// <summary>
        /// This stub does nothing here, unlike Unity, which reorders the vertex and index data for
        /// drawing; the mesh's shape is the same either way.
        /// </summary>
        public void Optimize() { }

        // Appends the given meshes (through their matrices when useMatrices) into this one: one sub-mesh in all when
        // merging, else one per instance.
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes = true, bool useMatrices = true)
        {
            List<Vector3> verts = new List<Vector3>(), norms = new List<Vector3>();
            List<Vector4> tans = new List<Vector4>();
            List<Vector2> uvs = new List<Vector2>(), uvs2 = new List<Vector2>();
            List<Color> cols = new List<Color>();
            List<int[]> subs = new List<int[]>();
            List<int> merged = new List<int>();
            bool allNormals = true, allTangents = true, allUv = true, allUv2 = true, allColors = true;
            foreach (CombineInstance ci in combine)
            {
                Mesh m = ci.mesh;
                if (m == null) continue;
                int offset = verts.Count, n = m._vertices.Length;
                for (int i = 0; i < n; i++) verts.Add(useMatrices ? ci.transform.MultiplyPoint(m._vertices[i]) : m._vertices[i]);
                allNormals &= m._normals.Length == n;
                allTangents &= m._tangents.Length == n;
                allUv &= m._uv.Length == n;
                allUv2 &= m._uv2.Length == n;
                allColors &= m._colors.Length == n;
                if (m._normals.Length == n) foreach (Vector3 v in m._normals) norms.Add(useMatrices ? ci.transform.MultiplyVector(v).normalized : v);
                if (m._tangents.Length == n)
                    foreach (Vector4 t in m._tangents)
                    {
                        Vector3 d = useMatrices ? ci.transform.MultiplyVector(new Vector3(t.x, t.y, t.z)).normalized : new Vector3(t.x, t.y, t.z);
                        tans.Add(new Vector4(d.x, d.y, d.z, t.w));
                    }
                if (m._uv.Length == n) uvs.AddRange(m._uv);
                if (m._uv2.Length == n) uvs2.AddRange(m._uv2);
                if (m._colors.Length == n) cols.AddRange(m._colors);
                int[] src = m._subMeshes[0];
                int[] tris = new int[src.Length];
                for (int i = 0; i < src.Length; i++) tris[i] = src[i] + offset;
                if (mergeSubMeshes) merged.AddRange(tris); else subs.Add(tris);
            }
            Clear();
            _vertices = verts.ToArray();
            if (allNormals) _normals = norms.ToArray();
            if (allTangents) _tangents = tans.ToArray();
            if (allUv) _uv = uvs.ToArray();
            if (allUv2) _uv2 = uvs2.ToArray();
            if (allColors) _colors = cols.ToArray();
            _subMeshes = mergeSubMeshes ? new List<int[]> { merged.ToArray() } : (subs.Count > 0 ? subs : new List<int[]> { new int[0] });
            RecalculateBounds();
        }
    }

    public class MeshFilter : Component
    {
        private bool _ownsMesh;
        private Mesh _mesh;

        public Mesh sharedMesh { get { return _mesh; } set { _mesh = value; _ownsMesh = false; } }

        // Reading the mesh gives this filter its own copy of the shared mesh (once), as the engine does.
        public Mesh mesh
        {
            get
            {
                if (!_ownsMesh)
                {
                    Mesh copy = _mesh != null ? _mesh.Duplicate() : new Mesh();
                    _mesh = copy;
                    _ownsMesh = true;
                }
                return _mesh;
            }
            set { _mesh = value; _ownsMesh = true; }
        }
    }
}

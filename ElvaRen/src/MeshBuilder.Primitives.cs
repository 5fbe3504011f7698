/*
 * Defines the editable mesh data MeshBuilder works on: a Mesh holds a list of Vertex objects and a
 * flat index list where every three entries form one triangle. The constructor that takes a
 * UnityEngine.Mesh copies one submesh's triangles and the vertex channels, transformed by a
 * matrix, then drops the vertices no triangle uses. Vertex.Split interpolates every channel
 * between two vertices, either at a fraction or where a plane crosses the segment. Triangle is a
 * plain holder of three indices that DepthSortMesh sorts as units.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public partial class MeshBuilder
{
    [Serializable]
    public class Triangle
    {
        public Triangle()
        {
        }

        protected internal Triangle(System.UIntPtr dummy)
        {
        }

        public int v0, v1, v2;
    }

    [Serializable]
    public class Vertex
    {
        public Vertex()
        {
        }

        protected internal Vertex(System.UIntPtr dummy)
        {
        }

        public Vector3 position;
        public Vector3 normal;
        public Vector4 tangent;
        public Vector2 uv;
        public Vector2 uv1;
        /// <summary>
        /// Color defaults to white, so vertices built from a mesh without a color channel stay
        /// white.
        /// </summary>
        public Color color = Color.white;

        /// <summary>
        /// Scratch slot that is not serialized: DepthSortMesh writes each vertex's position in the
        /// list before sorting here, to build its old-to-new index table.
        /// </summary>
        [NonSerialized]
        public int index;

        /// <summary>
        /// Transforms only the xyz direction, because MultiplyVector ignores translation, and
        /// renormalizes it. It keeps the original w, which holds the tangent's handedness sign.
        /// </summary>
        public static Vector4 TransformTangent(Matrix4x4 matrix, Vector4 tangent)
        {
            Vector4 result = (Vector4)matrix.MultiplyVector((Vector3)tangent).normalized;
            result.w = tangent.w;
            return result;
        }

        /// <summary>
        /// Interpolates each channel linearly at t, where t = 0 gives a and t = 1 gives b. The
        /// normal is renormalized because a lerp between two unit vectors is shorter than unit
        /// length. The index field is left unset.
        /// </summary>
        public static Vertex Split(Vertex a, Vertex b, float t)
        {
            Vertex result = new Vertex();

            result.position = Vector3.Lerp(a.position, b.position, t);
            result.normal = Vector3.Lerp(a.normal, b.normal, t).normalized;
            result.uv = Vector2.Lerp(a.uv, b.uv, t);
            result.uv1 = Vector2.Lerp(a.uv1, b.uv1, t);
            result.color = Color.Lerp(a.color, b.color, t);

            result.tangent = Vector4.Lerp(a.tangent, b.tangent, t);
            // w is zeroed before Normalize so that only the xyz direction is normalized. w is a
            // handedness sign that cannot be blended, so it is taken from the endpoint t is nearer
            // to; for example, t = 0.3 takes a's.
            result.tangent.w = 0;
            result.tangent.Normalize();
            result.tangent.w = (t <= 0.5f) ? a.tangent.w : b.tangent.w;

            return result;
        }

        /// <summary>
        /// Finds the fraction along a→b where the plane is crossed: the ray from a toward b reports
        /// its distance to the plane, and dividing by the segment length gives t. For example, a
        /// distance of 2 on a segment of length 8 gives t = 0.25.
        /// </summary>
        public static Vertex Split(Vertex a, Vertex b, Plane p)
        {
            float dist = 0.0f;
            Vector3 interV = b.position - a.position;
            Ray r = new Ray(a.position, interV.normalized);
            p.Raycast(r, out dist);

            float t = dist / interV.magnitude;

            return Split(a, b, t);
        }

        public bool SideOfPlane(Plane p)
        {
            return p.GetSide(position);
        }
    }

    [Serializable]
    public class Mesh
    {
        protected internal Mesh(System.UIntPtr dummy)
        {
        }

        /// <summary>
        /// When set, Build flushes its buffer before adding this mesh if the buffer already holds
        /// vertices, so this mesh never shares a chunk with meshes before it.
        /// </summary>
        public bool forceChunk = false;

        public List<Vertex> vertices = new List<Vertex>();
        /// <summary>
        /// Entries 3k, 3k+1 and 3k+2 index into vertices for triangle k.
        /// </summary>
        public List<int> triangles = new List<int>();

        public Mesh()
        { }

        /// <summary>
        /// The triangle list is copied before the vertices. It indexes the whole vertex array, so
        /// the RemoveUnusedVertices call at the end drops the vertices used only by other
        /// submeshes.
        /// </summary>
        public Mesh(UnityEngine.Mesh m, int subMesh, Matrix4x4 matrix, bool flipMesh)
        {
            Vector3[] tmpVertices = m.vertices;
            Vector3[] tmpNormals = m.normals;
            Vector4[] tmpTangents = m.tangents;
            Color[] tmpColors = m.colors;
            Vector2[] tmpUV = m.uv;
            Vector2[] tmpUV1 = m.uv1;
            int[] tmpTriangles = m.GetTriangles(subMesh);

            // Swapping the first two indices of each triangle reverses its winding; for example,
            // (0, 1, 2) becomes (1, 0, 2).
            if (flipMesh)
            {
                for (int it = 0; it < tmpTriangles.Length; it += 3)
                {
                    triangles.Add(tmpTriangles[it + 1]);
                    triangles.Add(tmpTriangles[it]);
                    triangles.Add(tmpTriangles[it + 2]);
                }
            }
            else
            {
                for (int it = 0; it < tmpTriangles.Length; ++it)
                {
                    triangles.Add(tmpTriangles[it]);
                }
            }

            for (int vIt = 0; vIt < tmpVertices.Length; ++vIt)
            {
                Vertex vert = new Vertex();
                vert.position = matrix.MultiplyPoint(tmpVertices[vIt]);

                // Each optional channel is copied only when its array has one entry per vertex. A
                // missing channel leaves the vertex at its default: zero, or white for color.
                if (tmpNormals.Length == tmpVertices.Length)
                {
                    vert.normal = Vector3.Normalize(matrix.MultiplyVector(tmpNormals[vIt]));
                }

                if (tmpTangents.Length == tmpVertices.Length)
                {
                    vert.tangent = Vertex.TransformTangent(matrix, tmpTangents[vIt]);
                }

                if (tmpColors.Length == tmpVertices.Length)
                {
                    vert.color = tmpColors[vIt];
                }

                if (tmpUV.Length == tmpVertices.Length)
                {
                    vert.uv = tmpUV[vIt];
                }

                if (tmpUV1.Length == tmpVertices.Length)
                {
                    vert.uv1 = tmpUV1[vIt];
                }

                vertices.Add(vert);
            }

            RemoveUnusedVertices();
        }

        /// <summary>
        /// Keeps only the vertices that triangles reference, in their original order, and rewrites
        /// the indices to match. For example, with four vertices and triangle (1, 2, 3), mapping
        /// becomes [-1, 0, 1, 2] and the triangle becomes (0, 1, 2). Every index in triangles must
        /// be below vertices.Count.
        /// </summary>
        public void RemoveUnusedVertices()
        {
            // test which vertices are used
            int[] mapping = new int[vertices.Count];
            for (int i = 0; i < mapping.Length; ++i)
            {
                mapping[i] = -1;
            }

            foreach (var id in triangles)
            {
                // The value 1 only marks the vertex as used; the next pass overwrites it with the
                // vertex's new index.
                if (mapping[id] < 0)
                {
                    mapping[id] = 1;
                }
            }

            // create new vertice and new index
            List<Vertex> cleanVertices = new List<Vertex>();
            for (int i = 0; i < vertices.Count; ++i)
            {
                if (mapping[i] > 0)
                {
                    mapping[i] = cleanVertices.Count;
                    cleanVertices.Add(vertices[i]);
                }
            }

            vertices = cleanVertices;

            // update triangle indices
            for (int i = 0; i < triangles.Count; ++i)
            {
                int id = triangles[i];
                triangles[i] = mapping[id];
            }
        }

        public void Clear()
        {
            vertices.Clear();
            triangles.Clear();
        }

        /// <summary>
        /// Recomputed on every read by a full pass over the vertices. An empty mesh yields a
        /// zero-size box at the origin.
        /// </summary>
        public Bounds bounds
        {
            get
            {
                if (vertices.Count == 0)
                {
                    return new Bounds(Vector3.zero, Vector3.zero);
                }

                // Starting from the first vertex instead of a default box keeps the origin out of
                // the result unless a vertex lies there.
                Bounds b = new Bounds(vertices[0].position, Vector3.zero);
                foreach (var v in vertices)
                {
                    b.Encapsulate(v.position);
                }

                return b;
            }
        }

        public Vector3 center
        {
            get
            {
                return bounds.center;
            }
        }

        public int triCount
        {
            get
            {
                return triangles.Count / 3;
            }
        }

        public int vertCount
        {
            get
            {
                return vertices.Count;
            }
        }
    }
}

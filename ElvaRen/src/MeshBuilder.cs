/*
 * Turns a list of editable meshes into renderable chunks. Build splits any mesh over maxVerts,
 * packs the meshes in list order into shared vertex and index buffers, and Flush writes each full
 * buffer into a child GameObject of parent, reusing existing children by index before creating new
 * ones. Other passes reorder the input: SortFor2DGame batches by x and orders each batch by z,
 * DepthSortMesh(es) merges meshes and orders triangles along a direction, and SplitMesh divides a
 * mesh by boxes. forceChunk is how these passes mark where Build must start a chunk, and
 * childIndex, passed by reference, tracks the next child to fill.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public partial class MeshBuilder
{
    protected internal MeshBuilder(System.UIntPtr dummy)
    {
    }

    public Transform parent;
    public Material material;
    /// <summary>
    /// Passed to Split when Build breaks up a mesh over maxVerts, so the pieces also break where
    /// triangle centroids change z sign.
    /// </summary>
    public bool splitZeroZ;

    /// <summary>
    /// Bit flags that choose which channels Flush writes. Position is 0, so it cannot be tested as
    /// a bit; Flush writes positions in every case.
    /// </summary>
    public enum BuildData
    {
        Position = 0,
        Normal = 1,
        Tangent = 2,
        Color = 4,
        UV = 8,
        UV1 = 16
    }

    /// <summary>
    /// Appended to the name of each chunk GameObject that Flush creates; reused children keep their
    /// names.
    /// </summary>
    public string nameSuffix = string.Empty;

    /// <summary>
    /// Vertex limit per chunk. The default, 65535, is the most a 16-bit index buffer can address.
    /// </summary>
    public int maxVerts = 65535;

    public BuildData buildData = BuildData.Position | BuildData.Normal | BuildData.Tangent | BuildData.Color | BuildData.UV | BuildData.UV1;

    public MeshBuilder(Transform t, Material m)
    {
        parent = t;
        material = m;
    }

    /// <summary>
    /// Orders meshes by the lowest z of their bounds: descending when alphaBlending is set,
    /// ascending otherwise. The difference is scaled by 1000 and floored. For example, without
    /// alphaBlending, a min z of 2.0 against 1.5 gives 500, so the 1.5 mesh comes first. Bounds are
    /// recomputed in every comparison.
    /// </summary>
    private void SortZ(List<Mesh> meshes, bool alphaBlending)
    {
        if (alphaBlending)
        {
            meshes.Sort(delegate (Mesh a, Mesh b)
            {
                return Mathf.FloorToInt(1000 * (b.bounds.min.z - a.bounds.min.z));
            });
        }
        else
        {
            meshes.Sort(delegate (Mesh a, Mesh b)
            {
                return Mathf.FloorToInt(1000 * (a.bounds.min.z - b.bounds.min.z));
            });
        }
    }

    /// <summary>
    /// Sorts the meshes by bounds-center x, then walks that order collecting batches whose vertex
    /// total stays within maxVerts. Each batch is z-sorted and followed by a splitter, so Build
    /// starts a new chunk at each batch boundary. For example, with maxVerts 100 and meshes of 60
    /// and 50 vertices, 60 + 50 exceeds 100, giving [60], splitter, [50]. The list passed in is
    /// replaced with the result.
    /// </summary>
    public void SortFor2DGame(List<Mesh> meshes, bool alphaBlending)
    {
        meshes.Sort(delegate (Mesh a, Mesh b)
        {
            return Mathf.FloorToInt(1000 * (a.center.x - b.center.x));
        });

        // One empty mesh with forceChunk set serves as every separator. Having no vertices, it
        // adds nothing to Build's buffers and only forces a flush.
        Mesh splitter = new Mesh();
        splitter.forceChunk = true;
        List<Mesh> finalMeshes = new List<Mesh>();
        List<Mesh> batchedMeshes = new List<Mesh>();

        int mergedVertCount = 0;
        foreach (Mesh mesh in meshes)
        {
            // The mergedVertCount > 0 test lets a single mesh larger than maxVerts form its own
            // batch, instead of emitting an empty batch and a splitter before it.
            if (mergedVertCount + mesh.vertCount > maxVerts && mergedVertCount > 0)
            {
                SortZ(batchedMeshes, alphaBlending);
                finalMeshes.AddRange(batchedMeshes);
                finalMeshes.Add(splitter);
                batchedMeshes.Clear();
                mergedVertCount = 0;
            }
            batchedMeshes.Add(mesh);
            mergedVertCount += mesh.vertCount;
        }

        // The last batch gets no splitter after it.
        if (batchedMeshes.Count > 0)
        {
            SortZ(batchedMeshes, alphaBlending);
            finalMeshes.AddRange(batchedMeshes);
            batchedMeshes.Clear();
            mergedVertCount = 0;
        }

        meshes.Clear();
        meshes.AddRange(finalMeshes);
    }

    /// <summary>
    /// Logs each mesh's position in the list next to its minimum bounds z.
    /// </summary>
    private void TraceZ(List<Mesh> meshes)
    {
        Debug.Log("Z Order:");

        int index = 0;
        foreach (var mesh in meshes)
        {
            Debug.Log("\t" + index + ", Z = " + mesh.bounds.min.z);
            ++index;
        }
    }

    /// <summary>
    /// Appends every later mesh into meshes[0] and returns that same object, so the first input is
    /// modified. The other meshes' Vertex objects are added by reference. Indices are shifted by
    /// the vertex count before each append; for example, if the first mesh has 4 vertices, triangle
    /// (0, 1, 2) of the second becomes (4, 5, 6). Returns null for an empty list.
    /// </summary>
    public Mesh MergeMeshes(List<Mesh> meshes)
    {
        if (meshes.Count == 0)
        {
            return null;
        }

        Mesh merged = meshes[0];

        for (int i = 1; i < meshes.Count; ++i)
        {
            Mesh toMerge = meshes[i];
            int vertexOffset = merged.vertices.Count;

            foreach (var vertex in toMerge.vertices)
            {
                merged.vertices.Add(vertex);
            }

            foreach (var triangle in toMerge.triangles)
            {
                merged.triangles.Add(triangle + vertexOffset);
            }
        }

        return merged;
    }

    /// <summary>
    /// Assigns each triangle to a sector by its centroid. The first sector whose box contains the
    /// centroid wins; otherwise the sector with the smallest squared distance from the centroid to
    /// the point MathUtils.ClosestPtPointBounds returns wins. With fewer than two sectors, the
    /// source itself comes back in a one-element list. Sectors that receive no triangles are
    /// removed, so positions in the result need not match positions in sectors.
    /// </summary>
    public List<Mesh> SplitMesh(Mesh source, List<Bounds> sectors)
    {
        List<Mesh> splitMeshes = new List<Mesh>();

        if (sectors.Count < 2)
        {
            splitMeshes.Add(source);
            return splitMeshes;
        }

        for (int i = 0; i < sectors.Count; ++i)
        {
            Mesh newSector = new Mesh();
            splitMeshes.Add(newSector);
        }

        for (int i = 0; i < source.triangles.Count; i += 3)
        {
            int v0 = source.triangles[i + 0];
            int v1 = source.triangles[i + 1];
            int v2 = source.triangles[i + 2];

            // 0.333f approximates 1/3; the centroid is used only to pick a sector.
            Vector3 trianglePos = (source.vertices[v0].position + source.vertices[v1].position + source.vertices[v2].position) * 0.333f;

            int sectorId = 0;
            int bestSector = 0;
            float closestDist = float.PositiveInfinity;
            foreach (Bounds sector in sectors)
            {
                if (sector.Contains(trianglePos))
                {
                    bestSector = sectorId;
                    break;
                }
                else
                {
                    float sqrDist = (trianglePos - MathUtils.ClosestPtPointBounds(trianglePos, sector)).sqrMagnitude;
                    if (sqrDist < closestDist)
                    {
                        bestSector = sectorId;
                        closestDist = sqrDist;
                    }
                }
                ++sectorId;
            }

            Mesh mesh = splitMeshes[bestSector];
            mesh.triangles.Add(v0);
            mesh.triangles.Add(v1);
            mesh.triangles.Add(v2);
        }

        foreach (var sector in splitMeshes)
        {
            if (sector.triangles.Count > 0)
            {
                // Each sector copies the full source vertex list so that its source indices stay
                // valid. RemoveUnusedVertices then keeps only what that sector uses and renumbers
                // its triangles. Vertex objects stay shared between the sectors and the source.
                sector.vertices.AddRange(source.vertices);
                sector.RemoveUnusedVertices();
            }
        }

        splitMeshes.RemoveAll(x => (x.triangles.Count == 0));
        return splitMeshes;
    }

    /// <summary>
    /// Merges into meshes[0] through MergeMeshes before sorting, so that first input object is
    /// modified and reused. An empty list is returned unchanged.
    /// </summary>
    public List<Mesh> DepthSortMeshes(List<Mesh> meshes, Vector3 sortDir, bool splitZ, bool sortVerts)
    {
        if (meshes.Count == 0)
        {
            return meshes;
        }

        Mesh merged = MergeMeshes(meshes);
        return DepthSortMesh(merged, sortDir, splitZ, sortVerts);
    }

    /// <summary>
    /// Reorders the triangles, and optionally the vertices, in ascending order of their projection
    /// on sortDir, and modifies source in place. Optionally it then cuts the result into pieces
    /// that Build places in separate chunks.
    /// </summary>
    public List<Mesh> DepthSortMesh(Mesh source, Vector3 sortDir, bool splitZ, bool sortVerts = false)
    {
        if (sortVerts)
        {
            // Each vertex records its old slot in index so the sort's permutation can be read
            // back. For example, projections 3, 1, 2 sort to old order 1, 2, 0, giving
            // vertexOldToNew = [2, 0, 1], which the loop below applies to every triangle index.
            int vId = 0;
            foreach (var v in source.vertices)
            {
                v.index = vId;
                ++vId;
            }

            source.vertices.Sort(delegate (Vertex x, Vertex y)
            {
                // The projected difference is scaled by 1000 and truncated, so vertices whose
                // projections differ by less than 0.001 compare as equal.
                return (int)(1000.0f * Vector3.Dot(x.position - y.position, sortDir));
            });

            int[] vertexOldToNew = new int[source.vertices.Count];
            vId = 0;
            foreach (var v in source.vertices)
            {
                vertexOldToNew[v.index] = vId;
                ++vId;
            }

            for (int i = 0; i < source.triangles.Count; ++i)
            {
                var v = source.triangles[i];
                source.triangles[i] = vertexOldToNew[v];
            }
        }


        List<Triangle> triangles = new List<Triangle>(source.triCount);

        for (int i = 0; i < source.triangles.Count; i += 3)
        {
            Triangle newTri = new Triangle();
            newTri.v0 = source.triangles[i + 0];
            newTri.v1 = source.triangles[i + 1];
            newTri.v2 = source.triangles[i + 2];

            triangles.Add(newTri);
        }

        triangles.Sort(delegate (Triangle x, Triangle y)
        {
            // Compares the sums of each triangle's three positions, which are three times its
            // centroid, projected on sortDir. The constant factor does not change the order, and
            // sum projections within 0.001 of each other compare as equal.
            return (int)(1000.0f * Vector3.Dot(source.vertices[x.v0].position + source.vertices[x.v1].position + source.vertices[x.v2].position - (source.vertices[y.v0].position + source.vertices[y.v1].position + source.vertices[y.v2].position), sortDir));
        });

        // The sorted triangles are written back over source's own index list.
        source.triangles.Clear();
        foreach (var t in triangles)
        {
            source.triangles.Add(t.v0);
            source.triangles.Add(t.v1);
            source.triangles.Add(t.v2);
        }


        List<Mesh> finalMeshes;

        if (splitZ)
        {
            // Split cuts the sorted list at maxVerts and wherever centroid z changes sign. Setting
            // forceChunk then makes each piece start its own chunk in Build.
            finalMeshes = Split(source, true);

            foreach (var mesh in finalMeshes)
            {
                mesh.forceChunk = true;
            }
        }
        else
        {
            finalMeshes = new List<Mesh>();
            finalMeshes.Add(source);
        }

        return finalMeshes;
    }

    /// <summary>
    /// Writes one editable mesh straight into a Unity mesh with every channel, ignoring buildData
    /// and maxVerts. Clear runs before assignment, so the old triangles are not checked against a
    /// smaller new vertex array.
    /// </summary>
    public static void Build(Mesh source, UnityEngine.Mesh target)
    {
        Vector3[] vertices = new Vector3[source.vertCount];
        Vector3[] normals = new Vector3[source.vertCount];
        Vector4[] tangents = new Vector4[source.vertCount];
        Vector2[] uvs = new Vector2[source.vertCount];
        Vector2[] uvs1 = new Vector2[source.vertCount];
        Color[] colors = new Color[source.vertCount];
        int[] triangles = new int[source.triCount * 3];

        int index = 0;
        foreach (var vNap in source.vertices)
        {
            vertices[index] = vNap.position;
            normals[index] = vNap.normal;
            tangents[index] = vNap.tangent;
            uvs[index] = vNap.uv;
            uvs1[index] = vNap.uv1;
            colors[index] = vNap.color;
            ++index;
        }

        index = 0;
        foreach (var triangle in source.triangles)
        {
            triangles[index] = triangle;
            ++index;
        }

        target.Clear();
        target.vertices = vertices;
        target.normals = normals;
        target.tangents = tangents;
        target.uv = uvs;
        target.uv1 = uvs1;
        target.colors = colors;
        target.triangles = triangles;
        target.RecalculateBounds();
    }

    /// <summary>
    /// Cuts a mesh into pieces in triangle order, each with its own compact vertex list. indices
    /// maps a source vertex to its slot in the current piece, or -1 if it is not yet copied, and is
    /// reset for every piece. Vertex objects are shared with the source.
    /// </summary>
    public List<Mesh> Split(Mesh mesh, bool splitZero)
    {
        List<Mesh> meshes = new List<Mesh>();

        int[] indices = new int[mesh.vertices.Count];
        for (int i = 0; i < mesh.triangles.Count;)
        {
            // An oldZ of 0 means no triangle in this piece has been checked yet. The first
            // triangle therefore never causes a z break, every piece takes at least one triangle,
            // and the outer loop keeps advancing.
            int oldZ = 0;

            for (int j = 0; j < indices.Length; ++j)
            {
                indices[j] = -1;
            }

            var newMesh = new Mesh();

            for (; i < mesh.triangles.Count; i += 3)
            {
                int idx = newMesh.triangles.Count;

                // for each vertex in triangle
                for (int j = 0; j < 3; ++j)
                {
                    int id = mesh.triangles[i + j];

                    if (indices[id] < 0) //new vert
                    {
                        indices[id] = newMesh.vertices.Count;
                        newMesh.vertices.Add(mesh.vertices[id]);

                    }

                    newMesh.triangles.Add(indices[id]);
                }

                // The check runs after the triangle is added, so i is advanced before breaking and
                // the next mesh begins at the following triangle.
                if (newMesh.vertices.Count > maxVerts - 3)
                {
                    // The piece closes once it holds more than maxVerts - 3 vertices, because the
                    // next triangle could add up to three new ones. With maxVerts 65535, a piece
                    // closes past 65532, so it never exceeds 65535.
                    i += 3;
                    break; //no more room
                }

                if (splitZero)
                {
                    // The sign of the summed z is the sign of the centroid's z, with 0 counted as
                    // positive, so j is 1 or -1. For example, centroid z values of -1, -2 and 0.5
                    // end the piece before the third triangle.
                    int j = Mathf.RoundToInt(Mathf.Sign(newMesh.vertices[newMesh.triangles[idx + 0]].position.z + newMesh.vertices[newMesh.triangles[idx + 1]].position.z + newMesh.vertices[newMesh.triangles[idx + 2]].position.z));
                    if (oldZ != 0 && j != oldZ) //z changed
                    {
                        // The triangle whose sign changed is taken back out, and breaking skips
                        // i += 3, so it starts the next mesh instead.
                        newMesh.triangles.RemoveRange(idx, 3);
                        break;
                    }
                    oldZ = j;
                }
            }

            meshes.Add(newMesh);
        }

        return meshes;
    }

    public void Build(List<Mesh> meshes)
    {
        // Passes clearChildren as true, so children left unfilled are destroyed.
        Build(meshes, true);
    }

    /// <summary>
    /// Packs the meshes in list order into chunk buffers of at most maxVerts vertices and writes
    /// each buffer into a child through Flush. With clearChildren set, filling starts at child 0
    /// and leftover children are destroyed. Without it, new chunks go after the existing children,
    /// which are left alone.
    /// </summary>
    public void Build(List<Mesh> meshes, bool clearChildren)
    {
        // Iterates backward so that RemoveAt does not shift meshes not yet visited. The pieces are
        // appended past i, so they are not checked again. The list passed in is modified.
        for (int i = meshes.Count - 1; i >= 0; --i)
        {
            if (meshes[i].vertCount > maxVerts)
            {
                var result = Split(meshes[i], splitZeroZ);
                meshes.RemoveAt(i);
                meshes.AddRange(result);
            }
        }

        int totalTriangleCount = 0;
        int totalVertCount = 0;
        foreach (var mesh in meshes)
        {
            totalTriangleCount += mesh.triCount;
            totalVertCount += mesh.vertCount;
        }

        //this will give us a rought idea of how many chunks we'll need
        //not exact, because when merging meshes we got to create new chunks sometimes
        int chunkCount = totalVertCount / maxVerts;
        if (totalVertCount > 0) ++chunkCount;

        int childIndex = 0;

        if (clearChildren == false)
        {
            childIndex = this.parent.childCount;
        }

        if (totalVertCount > 0 && totalTriangleCount > 0)
        {
            // These buffers hold the current chunk and are emptied by every Flush; the capacity
            // only presizes them.
            List<Vector3> vertices = new List<Vector3>(maxVerts);
            List<Vector3> normals = new List<Vector3>(maxVerts);
            List<Vector4> tangents = new List<Vector4>(maxVerts);
            List<Vector2> uv = new List<Vector2>(maxVerts);
            List<Vector2> uv1 = new List<Vector2>(maxVerts);
            List<Color> colors = new List<Color>(maxVerts);
            List<int> triangles = new List<int>(maxVerts);

            int offset = 0;


            foreach (var mesh in meshes)
            {
                // Meshes over 65535 vertices are skipped with a log message and add nothing to any
                // chunk.
                if (mesh.vertCount > 65535)
                {
                    Debug.Log("Source Mesh has too many vertices.. No way to fix for now.. skipping mesh");
                }
                else
                {
                    // A new chunk starts when this mesh would push the buffer past maxVerts, or
                    // when the mesh carries forceChunk. An empty buffer is not flushed here, and a
                    // mesh is never divided across chunks. For example, with maxVerts 100, a
                    // buffer of 70 and a mesh of 40 make 110, so the 70 are flushed first.
                    if (vertices.Count + mesh.vertCount > maxVerts || mesh.forceChunk)
                    {
                        if (vertices.Count > 0)
                        {
                            Flush(ref childIndex, vertices, normals, tangents, uv, uv1, colors, triangles);
                        }
                    }

                    // offset is the buffer's size before this mesh. For example, after a prior
                    // mesh of 70 vertices, this mesh's index 0 becomes 70.
                    offset = vertices.Count;

                    foreach (var vert in mesh.vertices)
                    {
                        vertices.Add(vert.position);
                        normals.Add(vert.normal);
                        tangents.Add(vert.tangent);
                        uv.Add(vert.uv);
                        uv1.Add(vert.uv1);
                        colors.Add(vert.color);
                    }

                    foreach (var tri in mesh.triangles)
                    {
                        triangles.Add(tri + offset);
                    }
                }
            }

            // Writes whatever remains after the last mesh as the final chunk.
            Flush(ref childIndex, vertices, normals, tangents, uv, uv1, colors, triangles);
        } //end if mesh to build?

        if (clearChildren)
        { //destroy unused chunks
            // Children from childIndex upward were not filled in this build. Destroying from the
            // last one down keeps the lower indices valid.
            for (int i = this.parent.childCount - 1; i >= childIndex; --i)
            {
                GameObject.DestroyImmediate(this.parent.GetChild(i).gameObject);
            }
        }
    } //end build function

    /// <summary>
    /// Writes the buffers into the mesh of child childIndex, creating that child under parent if it
    /// does not exist yet. It then empties the buffers and advances childIndex for the next chunk.
    /// </summary>
    void Flush(ref int childIndex, List<Vector3> vertices, List<Vector3> normals, List<Vector4> tangents, List<Vector2> uv, List<Vector2> uv1, List<Color> colors, List<int> triangles)
    {
        UnityEngine.Mesh chunkMesh = null;

        if (childIndex < parent.childCount)
        {
            chunkMesh = PrepareMesh(parent.GetChild(childIndex));
        }
        else
        {
            GameObject child = new GameObject("MeshBuilder Chunk" + nameSuffix);
            child.transform.parent = parent;
            chunkMesh = PrepareMesh(child.transform);
        }

        // Clear comes before the new vertices so the previous triangles are not checked against a
        // smaller vertex array. Triangles are assigned last so they are checked against the new
        // vertices.
        chunkMesh.Clear();

        // Positions are written regardless of buildData. Every other channel is written only when
        // its bit is set, so an unset channel stays empty after Clear.
        chunkMesh.vertices = vertices.ToArray();

        if ((buildData & BuildData.Normal) != 0)
        {
            chunkMesh.normals = normals.ToArray();
        }

        if ((buildData & BuildData.Tangent) != 0)
        {
            chunkMesh.tangents = tangents.ToArray();
        }

        if ((buildData & BuildData.UV) != 0)
        {
            chunkMesh.uv = uv.ToArray();
        }

        if ((buildData & BuildData.UV1) != 0)
        {
            chunkMesh.uv1 = uv1.ToArray();
        }

        if ((buildData & BuildData.Color) != 0)
        {
            chunkMesh.colors = colors.ToArray();
        }

        chunkMesh.triangles = triangles.ToArray();

        chunkMesh.RecalculateBounds();

        // reset collections
        vertices.Clear();
        normals.Clear();
        tangents.Clear();
        uv.Clear();
        uv1.Clear();
        colors.Clear();
        triangles.Clear();

        ++childIndex;
    }

    /// <summary>
    /// Resets the child to an identity local transform so the chunk's vertices render in parent's
    /// space. It adds a MeshRenderer and a MeshFilter if they are missing and sets the material.
    /// The filter's mesh is reused only when it is named "MeshBuilder", so a mesh not made here is
    /// replaced by a new one rather than written into.
    /// </summary>
    public UnityEngine.Mesh PrepareMesh(Transform t)
    {
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;

        MeshRenderer renderer = t.GetComponent<MeshRenderer>();
        if (renderer == null)
        {
            renderer = t.gameObject.AddComponent<MeshRenderer>();
        }
        renderer.sharedMaterial = material;

        MeshFilter filter = t.GetComponent<MeshFilter>();
        if (filter == null)
        {
            filter = t.gameObject.AddComponent<MeshFilter>();
        }

        UnityEngine.Mesh mesh = filter.sharedMesh;
        if (null == mesh || mesh.name != "MeshBuilder")
        {
            mesh = new UnityEngine.Mesh();
            mesh.name = "MeshBuilder";
            filter.sharedMesh = mesh;
        }

        t.gameObject.hideFlags = hideFlags;

        return mesh;
    }

    /// <summary>
    /// Copied onto every chunk GameObject in PrepareMesh, whether the chunk is reused or new.
    /// </summary>
    public HideFlags hideFlags;
}

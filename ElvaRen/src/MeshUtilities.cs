/*
 * Static helpers for Unity meshes: baking a skinned mesh's current pose into a plain mesh,
 * splitting a mesh into edge-connected submeshes, copying and recentring meshes, and collecting
 * renderers under a transform. SplitIntoSubmeshes fills a static triangle list, links triangles
 * that share an edge, and groups them with TraverseLinks_r. It then passes each group through
 * ExtractPartial, RotateAndScale, AverageVertexPosition and OffsetVertices in that order.
 * InstantiateAllSkinnedMeshRenderersAsMeshFilters clones each skinned object and hands the clone
 * to InstantiateMeshFilterFromSkinnedMeshRenderer, which bakes through SkinnedMeshRendererToMesh
 * and then removes the skinned renderer.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using JsonFx.Json;

public class MeshUtilities
{
    public MeshUtilities()
    {
    }

    protected internal MeshUtilities(System.UIntPtr dummy)
    {
    }

    /// <summary>
    /// Holds the three corner indices, the indices of triangles sharing an edge with it, and a
    /// visited flag that the grouping walk sets.
    /// </summary>
    internal struct triangle_t
    {
        public int Vertex0, Vertex1, Vertex2;
        public List<int> links;
        public bool isGrouped;
    }

    /// <summary>
    /// Returns 1 when the vertex index is a corner of the triangle, so summing it over another
    /// triangle's three corners counts their shared indices.
    /// </summary>
    static readonly Func<triangle_t, int, int> equals = (tri0, tri1) =>
    {
        return (tri1 == tri0.Vertex0 || tri1 == tri0.Vertex1 || tri1 == tri0.Vertex2) ? 1 : 0;
    };

    /// <summary>
    /// Shared by SplitIntoSubmeshes and TraverseLinks_r; holds the triangles of the most recent
    /// split.
    /// </summary>
    static readonly List<triangle_t> triangleList = new List<triangle_t>(0);

    /// <summary>
    /// Skins on the CPU. Each vertex is transformed by up to bpv bone matrices, each result is
    /// scaled by its bone weight, and the results are summed. The sum is then scaled by the
    /// renderer's local scale and written into refMesh together with the source's colours, UVs and
    /// triangles.
    /// </summary>
    public static void SkinnedMeshRendererToMesh(SkinnedMeshRenderer sourceSkinnedMeshRenderer, ref Mesh refMesh, bool optimizeResult)
    {
        // bpv is the number of bones used per vertex. Auto follows the project's blend-weight
        // quality setting, and any unmatched value keeps the default of 4.
        int bpv = 4;
        switch (sourceSkinnedMeshRenderer.quality)
        {
            case SkinQuality.Auto:
                switch (QualitySettings.blendWeights)
                {
                    case BlendWeights.OneBone: bpv = 1; break;
                    case BlendWeights.TwoBones: bpv = 2; break;
                    case BlendWeights.FourBones: bpv = 4; break;
                }
                break;
            case SkinQuality.Bone1: bpv = 1; break;
            case SkinQuality.Bone2: bpv = 2; break;
            case SkinQuality.Bone4: bpv = 4; break;
        }
        Mesh smrMesh = sourceSkinnedMeshRenderer.sharedMesh;

        Vector3[] finalVertices = new Vector3[smrMesh.vertexCount];
        Vector3[] finalNormals = new Vector3[smrMesh.normals.Length];
        Vector4[] finalTangents = new Vector4[smrMesh.tangents.Length];
        BoneWeight[] boneWeights = smrMesh.boneWeights;
        Matrix4x4[] bindposes = smrMesh.bindposes;
        Transform[] bones = sourceSkinnedMeshRenderer.bones;

        {
            int currentBone;
            float currentWeight;
            Matrix4x4 m;

            for (int it = 0; it < smrMesh.vertexCount; it++)
            {
                currentBone = boneWeights[it].boneIndex0;
                currentWeight = boneWeights[it].weight0;

                // The bind pose takes the vertex into bone space, the bone's localToWorld takes it
                // to world space, and the renderer's worldToLocal brings it back to renderer
                // space. The first weight is applied without a > 0 test.
                m = sourceSkinnedMeshRenderer.worldToLocalMatrix * bones[currentBone].localToWorldMatrix * bindposes[currentBone];
                finalVertices[it] = m.MultiplyPoint3x4(smrMesh.vertices[it]) * currentWeight;
                if (finalNormals.Length > 0) finalNormals[it] = m.MultiplyVector(smrMesh.normals[it]) * currentWeight;
                // Tangents are summed as Vector3, so their w sign is not blended and is restored
                // from the source tangent at the end. For example, weights 0.75 and 0.25 with bone
                // results (1,0,0) and (0,1,0) give (0.75,0.25,0).
                Vector3 tangent = finalTangents.Length > 0 ? m.MultiplyVector(smrMesh.tangents[it]) * currentWeight : Vector3.zero;

                // Bone 2 is used only when bpv > 1, and bones 3 and 4 only when bpv > 2. A zero
                // weight skips its matrix product entirely.
                if (bpv > 1)
                {
                    currentBone = boneWeights[it].boneIndex1;
                    currentWeight = boneWeights[it].weight1;

                    if (currentWeight > 0)
                    {
                        m = sourceSkinnedMeshRenderer.worldToLocalMatrix * bones[currentBone].localToWorldMatrix * bindposes[currentBone];
                        finalVertices[it] += m.MultiplyPoint3x4(smrMesh.vertices[it]) * currentWeight;
                        if (finalNormals.Length > 0) finalNormals[it] += m.MultiplyVector(smrMesh.normals[it]) * currentWeight;
                        if (finalTangents.Length > 0) tangent += m.MultiplyVector(smrMesh.tangents[it]) * currentWeight;
                    }

                    if (bpv > 2)
                    {
                        currentBone = boneWeights[it].boneIndex2;
                        currentWeight = boneWeights[it].weight2;

                        if (currentWeight > 0)
                        {
                            m = sourceSkinnedMeshRenderer.worldToLocalMatrix * bones[currentBone].localToWorldMatrix * bindposes[currentBone];
                            finalVertices[it] += m.MultiplyPoint3x4(smrMesh.vertices[it]) * currentWeight;
                            if (finalNormals.Length > 0) finalNormals[it] += m.MultiplyVector(smrMesh.normals[it]) * currentWeight;
                            if (finalTangents.Length > 0) tangent += m.MultiplyVector(smrMesh.tangents[it]) * currentWeight;
                        }

                        currentBone = boneWeights[it].boneIndex3;
                        currentWeight = boneWeights[it].weight3;

                        if (currentWeight > 0)
                        {
                            m = sourceSkinnedMeshRenderer.worldToLocalMatrix * bones[currentBone].localToWorldMatrix * bindposes[currentBone];
                            finalVertices[it] += m.MultiplyPoint3x4(smrMesh.vertices[it]) * currentWeight;
                            if (finalNormals.Length > 0) finalNormals[it] += m.MultiplyVector(smrMesh.normals[it]) * currentWeight;
                            if (finalTangents.Length > 0) tangent += m.MultiplyVector(smrMesh.tangents[it]) * currentWeight;
                        }
                    }
                }

                // Scale is applied component-wise after skinning. Normals and tangents are
                // renormalized because a weighted sum of unit vectors is usually shorter than 1.
                finalVertices[it] = Vector3.Scale(sourceSkinnedMeshRenderer.transform.localScale, finalVertices[it]);
                if (finalNormals.Length > 0) finalNormals[it] = Vector3.Normalize(finalNormals[it]);
                tangent.Normalize();
                if (finalTangents.Length > 0) finalTangents[it] = new Vector4(tangent.x, tangent.y, tangent.z, smrMesh.tangents[it].w);
            }
        }
        refMesh.vertices = finalVertices;
        refMesh.normals = finalNormals;
        refMesh.tangents = finalTangents;
        refMesh.colors = smrMesh.colors;
        refMesh.uv = smrMesh.uv;
        refMesh.uv1 = smrMesh.uv1;
        refMesh.uv2 = smrMesh.uv2;
        // Setting triangles first assigns all indices; setting subMeshCount and calling
        // SetTriangles per submesh then restores the original submesh split.
        refMesh.triangles = smrMesh.triangles; //Use all submeshes of the original
        refMesh.subMeshCount = smrMesh.subMeshCount;
        for (int i = 0; i < smrMesh.subMeshCount; ++i)
        {
            refMesh.SetTriangles(smrMesh.GetTriangles(i), i);
        }

        refMesh.RecalculateBounds();

        if (optimizeResult)
            refMesh.Optimize();
    }

    /// <summary>
    /// Maps each component from [-1,1] to [0,1], so -1 becomes 0 and 0 becomes 0.5; UnpackVector3
    /// is the inverse, turning 0.5 back into 0.
    /// </summary>
    static Vector3 PackVector3(Vector3 vec3)
    {
        vec3[0] = vec3[0] * 0.5f + 0.5f;
        vec3[1] = vec3[1] * 0.5f + 0.5f;
        vec3[2] = vec3[2] * 0.5f + 0.5f;
        return vec3;
    }

    static Vector3 UnpackVector3(Vector3 vec3)
    {
        vec3[0] = vec3[0] * 2.0f - 1.0f;
        vec3[1] = vec3[1] * 2.0f - 1.0f;
        vec3[2] = vec3[2] * 2.0f - 1.0f;
        return vec3;
    }

    /// <summary>
    /// Only scale goes into the matrix, since translation is zero and rotation is identity. Each
    /// call also logs the scale.
    /// </summary>
    public static Matrix4x4 LocalMatrix(Transform transform)
    {
        var localMatrix = Matrix4x4.identity;
        localMatrix.SetTRS(Vector3.zero, Quaternion.identity, transform.localScale);
        Debug.Log(">" + transform.localScale, transform);
        return localMatrix;
    }

    /// <summary>
    /// Each edge-connected group becomes its own mesh. The mesh is rotated and scaled by the
    /// transform's world matrix without translation, then recentred on its vertex average, which is
    /// returned as localPosition.
    /// </summary>
    public static SubMesh[] SplitIntoSubmeshes(Transform sourceTransform, Mesh sourceMesh)
    {
        // Clearing drops the triangles, links and visited flags left by any earlier call, so
        // grouping starts fresh.
        triangleList.Clear();

        for (int i = 0; i < sourceMesh.triangles.Length; i += 3)
        {
            int tri0 = sourceMesh.triangles[i];
            int tri1 = sourceMesh.triangles[i + 1];
            int tri2 = sourceMesh.triangles[i + 2];

            triangleList.Add(new triangle_t
            {
                Vertex0 = tri0,
                Vertex1 = tri1,
                Vertex2 = tri2,
                links = new List<int>(0)
            });
        }
        /** Step 2: Make graph **/
        for (int i = 0; i < triangleList.Count; i++)
        {
            triangle_t current = triangleList[i];

            for (int o = 0; o < triangleList.Count; o++)
            {
                /* Don't link to yourself */
                if (o == i)
                    continue;

                triangle_t other = triangleList[o];

                /* check if we're shaing an edge */
                if (equals(current, other.Vertex0) + equals(current, other.Vertex1) + equals(current, other.Vertex2) > 1)
                {
                    /* Connect up */
                    current.links.Add(o);
                }
            }
        }
        /** Step 3 **/
        List<List<int>> groupedByTraversal = new List<List<int>>(0);

        while (true)
        {
            List<int> currentGroup = new List<int>(0);
            int indexer = 0;

            bool foundAligned = false;

            // The first ungrouped triangle in list order, or one among its links, becomes the
            // seed. When every triangle is grouped, nothing is found and the loop breaks.
            for (int i = 0; i < triangleList.Count && !foundAligned; i++)
            {
                triangle_t current = triangleList[i];

                if (!current.isGrouped)
                {
                    indexer = i;
                    foundAligned = true;
                }

                for (int o = 0; o < current.links.Count && !foundAligned; o++)
                {
                    int idx = current.links[o];
                    if (triangleList[idx].isGrouped)
                        continue;

                    indexer = idx;
                    foundAligned = true;
                }
            }



            /* If we couldn't find an aligned group, we must not have any left */
            if (!foundAligned)
                break;

            // The walk marks every reachable triangle, so the next pass seeds from a different
            // connected piece.
            TraverseLinks_r(currentGroup, indexer);
            groupedByTraversal.Add(currentGroup);
        }
        /** Step 4: Create mesh element groups **/
        SubMesh[] elementGroup = new SubMesh[groupedByTraversal.Count];
        for (int i = 0; i < groupedByTraversal.Count; i++)
        {
            var group = groupedByTraversal[i];
            var triIds = new int[groupedByTraversal[i].Count * 3];

            for (int j = 0; j < groupedByTraversal[i].Count; j++)
            {
                triangle_t currentTri = triangleList[group[j]];
                triIds[j * 3] = currentTri.Vertex0;
                triIds[j * 3 + 1] = currentTri.Vertex1;
                triIds[j * 3 + 2] = currentTri.Vertex2;
            }

            var partialMesh = ExtractPartial(sourceMesh, triIds);

            // Resetting column 3 to (0,0,0,1) strips translation and keeps rotation and scale, so
            // each piece's placement comes only from localPos.
            Matrix4x4 trs = sourceTransform.localToWorldMatrix;
            trs.SetColumn(3, new Vector4(0, 0, 0, 1));

            RotateAndScale(trs, ref partialMesh); /* Fix global rotation/scale */
            // The average is taken after rotation and scale, so localPosition is in world axes
            // relative to the transform's origin.
            Vector3 localPos = AverageVertexPosition(partialMesh);
            OffsetVertices(ref partialMesh, -localPos);

            elementGroup[i] = new SubMesh
            {
                localPosition = localPos,
                mesh = partialMesh
            };
        }

        return elementGroup;
    }

    /// <summary>
    /// Depth-first walk with an explicit stack. Indices pushed twice through different neighbours
    /// are skipped on pop by the isGrouped check, so each one enters group once.
    /// </summary>
    static void TraverseLinks_r(ICollection<int> group, int i)
    {
        /* This is DFS */
        var pending = new Stack<int>();
        pending.Push(i);

        while (pending.Count > 0)
        {
            int cur = pending.Pop();
            if (triangleList[cur].isGrouped)
                continue;

            group.Add(cur);

            /* Mark as traversed */
            var tmp = triangleList[cur];
            tmp.isGrouped = true;
            triangleList[cur] = tmp;

            /* Follow links from this polygon */
            for (int j = 0; j < tmp.links.Count; j++)
            {
                int currentLink = tmp.links[j];
                if (triangleList[currentLink].isGrouped)
                    continue;

                pending.Push(currentLink);
            }
        }
    }

    /// <summary>
    /// Positions go through MultiplyPoint and normals through MultiplyVector, so normals ignore
    /// translation. Normals are indexed alongside vertices, so the mesh needs one normal per
    /// vertex. They are not renormalized here.
    /// </summary>
    public static void RotateAndScale(Matrix4x4 matrix, ref Mesh mesh)
    {
        Vector3[] vertices = mesh.vertices;
        Vector3[] normals = mesh.normals;
        for (int i = 0; i < vertices.Length; i++)
        {
            vertices[i] = matrix.MultiplyPoint(vertices[i]);
            normals[i] = matrix.MultiplyVector(normals[i]);
        }
        mesh.vertices = vertices;
        mesh.normals = normals;
    }

    /// <summary>
    /// One output vertex: the source index it came from, plus the attributes copied from that
    /// index.
    /// </summary>
    struct meshIndex_t
    {
        public int originalTriangleIndex;
        public Vector3 vertex;
        public Vector3 normal;
        public Vector2 uv, uv1, uv2;
    }

    /// <summary>
    /// Each distinct source index becomes one new vertex in first-seen order, and triangle indices
    /// are rewritten to point at them. For example, [4,7,9,9,7,2] gives new vertices 4,7,9,2 at
    /// positions 0 to 3 and triangles [0,1,2,2,1,3]. Both lookups are linear scans over t.
    /// </summary>
    public static Mesh ExtractPartial(Mesh sourceMesh, int[] triangles)
    {
        /* critical data */
        var t = new List<meshIndex_t>(0);

        /* For all triangles in source */
        for (int i = 0; i < triangles.Length; i++)
        {
            /* find triangles */
            var currentTri = triangles[i];
            bool alreadyAdded = false;

            /* Filter unique verts */
            for (int j = 0; j < t.Count; j++)
            {
                meshIndex_t current = t[j];
                if (current.originalTriangleIndex == currentTri)
                {
                    alreadyAdded = true;
                    break;
                }
            }

            if (alreadyAdded)
                continue;

            /* not found, so add */
            t.Add(new meshIndex_t
            {
                originalTriangleIndex = currentTri,
                vertex = sourceMesh.vertices[currentTri],
                normal = sourceMesh.normals[currentTri],
                uv = sourceMesh.uv.Length > 0 ? sourceMesh.uv[currentTri] : Vector2.zero,
                uv1 = sourceMesh.uv1.Length > 0 ? sourceMesh.uv1[currentTri] : Vector2.zero,
                uv2 = sourceMesh.uv2.Length > 0 ? sourceMesh.uv2[currentTri] : Vector2.zero
            });
        }

        /* remap */
        int[] tris = new int[triangles.Length];
        // Every index in triangles was added to t above, so the scan always finds a match and sets
        // tris[i].
        for (int i = 0; i < tris.Length; i++)
        {
            var originalTri = triangles[i];
            /* link up orignal vertex to triangle */
            for (int j = 0; j < t.Count; j++)
            {
                int triangle = originalTri;
                meshIndex_t current = t[j];
                if (triangle != current.originalTriangleIndex)
                    continue;

                /* grab new index */
                tris[i] = j;
                break;
            }
        }

        /* Construct model */
        int vertCount = t.Count;
        Vector3[] vertices = new Vector3[vertCount];
        Vector3[] normals = new Vector3[vertCount];
        Vector2[] uv_cords = new Vector2[vertCount];
        Vector2[] uv_cords1 = new Vector2[vertCount];
        Vector2[] uv_cords2 = new Vector2[vertCount];

        for (int i = 0; i < vertCount; i++)
        {
            meshIndex_t current = t[i];
            vertices[i] = current.vertex;
            normals[i] = current.normal;
            uv_cords[i] = current.uv;
            uv_cords1[i] = current.uv1;
            uv_cords2[i] = current.uv2;
        }

        Mesh newMesh = new Mesh
        {
            vertices = vertices,
            normals = normals,
            uv = uv_cords,
            uv1 = uv_cords1,
            uv2 = uv_cords2,
            triangles = tris
        };

        newMesh.RecalculateBounds();
        // Normals are recomputed from the new triangles, replacing the ones copied from the
        // source.
        newMesh.RecalculateNormals();
        newMesh.name = string.Format("partial of {0}", sourceMesh.name);
        return newMesh;


    }

    /// <summary>
    /// Sums all vertices and divides by the count; for example, (0,0,0), (2,0,0) and (4,3,0) give
    /// (2,1,0). Vertex 0 is read directly, so the mesh needs at least one vertex.
    /// </summary>
    public static Vector3 AverageVertexPosition(Mesh sourceMesh)
    {
        Vector3 p = sourceMesh.vertices[0];
        for (int i = 1; i < sourceMesh.vertexCount; i++)
        {
            p += sourceMesh.vertices[i];
        }
        return p / sourceMesh.vertexCount;
    }

    /// <summary>
    /// Returns the midpoint of the bounding box, which can differ from the vertex mean; the example
    /// above has bounds centre (2,1.5,0).
    /// </summary>
    public static Vector3 AveragePositionFromBound(Mesh sourceMesh)
    {
        return sourceMesh.bounds.center;
    }

    /// <summary>
    /// The new mesh is built from the source's arrays, then its bounds and normals are recomputed.
    /// </summary>
    public static Mesh Copy(Mesh sourceMesh)
    {
        Mesh newMesh = new Mesh
        {
            triangles = sourceMesh.triangles,
            vertices = sourceMesh.vertices,
            normals = sourceMesh.normals,
            uv = sourceMesh.uv,
            uv1 = sourceMesh.uv1,
            uv2 = sourceMesh.uv2,
            tangents = sourceMesh.tangents,
            colors = sourceMesh.colors
        };
        newMesh.RecalculateBounds();
        newMesh.RecalculateNormals();
        newMesh.name = sourceMesh.name;
        return newMesh;
    }

    /// <summary>
    /// Adds the offset to every vertex, then recomputes bounds and normals from the moved vertices.
    /// </summary>
    public static void OffsetVertices(ref Mesh sourceMesh, Vector3 offset)
    {
        Vector3[] vertices = new Vector3[sourceMesh.vertexCount];
        for (int i = 0; i < sourceMesh.vertexCount; i++)
        {
            vertices[i] = sourceMesh.vertices[i] + offset;
        }
        sourceMesh.vertices = vertices;

        /* Recalc */
        sourceMesh.RecalculateBounds();
        sourceMesh.RecalculateNormals();
    }

    /// <summary>
    /// Multiplies scale-only matrices from the transform up through every ancestor, including the
    /// root. For example, scale 2 under a parent with scale 3 gives diagonal 6. The result is
    /// logged.
    /// </summary>
    public static Matrix4x4 GlobalScale(Transform transform)
    {
        if (transform != transform.root)
        {
            Matrix4x4 matrix = LocalMatrix(transform);
            Transform current = transform.parent;

            do
            {
                matrix *= LocalMatrix(current);
                current = current.parent;
            } while (current != null);

            Debug.Log(matrix);
            return matrix;
        }

        return LocalMatrix(transform);
    }

    /// <summary>
    /// Replaces the object's skinned renderer with a MeshRenderer and MeshFilter holding a baked
    /// copy of the current pose. Shadow, material and light-probe settings are copied over, and a
    /// MeshCollider is pointed at the same mesh.
    /// </summary>
    public static void InstantiateMeshFilterFromSkinnedMeshRenderer(GameObject _gameObject)
    {
        SkinnedMeshRenderer smr = _gameObject.GetComponent<SkinnedMeshRenderer>();

        /* Add MeshRenderer and MeshFilter */
        MeshRenderer mr = _gameObject.AddComponent<MeshRenderer>();
        MeshFilter mf = _gameObject.AddComponent<MeshFilter>();
        mr.castShadows = smr.castShadows;
        mr.receiveShadows = smr.receiveShadows;
        mr.sharedMaterials = smr.sharedMaterials;
        mr.useLightProbes = smr.useLightProbes;
        if (mr.useLightProbes)
            mr.lightProbeAnchor = smr.lightProbeAnchor;

        /* Bake mesh */
        Mesh mesh = new Mesh();
        mesh.name = string.Format("Copy of {0}", smr.transform.name);
        SkinnedMeshRendererToMesh(smr, ref mesh, false);
        mf.mesh = mesh;

        /* Add MeshCollider */
        if (_gameObject.collider == null)
            _gameObject.AddComponent<MeshCollider>();

        MeshCollider mc = _gameObject.GetComponent<MeshCollider>();
        if (mc != null)
            mc.sharedMesh = mesh;

        /* Kill */
        MonoBehaviour.DestroyImmediate(smr);
    }

    /// <summary>
    /// For each renderer, clones its object under the same parent at the same world position and
    /// rotation, bakes the clone and hides the original. result[i] corresponds to
    /// skinnedMeshRenderers[i].
    /// </summary>
    public static MeshFilter[] InstantiateAllSkinnedMeshRenderersAsMeshFilters(SkinnedMeshRenderer[] skinnedMeshRenderers)
    {
        MeshFilter[] result = new MeshFilter[skinnedMeshRenderers.Length];
        for (int i = 0; i < skinnedMeshRenderers.Length; i++)
        {
            GameObject copy = (GameObject)MonoBehaviour.Instantiate(skinnedMeshRenderers[i].gameObject); /* Duplicate it as the instance may have global scale */
            copy.transform.parent = skinnedMeshRenderers[i].transform.parent;
            copy.transform.position = skinnedMeshRenderers[i].transform.position;
            copy.transform.rotation = skinnedMeshRenderers[i].transform.rotation;
            copy.name = string.Format("{0}(Baked)", skinnedMeshRenderers[i].name);

            copy.isStatic = true;
            InstantiateMeshFilterFromSkinnedMeshRenderer(copy);
            // The bake already multiplied the vertices by local scale, so resetting it to one
            // keeps the scale from being applied twice.
            copy.transform.localScale = Vector3.one;

            result[i] = copy.GetComponent<MeshFilter>();
            // The original stays in the scene, disabled and inactive.
            skinnedMeshRenderers[i].renderer.enabled = false;
            skinnedMeshRenderers[i].gameObject.SetActive(false);
        }
        return result;
    }

    /// <summary>
    /// Collects MeshFilters from the transform and all its descendants, depth-first, with each
    /// parent before its children.
    /// </summary>
    public static MeshFilter[] GetChildMeshFilters(Transform transform)
    {
        List<MeshFilter> list = new List<MeshFilter>(0);

        GetMeshFilter_r(ref list, transform);

        MeshFilter[] result = new MeshFilter[list.Count];
        for (int i = 0; i < list.Count; i++)
        {
            result[i] = list[i];
        }
        return result;

    }

    static void GetMeshFilter_r(ref List<MeshFilter> list, Transform transform)
    {
        var mf = transform.GetComponent<MeshFilter>();
        if (mf != null)
            list.Add(mf);

        foreach (Transform child in transform)
        {
            GetMeshFilter_r(ref list, child);
        }
    }

    /// <summary>
    /// Same depth-first collection, this time for SkinnedMeshRenderer components.
    /// </summary>
    public static SkinnedMeshRenderer[] GetChildSkinnedMeshRenderers(Transform transform)
    {
        List<SkinnedMeshRenderer> list = new List<SkinnedMeshRenderer>(0);

        GetSkinnedMeshRenderer_r(ref list, transform);

        SkinnedMeshRenderer[] result = new SkinnedMeshRenderer[list.Count];
        for (int i = 0; i < list.Count; i++)
        {
            result[i] = list[i];
        }
        return result;
    }

    static void GetSkinnedMeshRenderer_r(ref List<SkinnedMeshRenderer> list, Transform transform)
    {
        var mf = transform.GetComponent<SkinnedMeshRenderer>();
        if (mf != null)
            list.Add(mf);

        foreach (Transform child in transform)
        {
            GetSkinnedMeshRenderer_r(ref list, child);
        }
    }
}

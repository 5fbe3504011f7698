/*
 * Splits a Unity mesh into its edge-connected pieces and stores each piece as its own mesh,
 * recentred on the average of its vertices. The constructor reads the index array into a triangle
 * list and links every pair of triangles that share two vertex indices. It then repeatedly picks
 * an ungrouped triangle and gathers everything reachable from it with an iterative depth-first
 * walk. Each gathered group is copied out through MeshUtilities.ExtractPartial, and its vertex
 * average is recorded before its vertices are shifted so that average sits at the origin. The
 * triangle list is instance state shared by the constructor and the walk, and its isGrouped flags
 * are what end the grouping loop.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

[System.Serializable]
public sealed class MeshElementGroup
{
    internal MeshElementGroup(System.UIntPtr dummy)
    {
    }

    /// <summary>
    /// One entry per connected group, in the order the groups were found; position is the group's
    /// vertex average in source-mesh space, and the mesh's vertices are relative to it.
    /// </summary>
    public meshElement_t[] meshElements;

    List<triangle_t> _triangleList = new List<triangle_t>(0);

    /// <summary>
    /// Returns 1 when the vertex index is one of the triangle's three corners, else 0, so summing
    /// it over another triangle's corners counts their shared indices.
    /// </summary>
    readonly Func<triangle_t, int, int> _equals = (tri0, tri1) =>
    {
        return (tri1 == tri0.Vertex0 || tri1 == tri0.Vertex1 || tri1 == tri0.Vertex2) ? 1 : 0;
    };

    public MeshElementGroup(UnityEngine.Mesh sourceMesh)
    {
        /** Step 1: make triangle list **/
        for (int i = 0; i < sourceMesh.triangles.Length; i += 3)
        {
            int tri0 = sourceMesh.triangles[i];
            int tri1 = sourceMesh.triangles[i + 1];
            int tri2 = sourceMesh.triangles[i + 2];

            _triangleList.Add(new triangle_t
            {
                Vertex0 = tri0,
                Vertex1 = tri1,
                Vertex2 = tri2,
                links = new List<int>(0)
            });
        }
        /** Step 2: Make graph **/
        for (int i = 0; i < _triangleList.Count; i++)
        {
            triangle_t current = _triangleList[i];

            for (int o = 0; o < _triangleList.Count; o++)
            {
                /* Don't link to yourself */
                if (o == i)
                    continue;

                triangle_t other = _triangleList[o];

                /* check if we're shaing an edge */
                if (_equals(current, other.Vertex0) + _equals(current, other.Vertex1) + _equals(current, other.Vertex2) > 1)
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

            // The first ungrouped triangle met, either at i or among i's links, becomes the seed.
            // Once every triangle is grouped, foundAligned stays false and the outer loop ends, so
            // an empty mesh yields no groups.
            for (int i = 0; i < _triangleList.Count && !foundAligned; i++)
            {
                triangle_t current = _triangleList[i];

                if (current.isGrouped == false)
                {
                    indexer = i;
                    foundAligned = true;
                }

                for (int o = 0; o < current.links.Count && !foundAligned; o++)
                {
                    int idx = current.links[o];
                    if (_triangleList[idx].isGrouped == false)
                    {
                        indexer = idx;
                        foundAligned = true;
                    }

                }
            }



            /* If we couldn't find an aligned group, we must not have any left */
            if (!foundAligned)
                break;

            // The walk marks every reachable triangle as grouped, so the next pass seeds from a
            // different connected piece.
            TraverseLinks_r(currentGroup, indexer);
            groupedByTraversal.Add(currentGroup);
        }
        /** Step 4: Create mesh element groups **/
        meshElements = new meshElement_t[groupedByTraversal.Count];
        for (int i = 0; i < groupedByTraversal.Count; i++)
        {
            var group = groupedByTraversal[i];
            // Each triangle contributes its three original vertex indices in order, and
            // ExtractPartial remaps them to indices in the new mesh.
            var triIds = new int[groupedByTraversal[i].Count * 3];

            for (int j = 0; j < groupedByTraversal[i].Count; j++)
            {
                triangle_t currentTri = _triangleList[group[j]];
                triIds[j * 3] = currentTri.Vertex0;
                triIds[j * 3 + 1] = currentTri.Vertex1;
                triIds[j * 3 + 2] = currentTri.Vertex2;
            }

            var partialMesh = MeshUtilities.ExtractPartial(sourceMesh, triIds);
            // For example, if a group's vertices average to (2,0,0), that becomes position, and
            // subtracting it leaves the piece's vertices around the origin.
            Vector3 localPos = MeshUtilities.AverageVertexPosition(partialMesh);
            MeshUtilities.OffsetVertices(ref partialMesh, -localPos);

            meshElements[i] = new meshElement_t
            {
                position = localPos,
                mesh = partialMesh
            };
        }

    }

    /// <summary>
    /// Depth-first walk with an explicit stack rather than recursion. A triangle can be pushed more
    /// than once through different neighbours, but the isGrouped check on pop makes later copies
    /// no-ops, so each index is added to group once.
    /// </summary>
    void TraverseLinks_r(ICollection<int> group, int i)
    {
        /* This is DFS */
        var pending = new Stack<int>();
        pending.Push(i);

        while (pending.Count > 0)
        {
            int cur = pending.Pop();
            if (_triangleList[cur].isGrouped)
                continue;

            group.Add(cur);

            /* Mark as traversed */
            var tmp = _triangleList[cur];
            tmp.isGrouped = true;
            _triangleList[cur] = tmp;

            /* Follow links from this polygon */
            for (int j = 0; j < tmp.links.Count; j++)
            {
                int currentLink = tmp.links[j];
                if (_triangleList[currentLink].isGrouped)
                    continue;

                pending.Push(currentLink);
            }
        }
    }

    /// <summary>
    /// links holds indices into the same triangle list. Because List is a reference type, adding to
    /// links through a struct copy still changes the list element.
    /// </summary>
    internal struct triangle_t
    {
        public int Vertex0, Vertex1, Vertex2;
        public List<int> links;
        public bool isGrouped;
    }
}

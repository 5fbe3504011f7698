/*
 * Stores an undirected edge as two vertex indices, larger first, so Edge(3, 7) and Edge(7, 3)
 * share one id, 7 * 65536 + 3 = 458755.
 */
using UnityEngine;
using System;

public partial class MeshBuilder
{
    [Serializable]
    public class Edge
    {
        protected internal Edge(System.UIntPtr dummy)
        {
        }

        public int a;
        public int b;

        public Edge(int x, int y)
        {
            a = Mathf.Max(x, y);
            b = Mathf.Min(x, y);
        }

        public int id
        {
            get
            {
                return (a * 65536) + b;
            }
        }
    }
}

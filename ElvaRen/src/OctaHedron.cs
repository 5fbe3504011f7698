/*
 * Builds a sphere approximation as triangles in a caller-supplied facet array: Create writes the
 * eight faces of a unit octahedron, then repeatedly splits every face into four, pushing the edge
 * midpoints onto the unit sphere.
 */
using UnityEngine;

public class OctaHedron : MonoBehaviour
{
    public OctaHedron()
    {
    }

    protected internal OctaHedron(System.UIntPtr dummy) : base(dummy)
    {
    }


/// <summary>
/// Returns the facet count, 8 * 4^iterations, and f must hold that many; for 2 iterations that is
/// 8, then 32, then 128.
/// </summary>
public static int Create(Facet3[] f, int iterations)
{
   int     i,j;
   double  a;
   Vector3     v1=Vector3.zero;
   Vector3     v2=Vector3.zero;
   Vector3     v3=Vector3.zero;
   Vector3[] v = {
      new Vector3( 0, 0, 1),
      new Vector3( 0, 0,-1),
      new Vector3(-1,-1, 0),
      new Vector3( 1,-1, 0),
      new Vector3( 1, 1, 0),
      new Vector3(-1, 1, 0)
   };

   
   // Scaling x and y by 1/sqrt(2) brings the equator vertices such as (1,1,0) to length 1.
   a = 1 / Mathf.Sqrt(2f);
   for (i = 0; i < 6; i++)
   {
      v[i].x *= (float)a;
      v[i].y *= (float)a;
   }
   f[0].p1 = v[0]; f[0].p2 = v[3]; f[0].p3 = v[4];
   f[1].p1 = v[0]; f[1].p2 = v[4]; f[1].p3 = v[5];
   f[2].p1 = v[0]; f[2].p2 = v[5]; f[2].p3 = v[2];
   f[3].p1 = v[0]; f[3].p2 = v[2]; f[3].p3 = v[3];
   f[4].p1 = v[1]; f[4].p2 = v[4]; f[4].p3 = v[3];
   f[5].p1 = v[1]; f[5].p2 = v[5]; f[5].p3 = v[4];
   f[6].p1 = v[1]; f[6].p2 = v[2]; f[6].p3 = v[5];
   f[7].p1 = v[1]; f[7].p2 = v[3]; f[7].p3 = v[2];
   i=8;
   // Zero or negative iterations return the bare octahedron.
   if (iterations < 1) return(i);

   
   for (j = 0; j < iterations; j++)
   {
      // Only facets present before this pass are split.
      int max=i;
      for (int k=0;k<max;k++)
      {
         v1.x = (f[k].p1.x + f[k].p2.x)/2;
         v1.y = (f[k].p1.y + f[k].p2.y)/2;
         v1.z = (f[k].p1.z + f[k].p2.z)/2;
   
         v2.x = (f[k].p2.x + f[k].p3.x)/2;
         v2.y = (f[k].p2.y + f[k].p3.y)/2;
         v2.z = (f[k].p2.z + f[k].p3.z)/2;
   
         v3.x = (f[k].p3.x + f[k].p1.x)/2;
         v3.y = (f[k].p3.y + f[k].p1.y)/2;
         v3.z = (f[k].p3.z + f[k].p1.z)/2;
   
         // Normalizing moves each midpoint onto the unit sphere.
         v1 = Vector3.Normalize(v1);
         v2 = Vector3.Normalize(v2);
         v3 = Vector3.Normalize(v3);
   
         f[i].p1 = f[k].p1; f[i].p2 = v1; f[i].p3 = v3; i++;
         f[i].p1 = v1; f[i].p2 = f[k].p2; f[i].p3 = v2; i++;
         f[i].p1 = v2; f[i].p2 = f[k].p3; f[i].p3 = v3; i++;
         // This must follow the three writes above, which read the facet's old corners.
         f[k].p1 = v1; f[k].p2 = v2; f[k].p3 = v3;
      }

   }
   return i;
}
}

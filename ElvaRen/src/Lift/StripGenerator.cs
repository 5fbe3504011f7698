using System;
using UnityEngine;

namespace Lift {
    // A generator of flat strips between spline points with geometry through space.
    // For use when generating strips of geometry, marching ants, and other random mesh-like effects.
    //
    // For example GenerateStrip then creates a flat rectangular strip of geometry between the point
    // SplineFunction(0) and SplineFunction(1).
    //
    public class StripGenerator {
        public StripGenerator() { }
        protected internal StripGenerator(System.UIntPtr dummy) { }

        // Delegate functions - functions used to return points on a spline at various percensages
        // along the spline {0-1}
        //
        public delegate Vector3 SplineFunction(float percent_through);

        public delegate float WidthFunction(float amount);

        // Variants of spline functions which have specific usefulness - namely line, circle and helix emanating from
        // the centre point
        //
        public static Vector3 SplineFunctionCircleSection(Vector3 axis, float maxAngle, float radius, float amount) {
            // The axis argument is unused; rotation is always about Vector3.up, starting from +Z
            // at the given radius.
            return Quaternion.AngleAxis (amount * maxAngle, Vector3.up) * new Vector3 (0f, 0f, radius);            
        }

        public static Vector3 SplineFunctionCircle(Vector3 axis, float radius, float amount) {
            return Quaternion.AngleAxis(amount * 360f, Vector3.up) * new Vector3(0f, 0f, radius);
        }

        public static Vector3 SplineFunctionHelix(float start_radius, float end_radius, float start_angle, float
            end_angle, float amount) {
            // Angle and radius are both interpolated, so with 0 to 720 degrees and radius 1 to 2
            // the curve winds twice outward.
            return Quaternion.AngleAxis (Mathf.Lerp(start_angle, end_angle, amount), Vector3.up) * new Vector3(0f, 0f, Mathf.Lerp(start_radius, end_radius, amount));
        }

        public static Vector3 SplineFunctionLine(Vector3 p1, Vector3 p2, float amount) {
            return p1 + (p2 - p1) * amount;
        }

        public static float WidthFunctionLerp(float start_width, float end_width, float amount) {
            return Mathf.Lerp (start_width, end_width, amount);
        }

        // Colour functions 
        public delegate Color ColourFunction(float amount);

        public static Color ColourFunctionWhite(float amount) {
            return Color.white;
        }

        // inverse of the amount
        public static Color ColourFunctionWhiteFade(float amount) {
            float inverseAmount = 1f - amount;
            return new Color (inverseAmount, inverseAmount, inverseAmount, inverseAmount);
        }

        public static Color ColourFunctionLerp(Color a, Color b, float amount) {
            return Maths.Lerp (a, b, amount);
        }

        public static void GenerateStrip(SplineFunction spline_function, int no_points, float strip_width, bool
                                         join_ends, ref Mesh mesh) {
            // Both ends of the lerp are the same, so the width is constant.
            GenerateStrip (spline_function, no_points, (amount) => WidthFunctionLerp (strip_width, strip_width, 
                amount), ColourFunctionWhite, join_ends, ref mesh);
        }

        // line strip
        public static void GenerateStrip(
            SplineFunction spline_function,
            int no_points,
            WidthFunction width_function,
            ColourFunction colour_function,
            bool join_ends,
            ref Mesh mesh) {

            int number_of_triangles = 0;

            if (join_ends) {
                // Each segment uses two triangles (6 indices); a closed strip has one more
                // segment, from the last point back to the first.
                number_of_triangles = no_points * 6;
            } else {
                number_of_triangles = (no_points - 1) * 6;
            }

            Vector3[] vertices = new Vector3[no_points*2];
            Vector2[] uv = new Vector2[no_points*2];
            int[] triangles = new int[number_of_triangles];
            Color[] colours = new Color[no_points * 2];

            Vector3[] spline_points = new Vector3[no_points];

            // An open strip samples 0 to 1 inclusive; a closed strip divides by no_points so the
            // last sample stops short of 1 and does not duplicate the first. With 4 points, open
            // gives 0, 1/3, 2/3, 1 and closed gives 0, 0.25, 0.5, 0.75.
            float division = no_points - 1;

            if (join_ends) {
                division += 1;
            }

            for(int n = 0; n < no_points; n++) {
                float percent_through = ((float)n) / ((float)(division));
                spline_points[n] = spline_function(percent_through);
            }

            for(int n = 0; n < no_points; n++) {
                Vector3 now = spline_points[n];
                
                // non-standard, but prevents accidentally having a whole-plane
                Vector3 up = new Vector3 (0f, -1f, 0f);

                float percent = ((float)n);
                percent /= division;

                Vector3 next;
                // The last point has no successor, so it reuses the direction from the previous
                // point; this needs no_points of at least 2.
                if (n == no_points-1) {
                    // step up the line from the prior one to allow for the normals to be calculated
                    next = -(spline_points[n-1] - now);
                } else {
                    next = spline_points[n+1] - now;
                }
                next.Normalize();
                
                // The side vector is perpendicular to the travel direction and the fixed -Y up, so
                // the strip lies flat in the horizontal plane; a vertical segment gives a zero
                // side vector.
                Vector3 right = Vector3.Cross(next, up);
                float width = width_function(percent);
                Vector3 quarternion  = right.normalized;
                // Even indices are one edge and odd indices the other, each half a width from the
                // curve.
                vertices[n*2] = now + quarternion * (width * 0.5f);
                vertices[n*2+1] = now - quarternion * (width * 0.5f);

                colours[n*2] = colours[n*2+1] = colour_function(percent);
                
                // uv linear
                uv[n*2]   = new Vector2(percent,0);
                uv[n*2+1] = new Vector2(percent,1);
                

                // given two vertices vertices A, B
                // Stripes of triangles are composed of new vertices being added p=2
                // 
                // B-------B+1-------B+2-------B+3
                // A       AB        AB        A
                // A       AB        AB        A
                // B-------B+1-------B+2-------B+3
                //

                if (n > 0) {
                    // Segment n-1 joins point pair n-1 to pair n with two triangles that share the
                    // diagonal between n*2-1 and n*2.
                    int tri_start = (n-1)*6;

                    // line strip
                    triangles[tri_start] = n * 2 - 2;
                    triangles[tri_start+1] = n * 2 - 1;
                    triangles[tri_start+2] = n * 2;
                    triangles[tri_start+3] = n * 2 + 1;
                    triangles[tri_start+4] = n * 2;
                    triangles[tri_start+5] = n * 2 - 1;
                }
            }

            if (join_ends) {
                // The closing segment joins the last vertex pair to pair 0 with the same winding.
                int tri_start = (no_points - 1) * 6;
                triangles[tri_start] = (no_points - 1) * 2;
                triangles[tri_start + 1] = (no_points - 1) * 2 + 1;
                triangles[tri_start + 2] = 0;

                triangles[tri_start + 3] = (no_points - 1) * 2 + 1;
                triangles[tri_start + 4] = 1;
                triangles[tri_start + 5] = 0;
            }

            // Clear comes before assigning the new arrays so the old triangles cannot index past a
            // shorter vertex array.
            mesh.Clear();
            mesh.vertices = vertices;
            mesh.colors = colours;
            mesh.uv = uv;
            mesh.triangles = triangles;

            mesh.RecalculateBounds();
            mesh.RecalculateNormals();
        }

    }
}

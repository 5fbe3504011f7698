/*
 * Builds geometry for a subdivided icosahedron sphere. regularIcosaVerts produces the 12
 * unit-length corners, and GeoSphereStrips groups the 20 faces into 5 strips of 4 triangles each.
 * It then cuts each strip into bands and emits every band as a zigzag row of directions, with the
 * radius stored in w. GeoSphere draws these rows, and two static entry points hand the results to
 * native code as handles.
 */
using System;
using UnityEngine;

internal class IcosaHedron {
    public IcosaHedron() {
    }
    static public Vector3[] regularIcosaVerts( ) 
	{
        // Take the top 5 points and bottom 5 with an offset and rotation and a
        // generated top and bottom at 1, -1. Comes out Uniform and regular

        float sqrt5 = (float)Math.Sqrt (5.0);
        float ringY = sqrt5 / 5.0f;
        float farZ = (5.0f + sqrt5) / 10.0f;
        float nearZ = (5.0f - sqrt5) / 10.0f;
        float farX = (float)Math.Sqrt (farZ);
        float nearX = (float)Math.Sqrt (nearZ);

        Vector3[] results = new Vector3 [12];

        results [0] = Vector3.up;

        // Index 0 is the top pole, 1 to 5 the upper ring at y = ringY, 6 to 10 the lower ring at y
        // = -ringY, and 11 the bottom pole. The lower ring is turned half a step: index 1 points
        // toward +Z, while index 6 sits 36 degrees round toward +X.
        results [1] = new Vector3( 0.0f, ringY, 2.0f * ringY);
        results [2] = new Vector3( farX,  ringY, nearZ);
        results [3] = new Vector3( nearX,  ringY, -farZ);
        results [4] = new Vector3(-nearX,  ringY, -farZ);
        results [5] = new Vector3(-farX,  ringY, nearZ);

        results [6] = new Vector3( nearX, -ringY, farZ );
        results [7] = new Vector3( farX,  -ringY, -nearZ );
        results [8] = new Vector3( 0.0f, -ringY, -2.0f * ringY);
        results [9] = new Vector3(-farX,  -ringY, -nearZ );
        results [10] = new Vector3(-nearX, -ringY, farZ );

        results[11] = - Vector3.up;

        // The ring points already have unit length by construction (for index 2, about 0.724 + 0.2
        // + 0.076 = 1 as squared length), so these calls only trim float rounding.
        results [1].Normalize();
        results [2].Normalize();
        results [3].Normalize();
        results [4].Normalize();
        results [5].Normalize();
        results [6].Normalize();
        results [7].Normalize();
        results [8].Normalize();
        results [9].Normalize();
        results [10].Normalize();

        return results;
    }

    static public Vector4[,] GeoSphereStrips (float radius, int segments)
    {
        Vector3[] icosa = regularIcosaVerts ();
        // Each row describes one strip: column 0 is the top pole, 3 and 1 are neighbouring
        // upper-ring corners, 4 and 2 are the lower-ring corners below them, and 5 is the bottom
        // pole.
        Vector3[,] points = new Vector3[5,6];

        // Set up Top and bottom points of each strip
        for (int i = 0; i != 5; i ++) {
            points[i, 0] = icosa[0];
            points[i, 3] = icosa[i + 1];
            points[i, 4] = icosa[i + 6];
            points[i, 5] = icosa[11];
        }
        // Set up outer points
        points[0, 1] = icosa[2];
        points[0, 2] = icosa[7];

        points[1, 1] = icosa[3];
        points[1, 2] = icosa[8];

        points[2, 1] = icosa[4];
        points[2, 2] = icosa[9];

        points[3, 1] = icosa[5];
        points[3, 2] = icosa[10];

        // The last strip wraps round to the first ring corners, so the five strips close the
        // sphere.
        points[4, 1] = icosa[1];
        points[4, 2] = icosa[6];

        Vector3[] leading = new Vector3[4];
        Vector3[] trailing = new Vector3[4];

        // Need points wrapped around each strip + a point wrapped around to the
        // center of the strip, so segments * 5 ( number of strips ) * 4 ( each strip has 2 triangles * 2 points each
        // But we only need to do 5 and then wrap them around when connectedness breaks
        Vector4[,] result = new Vector4 [5 * segments, 4 * segments + 2];

        for( int strip = 0; strip != 5; strip ++) {
            for (int seg = 0; seg != segments; seg ++) {
                // Leading Edge
                leading[0] = Vector3.Lerp(points[strip, 3], points[strip, 0], (float)seg / (float)segments);
                leading[0].Normalize();

                leading[1] = Vector3.Lerp(points[strip, 4], points[strip, 1], (float)seg / (float)segments);
                leading[1].Normalize();

                leading[2] = Vector3.Lerp(points[strip, 3], points[strip, 0], (float)(seg + 1) / (float)segments);
                leading[2].Normalize();

                leading[3] = Vector3.Lerp(points[strip, 4], points[strip, 1], (float)(seg + 1) / (float)segments);
                leading[3].Normalize();

                // Trailing edge
                trailing[0] = Vector3.Lerp(points[strip, 4], points[strip, 1], (float)seg / (float)segments);
                trailing[0].Normalize();

                trailing[1] = Vector3.Lerp(points[strip, 5], points[strip, 2], (float)seg / (float)segments);
                trailing[1].Normalize();

                trailing[2] = Vector3.Lerp(points[strip, 4], points[strip, 1], (float)(seg + 1) / (float)segments);
                trailing[2].Normalize();

                trailing[3] = Vector3.Lerp(points[strip, 5], points[strip, 2], (float)(seg + 1) / (float)segments);
                trailing[3].Normalize();

                result[(strip * segments) + seg, 0] = new Vector4(leading[2][0], leading[2][1], leading[2][2], radius);
                result[(strip * segments) + seg, 1] = new Vector4(leading[0][0], leading[0][1], leading[0][2], radius);

                result[(strip * segments) + seg, (segments * 2) + 1] = new Vector4(leading[0][0], leading[0][1], leading[0][2], radius);
                int step = 2;
                // Each step adds one point on each of two lines, alternating to form a zigzag. The
                // trailing loop starts at fraction 1 / segments because its fraction-0 pair equals
                // the leading pair written at ring = segments. For segments = 1, strip 0's row is
                // top, icosa[1], icosa[2], icosa[6], icosa[7], bottom: a strip of four triangles.
                for ( int ring = 1; ring <= segments; ring ++ ) {

                    float fraction = (float)ring / (float)segments;

                    Vector3 v = Vector3.Lerp( leading[2], leading[3], fraction);
                    v.Normalize();
                    result[(strip * segments) + seg , step] = new Vector4(v[0], v[1], v[2], radius);

                    v = Vector3.Lerp( leading[0], leading[1], fraction);
                    v.Normalize();
                    result[(strip * segments) + seg, step + 1] = new Vector4(v[0], v[1], v[2], radius);

                    v = Vector3.Lerp( trailing[2], trailing[3], fraction);
                    v.Normalize();
                    result[(strip * segments) + seg , (segments * 2) + step] = new Vector4(v[0], v[1], v[2], radius);

                    v = Vector3.Lerp( trailing[0], trailing[1], fraction);
                    v.Normalize();
                    result[(strip * segments) + seg, (segments * 2) + step + 1] = new Vector4(v[0], v[1], v[2], radius);
                    step += 2;
                }

            }
        }
        return result;
    }
    protected internal IcosaHedron(UIntPtr dummy) {
    }

    public unsafe static long GeoSphereStripsNative(long instance, long* args) {
        // Reads radius as a float from the first 8-byte argument slot and segments as an int from
        // the second, and returns a handle to the result array.
        return WinRTBridge.GCHandledObjects.ObjectToGCHandle(GeoSphereStrips(*((float*)args), *((int*)(args+1))));
    }

    public unsafe static long RegularIcosaVertsNative(long instance, long* args) {
        return WinRTBridge.GCHandledObjects.ObjectToGCHandle(regularIcosaVerts());
    }

}

/*
 * Three curve types sample 3D paths for a parameter t expected in [0,1]: a quadratic Bezier with
 * one control point, a cubic Bezier with two, and a Catmull-Rom spline through an array of points.
 * Each gives the position through Interp and the derivative through Velocity, and the draw methods
 * use both to plot the curve as 20 straight pieces plus a blue tangent at t. Each also writes and
 * reads its fields through the SerializedStateWriter and SerializedStateReader singletons, and
 * write order and read order have to match.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;

    #region QUADRATIC
    [Serializable]
    public class QuadBez: IUnitySerializable
    {
        public QuadBez(){
		}

        public QuadBez(Vector3 st, Vector3 en, Vector3 ctrl)
        {
            this.Start = st;
            this.End = en;
            this.Control = ctrl;
        }

        /// <summary>
        /// Bernstein form: the weights (1-t)^2, 2(1-t)t and t^2 sum to 1, so t=0 gives Start, t=1
        /// gives End, and t=0.5 gives 0.25*Start + 0.5*Control + 0.25*End.
        /// </summary>
        public Vector3 Interp(float t)
        {
            float invT = 1f - t;
            return invT * invT * Start + 2f * invT * t * Control + t * t * End;
        }
        /// <summary>
        /// Derivative of Interp with respect to t, expanded to linear form; at t=0 it is
        /// 2*(Control-Start), so the curve leaves Start heading toward Control.
        /// </summary>
        public Vector3 Velocity (float t)
        {
            return ((2f*Start - 4f*Control + 2f*End) * t) + 2f*(Control - Start);
        }

        /// <summary>
        /// Uses the Gizmos API, so it draws only when called during Unity's gizmo pass such as
        /// OnDrawGizmos; the red lines show the control polygon.
        /// </summary>
        public void GizmoDraw(float t)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawLine(Start, Control);
            Gizmos.DrawLine(Control, End);

            Gizmos.color = Color.white;
            var prev = Start;
            int nIter = 20;
            // Samples at i/20 for i=1..20 and joins each sample to the one before, starting from
            // Start, so the last piece ends exactly on End.
            for (var i = 1; i <= nIter; ++i)
            {
                var cur = Interp(i/((float)nIter));
                Gizmos.DrawLine(cur, prev);
                prev = cur;
            }

            Gizmos.color = Color.blue;
            var p = Interp(t);
            Gizmos.DrawLine(p, p + Velocity(t));
        }

        public Vector3 Start;
        public Vector3 End;
        public Vector3 Control;

	
		/// <summary>
		/// Writes Start, End, Control with an Align after each; Unity_Deserialize reads in this
		/// same order, so changing one side alone misreads stored data.
		/// </summary>
		virtual public void Unity_Serialize(){
			Start.Unity_Serialize();
			SerializedStateWriter.Instance.Align();
			End.Unity_Serialize();
			SerializedStateWriter.Instance.Align();
			Control.Unity_Serialize();
			SerializedStateWriter.Instance.Align();
		}
		
		virtual public void Unity_Deserialize(){
			Start.Unity_Deserialize();
			SerializedStateReader.Instance.Align();
			End.Unity_Deserialize();
			SerializedStateReader.Instance.Align();
			Control.Unity_Deserialize();
			SerializedStateReader.Instance.Align();
		}
		
		virtual public void Unity_RemapPPtrs(){
		}
	
	}

    #endregion


    #region CUBIC
    [Serializable]
    public class CubicBez: IUnitySerializable
    {
        public CubicBez(){
		}

        public CubicBez(Vector3 st, Vector3 en, Vector3 ctrl1, Vector3 ctrl2)
        {
            this.Start = st;
            this.End = en;
            this.Control1 = ctrl1;
            this.Control2 = ctrl2;
        }

        /// <summary>
        /// Cubic Bernstein form: t=0 gives Start and t=1 gives End, while the curve only bends
        /// toward Control1 and Control2; at t=0.5 the weights are 0.125, 0.375, 0.375, 0.125.
        /// </summary>
        public Vector3 Interp(float t)
        {
            float invT = 1f - t;
            return invT*invT*invT*Start + 3f*invT*invT*t*Control1 + 3f*invT*t*t*Control2 + t*t*t*End;
        }

        /// <summary>
        /// Expanded derivative of Interp: at t=0 it is 3*(Control1-Start) and at t=1 it is
        /// 3*(End-Control2), which is why the red handle lines show the directions at the ends.
        /// </summary>
        public Vector3 Velocity(float t)
        {
            return (-3f*Start + 9f*Control1 - 9f*Control2 + 3f*End)*t*t + (6f*Start - 12f*Control1 + 6f*Control2)*t - 3f*Start + 3f*Control1;
        }

        public void GizmoDraw(float t)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawLine(Start, Control1);
            Gizmos.DrawLine(Control2, End);

            Gizmos.color = Color.white;
            var prev = Start;
            int nIter = 20;
            for (var i = 1; i <= nIter; ++i)
            {
                var cur = Interp(i/((float)nIter));
                Gizmos.DrawLine(cur, prev);
                prev = cur;
            }

            Gizmos.color = Color.blue;
            var p = Interp(t);
            Gizmos.DrawLine(p, p + Velocity(t));
        }

        /// <summary>
        /// Draws the same picture as GizmoDraw through Debug.DrawLine, which is not limited to the
        /// gizmo pass.
        /// </summary>
        public void DebugDraw(float t)
        {
            Debug.DrawLine(Start, Control1, Color.red);
            Debug.DrawLine(Control2, End, Color.red);

            var prev = Start;
            int nIter = 20;
            for (var i = 1; i <= nIter; ++i)
            {
                var cur = Interp(i/((float)nIter));
                Debug.DrawLine(cur, prev, Color.white);
                prev = cur;
            }

            var p = Interp(t);
            Debug.DrawLine(p, p + Velocity(t), Color.blue);
        }

        public Vector3 Start;
        public Vector3 End;
        public Vector3 Control1;
        public Vector3 Control2;
		
		
		virtual public void Unity_Serialize(){
			Start.Unity_Serialize();
			SerializedStateWriter.Instance.Align();
			End.Unity_Serialize();
			SerializedStateWriter.Instance.Align();
			Control1.Unity_Serialize();
			SerializedStateWriter.Instance.Align();
			Control2.Unity_Serialize();
			SerializedStateWriter.Instance.Align();
		}
		virtual public void Unity_Deserialize(){
			Start.Unity_Deserialize();
			SerializedStateReader.Instance.Align();
			End.Unity_Deserialize();
			SerializedStateReader.Instance.Align();
			Control1.Unity_Deserialize();
			SerializedStateReader.Instance.Align();
			Control2.Unity_Deserialize();
			SerializedStateReader.Instance.Align();
		}
		virtual public void Unity_RemapPPtrs(){

		}
	
	}
    #endregion
    // See the paper entitled Parameterization and Applications of Catmull-Rom Curves
    #region CATMULLROM
    [Serializable]
    public class CRSpline: IUnitySerializable
    {
        /// <summary>
        /// Fills the array with zero vectors to be set later; Interp needs at least four points.
        /// </summary>
        public CRSpline(int pointCount)
        {
            Points = new Vector3[pointCount];
            for (int i = 0; i < pointCount; ++i)
            {
                Points[i] = new Vector3();
            }
        }
        public CRSpline(){
			
		}

        /// <summary>
        /// Copies the arguments, so later changes to the caller's array do not move this spline.
        /// </summary>
        public CRSpline(params Vector3[] pts)
        {
            this.Points = new Vector3[pts.Length];
            Array.Copy(pts, this.Points, pts.Length);
        }

        /// <summary>
        /// Spreads t over Points.Length-3 segments of four neighbouring points each; the curve runs
        /// from Points[1] to Points[Length-2], and the outer two points only shape the ends. With 6
        /// points there are 3 segments: t=0.5 gives segment 1 with u=0.5 using points 1..4, and t=1
        /// gives 3, clamped to 2 with u=1, ending on Points[4]. A t below 0 gives a negative index.
        /// </summary>
        public Vector3 Interp(float t)
        {
            var function_params = Points.Length-3;
            var curr_segment = Mathf.Min(Mathf.FloorToInt(t*function_params), function_params-1); // t can only reach endpt at exactly 1.0f
            var u = t*function_params-curr_segment; // remove segment portion from t

            var p0 = Points[curr_segment];
            var p1 = Points[curr_segment+1];
            var p2 = Points[curr_segment+2];
            var p3 = Points[curr_segment+3];

            // Uniform Catmull-Rom polynomial in u: u=0 yields p1 and u=1 yields p2, so
            // neighbouring segments meet at their shared points.
            var ret =  .5f*((-p0+3*p1-3*p2+p3)*(u*u*u)
                + (2*p0-5*p1+4*p2-p3)*(u*u)
                + (-p0+p2)*(u)
                + 2*p1);
            return ret;
        }

        /// <summary>
        /// Derivative taken with respect to the segment's own u, so its length is not scaled by the
        /// number of segments.
        /// </summary>
        public Vector3 Velocity (float t )
        {
            var function_params = Points.Length-3;
            var curr_segment = Mathf.Min(Mathf.FloorToInt(t*function_params), function_params-1); // t can only reach endpt at exactly 1.0f
            var u = t*function_params-curr_segment; // remove segment portion from t

            var p0 = Points[curr_segment];
            var p1 = Points[curr_segment+1];
            var p2 = Points[curr_segment+2];
            var p3 = Points[curr_segment+3];

            return  1.5f*(-p0+3*p1-3*p2+p3)*(u*u)
                    +(2*p0-5*p1+4*p2-p3)*(u)
                    +.5f*p2-.5f*p0;
        }

        public void GizmoDraw(float t)
        {
            Gizmos.color = Color.white;
            // Starts at Interp(0), which is Points[1], because the curve does not pass through
            // Points[0].
            var prev = Interp(0);
            int nIter = 20;
            for (var i = 1; i <= nIter; ++i)
            {
                var cur = Interp(i/((float)nIter));
                Gizmos.DrawLine(cur, prev);
                prev = cur;
            }

            Gizmos.color = Color.blue;
            var p = Interp(t);
            Gizmos.DrawLine(p, p + Velocity(t));
        }

        public void DebugDraw(float t)
        {
            var prev = Interp(0);
            int nIter = 20;
            for (var i = 1; i <= nIter; ++i)
            {
                var cur = Interp(i/((float)nIter));
                Debug.DrawLine(cur, prev, Color.white);
                prev = cur;
            }

            var p = Interp(t);
            Debug.DrawLine(p, p + Velocity(t), Color.blue);
        }

        /// <summary>
        /// Same mapping and four-point minimum as the instance Interp, for sampling a bare array
        /// without building a CRSpline.
        /// </summary>
        public static Vector3 Interp(Vector3[] pts, float t)
        {
            var function_params = pts.Length-3;
            var curr_segment = Mathf.Min(Mathf.FloorToInt(t*function_params), function_params-1); // t can only reach endpt at exactly 1.0f
            var u = t*function_params-curr_segment; // remove segment portion from t

            var p0 = pts[curr_segment];
            var p1 = pts[curr_segment+1];
            var p2 = pts[curr_segment+2];
            var p3 = pts[curr_segment+3];

            var ret =  .5f*((-p0+3*p1-3*p2+p3)*(u*u*u)
                + (2*p0-5*p1+4*p2-p3)*(u*u)
                + (-p0+p2)*(u)
                + 2*p1);

            return ret;
        }

        public Vector3[] Points;
		
		
        /// <summary>
        /// Writes the point count and then each point, with no Align between them; a null array is
        /// written as count 0 and reads back as an empty array, not null.
        /// </summary>
        virtual public void Unity_Serialize(){
            if(Points == null){
                SerializedStateWriter.Instance.WriteInt32(0);
				return;
			}
			SerializedStateWriter.Instance.WriteInt32(Points.Length);
			for(int iIndex =0;iIndex<Points.Length;iIndex++){
				Points[iIndex].Unity_Serialize();
			}
		}

        virtual public void Unity_Deserialize(){
			Vector3[] array = new Vector3[SerializedStateReader.Instance.ReadInt32()];
			for(int iIndex =0;iIndex<array.Length;iIndex++){
				Vector3 element = default(Vector3);
                element.Unity_Deserialize();
				
				array[iIndex] = element;
			}
			Points = array;
		}
		
		virtual public void Unity_RemapPPtrs(){
		}
	
	}
    #endregion

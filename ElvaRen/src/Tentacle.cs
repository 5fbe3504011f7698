/*
 * Drives a chain of joint Transforms along an eight-point spline. One of the three SetStraight
 * methods or SetControlledPositions writes the control points, easing most of them toward targets
 * by a frame-scaled fraction. UpdateTentacle then moves each joint to the spline at a cached
 * fraction, rescales joints when thicknessMod changes, and turns each joint toward the next. Awake
 * must run before any of these, because it builds the spline and both caches from joints.Length.
 * The serialization methods write and read the fields in one fixed order.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class Tentacle : MonoBehaviour, IUnitySerializable
{
    public Transform[] joints;
    [SerializeField]
    protected CRSpline controlledSpline;
    public AnimationCurve thicknessCurve;
    /// <summary>
    /// Thickness curve sampled once per spline fraction in Awake; it holds joints.Length + 1
    /// entries.
    /// </summary>
    private float[] thichnessCache;
    public AnimationCurve getPositionFractionCurve;
    /// <summary>
    /// Spline parameter for each cache index, read from getPositionFractionCurve; index 0 is the
    /// root end and the last index is sampled at 1.
    /// </summary>
    private float[] positionFractionCache;
    public Renderer renderer;

    public float thickness = 10;
    public float thicknessMod = 1.0f;
    /// <summary>
    /// Last thicknessMod applied to joint scales; starting at -1 makes the first UpdateTentacle
    /// rescale every joint, unless thicknessMod is itself -1.
    /// </summary>
    private float lastThichnessMod = -1.0f;

    public Tentacle()
    {
    }
    
    private void Awake()
    {
        // This replaces any spline read by Unity_Deserialize, so control points start fresh here.
        // Sampling i / joints.Length gives one more entry than there are joints: with 4 joints the
        // position curve is read at 0, 0.25, 0.5, 0.75 and 1, and the thickness curve is read at
        // each of those results.
        controlledSpline = new CRSpline(8);
        positionFractionCache = new float[joints.Length + 1];
        thichnessCache = new float[joints.Length + 1];
        for (int i = 0; i < positionFractionCache.Length; i++)
        {
            positionFractionCache[i] = getPositionFractionCurve.Evaluate((float)i / (float)joints.Length);
            thichnessCache[i] = thicknessCurve.Evaluate(positionFractionCache[i]);
            
        }
    }

    /// <summary>
    /// Looks up the cached fraction for jointIndex and samples the spline there; valid indices run
    /// from 0 to joints.Length, and UpdateTentacle passes i + 1, so joint 0 takes the second
    /// sample.
    /// </summary>
    public Vector3 GetCurvePosition(int jointIndex)
    {
        float position = positionFractionCache[jointIndex];
        Vector3 ret = controlledSpline.Interp(position);
        return ret;
    }    
        
    private void UpdateTentacle()
    {
        // Scales are rewritten only when thicknessMod differs from the last applied value, so
        // changing thickness alone shows no effect until thicknessMod changes. Positions are
        // rewritten on every call.
        if (lastThichnessMod != thicknessMod)
        {
            for (int i = 0; i < joints.Length; i++)
            {
                joints[i].position = GetCurvePosition(i + 1);
                // Scale uses cache index i while position uses i + 1. Example: a cached value of
                // 0.5 with thickness 10 and thicknessMod 1 gives a uniform scale of 5.
                joints[i].localScale = Vector3.one * thichnessCache[i] * thickness * thicknessMod;
            }
            lastThichnessMod = thicknessMod;
        }
        else
        {
            for (int i = 0; i < joints.Length; i++)
            {
                joints[i].position = GetCurvePosition(i + 1);
            }
        }

        MakeJointsLookatLemmy();
    }

    /// <summary>
    /// Each joint except the last is aimed at the next one, with Lemmy.Instance's up vector as the
    /// up hint; the last joint keeps its rotation. With fewer than two joints, no joint turns.
    /// </summary>
    void MakeJointsLookatLemmy()
    {
        Vector3 lemmyUp = Lemmy.Instance.transform.up;
        for (int i = 0; i < joints.Length-1; i++)
        {
            joints[i].LookAt(joints[i+1], lemmyUp);
        }
    }

    /// <summary>
    /// Root and tip are placed exactly on each call, while shoulder through hand are eased toward
    /// their targets. Points 0 and 7 are guide points that extend the curve past its root and tip.
    /// </summary>
    public void SetControlledPositions(Vector3 rootNormal, Vector3 root, Vector3 shoulder, Vector3 elbow,
        Vector3 wrist, Vector3 hand, Vector3 tip, float speed)
    {
        float t=Time.deltaTime*speed;
        // Example: deltaTime 0.02 and speed 10 give t = 0.2, which moves each eased point a fifth
        // of the way. Vector3.Lerp clamps t at 1, so a speed above 1000 snaps every eased point
        // whatever the frame time.
        if (speed > 1000)
        {
            t = 1;
        }

        var controlPts = controlledSpline.Points;
        controlPts[0] = root - rootNormal; 
        controlPts[1] = root;
        LerpControlledSplineVal(2,shoulder,t);
        LerpControlledSplineVal(3,elbow,t);
        LerpControlledSplineVal(4,wrist,t);
        LerpControlledSplineVal(5,hand,t);
        controlPts[6] = tip;        
        // Continues the direction from the just-eased hand point through the tip, so this step has
        // to come after the hand update.
        controlPts[7] = tip + (controlPts[6] - controlPts[5]);
        
        UpdateTentacle();
    }
    
    private void LerpControlledSplineVal(int index, Vector3 newPos, float fraction)
    {
        controlledSpline.Points[index] = Vector3.Lerp(controlledSpline.Points[index], newPos, fraction);
    }

    /// <summary>
    /// Lays points along the root-to-tip line and pushes the middle ones out along rootNormal, most
    /// at point 4 (3.1). Point 7 is drawn 8.5 times strengthBoost behind the tip.
    /// </summary>
    public void SetStraightSlightBend(Vector3 root, Vector3 tip, Vector3 rootNormal, Vector3 tipNormal, float speed)
    {
        float t = Time.deltaTime * speed;
        // One fifth of the span from a point 1.1 units out along rootNormal to the tip; points 2
        // to 5 step by this amount.
        Vector3 center = (tip - (root + rootNormal * 1.1f)) / 5f;

        // Grows with the span: a center of length 10 gives 0.7 + 0.85 = 1.55, which scales the
        // tipNormal offsets.
        float strengthBoost = 0.7f + center.magnitude * 0.085f;

        var controlPts = controlledSpline.Points;
        controlPts[0] = root - rootNormal * 1.2f;
        controlPts[1] = root;
        controlPts[2] = root + rootNormal * 1.5f + center;
        controlPts[3] = Vector3.Lerp(controlPts[3], root + center * 2 + tipNormal * 0.15f * strengthBoost + rootNormal * 1.1f, t);
        controlPts[4] = Vector3.Lerp(controlPts[4], root + center * 3 + tipNormal * 0.45f * strengthBoost + rootNormal * 3.1f, t);
        controlPts[5] = Vector3.Lerp(controlPts[5], root + center * 4 + tipNormal * 0.75f * strengthBoost + rootNormal * 1.1f, t);
        controlPts[6] = tip;
        controlPts[7] = Vector3.Lerp(controlPts[7], tip - tipNormal * 8.5f * strengthBoost, t);
        UpdateTentacle();
    }

    /// <summary>
    /// Same layout as SetStraightSlightBend, but the rootNormal offsets fall from 4.1 at point 3 to
    /// 1.1 at point 5, which puts the bend near the root. Point 7 sits only 1.5 times strengthBoost
    /// behind the tip.
    /// </summary>
    public void SetStraightBigBend(Vector3 root, Vector3 tip, Vector3 rootNormal, Vector3 tipNormal, float speed)
    {
        float t = Time.deltaTime * speed;
        Vector3 center = (tip - (root + rootNormal * 1.1f)) / 5f;

        float strengthBoost = 0.7f + center.magnitude * 0.085f;

        var controlPts = controlledSpline.Points;
        controlPts[0] = root - rootNormal * 1.2f;
        controlPts[1] = root;
        controlPts[2] = root + rootNormal * 1.5f + center;
        controlPts[3] = Vector3.Lerp(controlPts[3], root + center * 2 + tipNormal * 0.15f * strengthBoost + rootNormal * 4.1f, t);
        controlPts[4] = Vector3.Lerp(controlPts[4], root + center * 3 + tipNormal * 0.45f * strengthBoost + rootNormal * 2.1f, t);
        controlPts[5] = Vector3.Lerp(controlPts[5], root + center * 4 + tipNormal * 0.75f * strengthBoost + rootNormal * 1.1f, t);
        controlPts[6] = tip;
        controlPts[7] = Vector3.Lerp(controlPts[7], tip - tipNormal * 1.5f * strengthBoost, t);
        UpdateTentacle();
    }
    
    /// <summary>
    /// Places the points evenly along the root-to-tip line. Example: root at the origin and tip at
    /// (10,0,0) give center (2,0,0), point 0 at -2, eased targets at 2, 4, 6, 8 and 12, and point 6
    /// at 10.
    /// </summary>
    public void SetStraight(Vector3 root, Vector3 tip, float speed)
    {
        float t=Time.deltaTime*speed;
        Vector3 center = (tip - root) / 5;

        var controlPts = controlledSpline.Points;
        controlPts[0] = root-center; 
        controlPts[1] = root;        
        controlPts[2] = Vector3.Lerp(controlPts[2], root + center, t);
        controlPts[3] = Vector3.Lerp(controlPts[3], root + center * 2, t);
        controlPts[4] = Vector3.Lerp(controlPts[4], root + center * 3, t);
        controlPts[5] = Vector3.Lerp(controlPts[5], root + center * 4, t);
        controlPts[6] = root + center * 5;
        controlPts[7] = Vector3.Lerp(controlPts[7], root + center * 6, t); 

        UpdateTentacle();
    }

    /// <summary>
    /// Moves this object through OrganizeSceneHierachy.MoveToLemmyGFX, then refreshes the joints
    /// from the current spline; Awake must have run first.
    /// </summary>
    public void CreateBasedOn(Tentacle copyFrom)
    {
        OrganizeSceneHierachy.MoveToLemmyGFX(this.gameObject);
        
        UpdateTentacle();
    }

    /// <summary>
    /// Copies joint positions and spline points from oldTentacle without calling UpdateTentacle, so
    /// scales and rotations stay as they were until the next update. This tentacle needs at least
    /// as many joints as oldTentacle.
    /// </summary>
    public void CopyFrom(Tentacle oldTentacle)
    {
        for (int i = 0; i < oldTentacle.joints.Length; i++)
        {
            joints[i].position = oldTentacle.joints[i].position;
        }

        for (int i = 0; i < controlledSpline.Points.Length; i++)
        {
            controlledSpline.Points[i] = oldTentacle.controlledSpline.Points[i]; 
        }
    }

 
    // IUnitySerializable implementation
    public override void Unity_Serialize() {
         // A null joints array is written as count 0, so after a round trip it comes back as an
         // empty array.
         if( this.joints == null ) {
            UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(0);
         } else {
            UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(this.joints.Length);
            for( int i = 0; i < this.joints.Length; i++ ) {
               UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject((object) this.joints[i]);
            }
         }
         // Creating a spline here keeps spline data in the stream, so the read order in
         // Unity_Deserialize stays aligned.
         if( this.controlledSpline == null ) {
            this.controlledSpline = new CRSpline();
         }
         this.controlledSpline.Unity_Serialize();
         UnityEngine.Serialization.SerializedStateWriter.Instance.WriteAnimationCurve((object) this.thicknessCurve);
         UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(this.thickness);
         UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(this.thicknessMod);
         UnityEngine.Serialization.SerializedStateWriter.Instance.WriteAnimationCurve((object) this.getPositionFractionCurve);
         UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject((object) this.renderer);
      }
   
      /// <summary>
      /// Reads fields in exactly the order Unity_Serialize writes them; changing one order without
      /// the other shifts every later value. The caches and lastThichnessMod are not stored; Awake
      /// rebuilds them.
      /// </summary>
      public override void Unity_Deserialize() {
         this.joints = new UnityEngine.Transform[UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32()];
         for( int i = 0; i < this.joints.Length; i++ ) {
            this.joints[i] = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as UnityEngine.Transform;
         }
         if( this.controlledSpline == null ) {
            this.controlledSpline = new CRSpline();
         }
         this.controlledSpline.Unity_Deserialize();
         this.thicknessCurve = UnityEngine.Serialization.SerializedStateReader.Instance.ReadAnimationCurve() as UnityEngine.AnimationCurve;
         this.thickness = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
         this.thicknessMod = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
         this.getPositionFractionCurve = UnityEngine.Serialization.SerializedStateReader.Instance.ReadAnimationCurve() as UnityEngine.AnimationCurve;
         this.renderer = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as UnityEngine.Renderer;
      }
   
      /// <summary>
      /// Swaps object references for their remapped instances; curves and floats are left
      /// unchanged.
      /// </summary>
      public override void Unity_RemapPPtrs() {
         if( this.joints != null ) {
            for( int i = 0; i < this.joints.Length; i++ ) {
               this.joints[i] = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance((object) this.joints[i]) as UnityEngine.Transform;
            }
         }
         if( this.controlledSpline != null ) {
            this.controlledSpline.Unity_RemapPPtrs();
         }
         if( (object)this.renderer != null ) {
            this.renderer = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance((object) this.renderer) as UnityEngine.Renderer;
         }
      }
   
      protected internal Tentacle(System.UIntPtr dummy) : base(dummy) {}

   /// <summary>
   /// The static accessors take the instance as object and cast it, so a non-Tentacle argument
   /// throws InvalidCastException.
   /// </summary>
   public static float GetThickness(object instance) {

      return ((Tentacle)instance).thickness;
   }

   public static void SetThickness(object instance, float value) {
      ((Tentacle)instance).thickness = value;
   }

   public static float GetThicknessMod(object instance) {

      return ((Tentacle)instance).thicknessMod;
   }

   public static void SetThicknessMod(object instance, float value) {
      ((Tentacle)instance).thicknessMod = value;
   }

   /// <summary>
   /// Each Invoke method resolves the instance from its GC handle, calls the member, and returns -1
   /// when the member has no result.
   /// </summary>
   public static unsafe long InvokeAwake(long instance, long* args) {
      ((Tentacle)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Awake();
      return unchecked((long)-1);
   }

   public static unsafe long InvokeCopyFrom(long instance, long* args) {
      ((Tentacle)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).CopyFrom((global::Tentacle)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(*args));
      return unchecked((long)-1);
   }

   public static unsafe long InvokeCreateBasedOn(long instance, long* args) {
      ((Tentacle)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).CreateBasedOn((global::Tentacle)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(*args));
      return unchecked((long)-1);
   }

   /// <summary>
   /// Reads an int from the argument block and returns a new handle to the boxed Vector3 result.
   /// </summary>
   public static unsafe long InvokeGetCurvePosition(long instance, long* args) {
      return (long)WinRTBridge.GCHandledObjects.ObjectToGCHandle((object)((Tentacle)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).GetCurvePosition(*(int*)args));
   }

   /// <summary>
   /// Arguments sit in 8-byte slots: the int at offset 0, a Vector3 handle at 8 and the float at
   /// 16.
   /// </summary>
   public static unsafe long InvokeLerpControlledSplineVal(long instance, long* args) {
      ((Tentacle)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).LerpControlledSplineVal(*(int*)args, (UnityEngine.Vector3)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(*(long*)((byte*)args + 8)), *(float*)((byte*)args + 16));
      return unchecked((long)-1);
   }

   public static unsafe long InvokeMakeJointsLookatLemmy(long instance, long* args) {
      ((Tentacle)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).MakeJointsLookatLemmy();
      return unchecked((long)-1);
   }

   /// <summary>
   /// Seven Vector3 handles occupy offsets 0 to 48, followed by the speed float at 56.
   /// </summary>
   public static unsafe long InvokeSetControlledPositions(long instance, long* args) {
      ((Tentacle)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).SetControlledPositions((UnityEngine.Vector3)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(*args), (UnityEngine.Vector3)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(*(long*)((byte*)args + 8)), (UnityEngine.Vector3)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(*(long*)((byte*)args + 16)), (UnityEngine.Vector3)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(*(long*)((byte*)args + 24)), (UnityEngine.Vector3)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(*(long*)((byte*)args + 32)), (UnityEngine.Vector3)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(*(long*)((byte*)args + 40)), (UnityEngine.Vector3)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(*(long*)((byte*)args + 48)), *(float*)((byte*)args + 56));
      return unchecked((long)-1);
   }

   public static unsafe long InvokeSetStraight(long instance, long* args) {
      ((Tentacle)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).SetStraight((UnityEngine.Vector3)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(*args), (UnityEngine.Vector3)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(*(long*)((byte*)args + 8)), *(float*)((byte*)args + 16));
      return unchecked((long)-1);
   }

   public static unsafe long InvokeSetStraightBigBend(long instance, long* args) {
      ((Tentacle)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).SetStraightBigBend((UnityEngine.Vector3)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(*args), (UnityEngine.Vector3)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(*(long*)((byte*)args + 8)), (UnityEngine.Vector3)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(*(long*)((byte*)args + 16)), (UnityEngine.Vector3)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(*(long*)((byte*)args + 24)), *(float*)((byte*)args + 32));
      return unchecked((long)-1);
   }

   public static unsafe long InvokeSetStraightSlightBend(long instance, long* args) {
      ((Tentacle)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).SetStraightSlightBend((UnityEngine.Vector3)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(*args), (UnityEngine.Vector3)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(*(long*)((byte*)args + 8)), (UnityEngine.Vector3)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(*(long*)((byte*)args + 16)), (UnityEngine.Vector3)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(*(long*)((byte*)args + 24)), *(float*)((byte*)args + 32));
      return unchecked((long)-1);
   }

   public static unsafe long InvokeUnityDeserialize(long instance, long* args) {
   ((Tentacle)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
      return unchecked((long)-1);
   }

   public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args) {
   ((Tentacle)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
      return unchecked((long)-1);
   }

   public static unsafe long InvokeUnitySerialize(long instance, long* args) {
   ((Tentacle)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
      return unchecked((long)-1);
   }

   public static unsafe long InvokeUpdateTentacle(long instance, long* args) {
      ((Tentacle)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).UpdateTentacle();
      return unchecked((long)-1);
   }
   
   // END WINRT
}

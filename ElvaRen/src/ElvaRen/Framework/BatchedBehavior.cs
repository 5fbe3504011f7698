/*
 * Ties a MonoBehaviour's lifetime to a shared batch updater. A behavior registers itself with
 * BatchUpdater<U, B> when enabled and unregisters when disabled or destroyed. The static Dispatch
 * methods let outside callers run those three lifecycle methods on an object named by a GC handle.
 * Each one turns the handle back into an object, casts it to one fixed closed form of
 * BatchedBehavior, calls the method and then returns -1. None of them reads the args pointer.
 */
namespace ElvaRen.Framework
{
    /// <summary>
    /// U is the batcher type and B is the concrete behavior type, so Register and UnRegister
    /// receive the subclass rather than the base. A subclass has to name its own type as B, because
    /// `this as B` gives null whenever the runtime object is not a B.
    /// </summary>
    public abstract class BatchedBehavior<U, B> : UnityEngine.MonoBehaviour where U : BatchUpdater<U, B> where B : BatchedBehavior<U, B>
    {
        protected BatchedBehavior()
        {
        }

        /// <summary>
        /// Passes the pointer-sized value unchanged to the matching MonoBehaviour constructor;
        /// nothing in this class reads it.
        /// </summary>
        protected internal BatchedBehavior(System.UIntPtr dummy) : base(dummy)
        {
        }

        /// <summary>
        /// Unity calls this every time the component becomes enabled, including the first
        /// activation, so re-enabling after a disable registers the behavior again.
        /// </summary>
        protected virtual void OnEnable()
        {
            BatchUpdater<U, B>.Register(this as B);
        }

        /// <summary>
        /// An override of any of these three methods has to call the base version, or the Register
        /// and UnRegister calls fall out of step.
        /// </summary>
        protected virtual void OnDisable()
        {
            BatchUpdater<U, B>.UnRegister(this as B);
        }

        /// <summary>
        /// For an active component Unity runs OnDisable before OnDestroy, so UnRegister can be
        /// reached twice for the same object.
        /// </summary>
        protected virtual void OnDestroy()
        {
            BatchUpdater<U, B>.UnRegister(this as B);
        }

        /// <summary>
        /// Resolves the handle and casts it to BatchedBehavior&lt;BaseConditionBatcher,
        /// BaseCondition&gt;; a handle to any other type makes the cast throw InvalidCastException.
        /// Because OnDestroy is virtual, an override in BaseCondition or below it runs instead of
        /// the base body.
        /// </summary>
        public unsafe static long DispatchBaseConditionDestroy(long instance, long* args)
        {
            ((BatchedBehavior<BaseConditionBatcher, BaseCondition>)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnDestroy();
            return -1;
        }

        /// <summary>
        /// As a static member of the generic class, this method casts to the same fixed type
        /// whatever U and B it is reached through.
        /// </summary>
        public unsafe static long DispatchBaseConditionDisable(long instance, long* args)
        {
            ((BatchedBehavior<BaseConditionBatcher, BaseCondition>)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnDisable();
            return -1;
        }

        /// <summary>
        /// Goes through the same resolution and cast as DispatchBaseConditionDestroy, but takes the
        /// registering path.
        /// </summary>
        public unsafe static long DispatchBaseConditionEnable(long instance, long* args)
        {
            ((BatchedBehavior<BaseConditionBatcher, BaseCondition>)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnEnable();
            return -1;
        }

        /// <summary>
        /// The object behind the handle must be a CurveMover. The base OnDestroy unregisters
        /// through BatchUpdater&lt;CurveMoverBatcher, CurveMover&gt;.
        /// </summary>
        public unsafe static long DispatchCurveMoverDestroy(long instance, long* args)
        {
            ((BatchedBehavior<CurveMoverBatcher, CurveMover>)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnDestroy();
            return -1;
        }

        /// <summary>
        /// Disable and Enable for CurveMover use the same cast, so all three reach the same
        /// batcher.
        /// </summary>
        public unsafe static long DispatchCurveMoverDisable(long instance, long* args)
        {
            ((BatchedBehavior<CurveMoverBatcher, CurveMover>)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnDisable();
            return -1;
        }

        public unsafe static long DispatchCurveMoverEnable(long instance, long* args)
        {
            ((BatchedBehavior<CurveMoverBatcher, CurveMover>)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnEnable();
            return -1;
        }

        /// <summary>
        /// The batcher is taken from the Fabric namespace and the behavior type is used as written.
        /// The cast needs this exact pair, so the handle must name an object declared with it.
        /// </summary>
        public unsafe static long DispatchFabricMecanimStateEventDestroy(long instance, long* args)
        {
            ((BatchedBehavior<Fabric.FabricMecanimStateEventBatcher, FabricMecanimStateEvent>)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnDestroy();
            return -1;
        }

        public unsafe static long DispatchFabricMecanimStateEventDisable(long instance, long* args)
        {
            ((BatchedBehavior<Fabric.FabricMecanimStateEventBatcher, FabricMecanimStateEvent>)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnDisable();
            return -1;
        }

        /// <summary>
        /// Registers a FabricMecanimStateEvent with its Fabric batcher after the same handle
        /// resolution.
        /// </summary>
        public unsafe static long DispatchFabricMecanimStateEventEnable(long instance, long* args)
        {
            ((BatchedBehavior<Fabric.FabricMecanimStateEventBatcher, FabricMecanimStateEvent>)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnEnable();
            return -1;
        }

        /// <summary>
        /// Same scheme for FabricProximityEventTrigger, again with a batcher from the Fabric
        /// namespace.
        /// </summary>
        public unsafe static long DispatchFabricProximityEventTriggerDestroy(long instance, long* args)
        {
            ((BatchedBehavior<Fabric.FabricProximityEventTriggerBatcher, FabricProximityEventTrigger>)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnDestroy();
            return -1;
        }

        public unsafe static long DispatchFabricProximityEventTriggerDisable(long instance, long* args)
        {
            ((BatchedBehavior<Fabric.FabricProximityEventTriggerBatcher, FabricProximityEventTrigger>)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnDisable();
            return -1;
        }

        public unsafe static long DispatchFabricProximityEventTriggerEnable(long instance, long* args)
        {
            ((BatchedBehavior<Fabric.FabricProximityEventTriggerBatcher, FabricProximityEventTrigger>)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnEnable();
            return -1;
        }

        /// <summary>
        /// FabricPlaybackOverride pairs with a batcher named without a namespace, unlike the two
        /// Fabric entries above.
        /// </summary>
        public unsafe static long DispatchFabricPlaybackOverrideDestroy(long instance, long* args)
        {
            ((BatchedBehavior<FabricPlaybackOverrideBatcher, FabricPlaybackOverride>)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnDestroy();
            return -1;
        }

        public unsafe static long DispatchFabricPlaybackOverrideDisable(long instance, long* args)
        {
            ((BatchedBehavior<FabricPlaybackOverrideBatcher, FabricPlaybackOverride>)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnDisable();
            return -1;
        }

        public unsafe static long DispatchFabricPlaybackOverrideEnable(long instance, long* args)
        {
            ((BatchedBehavior<FabricPlaybackOverrideBatcher, FabricPlaybackOverride>)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnEnable();
            return -1;
        }

        /// <summary>
        /// Lifecycle calls for FSMMonoBehaviour objects, which are batched under
        /// FSMMonoBehaviorBatcher as U.
        /// </summary>
        public unsafe static long DispatchFSMMonoBehaviourDestroy(long instance, long* args)
        {
            ((BatchedBehavior<FSMMonoBehaviorBatcher, FSMMonoBehaviour>)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnDestroy();
            return -1;
        }

        public unsafe static long DispatchFSMMonoBehaviourDisable(long instance, long* args)
        {
            ((BatchedBehavior<FSMMonoBehaviorBatcher, FSMMonoBehaviour>)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnDisable();
            return -1;
        }

        public unsafe static long DispatchFSMMonoBehaviourEnable(long instance, long* args)
        {
            ((BatchedBehavior<FSMMonoBehaviorBatcher, FSMMonoBehaviour>)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnEnable();
            return -1;
        }

        /// <summary>
        /// Cast to the RealTimeAnimation pairing; a virtual override of OnDestroy there runs in
        /// place of the base body.
        /// </summary>
        public unsafe static long DispatchRealTimeAnimationDestroy(long instance, long* args)
        {
            ((BatchedBehavior<RealTimeAnimationBatcher, RealTimeAnimation>)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnDestroy();
            return -1;
        }

        public unsafe static long DispatchRealTimeAnimationDisable(long instance, long* args)
        {
            ((BatchedBehavior<RealTimeAnimationBatcher, RealTimeAnimation>)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnDisable();
            return -1;
        }

        public unsafe static long DispatchRealTimeAnimationEnable(long instance, long* args)
        {
            ((BatchedBehavior<RealTimeAnimationBatcher, RealTimeAnimation>)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnEnable();
            return -1;
        }

        /// <summary>
        /// The batcher type named here is SmartParticleDisabledBatcher, and the cast has to match
        /// that exact closed type.
        /// </summary>
        public unsafe static long DispatchSmartParticleDisablerDestroy(long instance, long* args)
        {
            ((BatchedBehavior<SmartParticleDisabledBatcher, SmartParticleDisabler>)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnDestroy();
            return -1;
        }

        public unsafe static long DispatchSmartParticleDisablerDisable(long instance, long* args)
        {
            ((BatchedBehavior<SmartParticleDisabledBatcher, SmartParticleDisabler>)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnDisable();
            return -1;
        }

        public unsafe static long DispatchSmartParticleDisablerEnable(long instance, long* args)
        {
            ((BatchedBehavior<SmartParticleDisabledBatcher, SmartParticleDisabler>)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnEnable();
            return -1;
        }

        /// <summary>
        /// Destroy entry point for StickToTransform objects; the args pointer is passed in but
        /// never dereferenced.
        /// </summary>
        public unsafe static long DispatchStickToTransformDestroy(long instance, long* args)
        {
            ((BatchedBehavior<StickToTransformBatcher, StickToTransform>)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnDestroy();
            return -1;
        }

        public unsafe static long DispatchStickToTransformDisable(long instance, long* args)
        {
            ((BatchedBehavior<StickToTransformBatcher, StickToTransform>)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnDisable();
            return -1;
        }

        public unsafe static long DispatchStickToTransformEnable(long instance, long* args)
        {
            ((BatchedBehavior<StickToTransformBatcher, StickToTransform>)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnEnable();
            return -1;
        }

        /// <summary>
        /// From here on the batcher types come from the Tentacles2Touch namespace. An
        /// AddForceBasedOnLemmyVelocity must be declared with this batcher as U for the cast to
        /// succeed.
        /// </summary>
        public unsafe static long DispatchAddForceBasedOnLemmyVelocityDestroy(long instance, long* args)
        {
            ((BatchedBehavior<Tentacles2Touch.AddForceBasedOnLemmyVelocityBatcher, AddForceBasedOnLemmyVelocity>)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnDestroy();
            return -1;
        }

        public unsafe static long DispatchAddForceBasedOnLemmyVelocityDisable(long instance, long* args)
        {
            ((BatchedBehavior<Tentacles2Touch.AddForceBasedOnLemmyVelocityBatcher, AddForceBasedOnLemmyVelocity>)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnDisable();
            return -1;
        }

        public unsafe static long DispatchAddForceBasedOnLemmyVelocityEnable(long instance, long* args)
        {
            ((BatchedBehavior<Tentacles2Touch.AddForceBasedOnLemmyVelocityBatcher, AddForceBasedOnLemmyVelocity>)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnEnable();
            return -1;
        }

        /// <summary>
        /// BaseAction pairs with Tentacles2Touch.BaseActionBatcher. Disable and Enable below it use
        /// the same cast.
        /// </summary>
        public unsafe static long DispatchBaseActionDestroy(long instance, long* args)
        {
            ((BatchedBehavior<Tentacles2Touch.BaseActionBatcher, BaseAction>)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnDestroy();
            return -1;
        }

        public unsafe static long DispatchBaseActionDisable(long instance, long* args)
        {
            ((BatchedBehavior<Tentacles2Touch.BaseActionBatcher, BaseAction>)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnDisable();
            return -1;
        }

        public unsafe static long DispatchBaseActionEnable(long instance, long* args)
        {
            ((BatchedBehavior<Tentacles2Touch.BaseActionBatcher, BaseAction>)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnEnable();
            return -1;
        }

        /// <summary>
        /// BaseBullet objects resolve through the same path; a handle to anything else throws at
        /// the cast.
        /// </summary>
        public unsafe static long DispatchBaseBulletDestroy(long instance, long* args)
        {
            ((BatchedBehavior<Tentacles2Touch.BaseBulletBatcher, BaseBullet>)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnDestroy();
            return -1;
        }

        public unsafe static long DispatchBaseBulletDisable(long instance, long* args)
        {
            ((BatchedBehavior<Tentacles2Touch.BaseBulletBatcher, BaseBullet>)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnDisable();
            return -1;
        }

        public unsafe static long DispatchBaseBulletEnable(long instance, long* args)
        {
            ((BatchedBehavior<Tentacles2Touch.BaseBulletBatcher, BaseBullet>)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnEnable();
            return -1;
        }

        /// <summary>
        /// Destroy entry point for BasePickup with its Tentacles2Touch batcher.
        /// </summary>
        public unsafe static long DispatchBasePickupDestroy(long instance, long* args)
        {
            ((BatchedBehavior<Tentacles2Touch.BasePickupBatcher, BasePickup>)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnDestroy();
            return -1;
        }

        public unsafe static long DispatchBasePickupDisable(long instance, long* args)
        {
            ((BatchedBehavior<Tentacles2Touch.BasePickupBatcher, BasePickup>)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnDisable();
            return -1;
        }

        public unsafe static long DispatchBasePickupEnable(long instance, long* args)
        {
            ((BatchedBehavior<Tentacles2Touch.BasePickupBatcher, BasePickup>)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnEnable();
            return -1;
        }

        /// <summary>
        /// EnemyEye objects go through the same cast and lifecycle call, returning -1 on
        /// completion.
        /// </summary>
        public unsafe static long DispatchEnemyEyeDestroy(long instance, long* args)
        {
            ((BatchedBehavior<Tentacles2Touch.EnemyEyeBatcher, EnemyEye>)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnDestroy();
            return -1;
        }

        public unsafe static long DispatchEnemyEyeDisable(long instance, long* args)
        {
            ((BatchedBehavior<Tentacles2Touch.EnemyEyeBatcher, EnemyEye>)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnDisable();
            return -1;
        }

        public unsafe static long DispatchEnemyEyeEnable(long instance, long* args)
        {
            ((BatchedBehavior<Tentacles2Touch.EnemyEyeBatcher, EnemyEye>)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnEnable();
            return -1;
        }

        /// <summary>
        /// GoldPickup has its own pairing with GoldPickupBatcher. Which batcher a GoldPickup joins
        /// depends on the U it declares, not on any relation it may have to BasePickup.
        /// </summary>
        public unsafe static long DispatchGoldPickupDestroy(long instance, long* args)
        {
            ((BatchedBehavior<Tentacles2Touch.GoldPickupBatcher, GoldPickup>)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnDestroy();
            return -1;
        }

        public unsafe static long DispatchGoldPickupDisable(long instance, long* args)
        {
            ((BatchedBehavior<Tentacles2Touch.GoldPickupBatcher, GoldPickup>)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnDisable();
            return -1;
        }

        public unsafe static long DispatchGoldPickupEnable(long instance, long* args)
        {
            ((BatchedBehavior<Tentacles2Touch.GoldPickupBatcher, GoldPickup>)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnEnable();
            return -1;
        }

        /// <summary>
        /// Both type arguments are namespace-qualified here. Nothing in this method frees the
        /// handle it resolves.
        /// </summary>
        public unsafe static long DispatchPositionOnMainPathDestroy(long instance, long* args)
        {
            ((BatchedBehavior<Tentacles2Touch.PositionOnMainPathBatcher, Tentacles2Touch.PositionOnMainPath>)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnDestroy();
            return -1;
        }

        public unsafe static long DispatchPositionOnMainPathDisable(long instance, long* args)
        {
            ((BatchedBehavior<Tentacles2Touch.PositionOnMainPathBatcher, Tentacles2Touch.PositionOnMainPath>)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnDisable();
            return -1;
        }

        public unsafe static long DispatchPositionOnMainPathEnable(long instance, long* args)
        {
            ((BatchedBehavior<Tentacles2Touch.PositionOnMainPathBatcher, Tentacles2Touch.PositionOnMainPath>)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnEnable();
            return -1;
        }

        /// <summary>
        /// Rotator is taken from Tentacles2Touch together with its batcher.
        /// </summary>
        public unsafe static long DispatchRotatorDestroy(long instance, long* args)
        {
            ((BatchedBehavior<Tentacles2Touch.RotatorBatcher, Tentacles2Touch.Rotator>)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnDestroy();
            return -1;
        }

        public unsafe static long DispatchRotatorDisable(long instance, long* args)
        {
            ((BatchedBehavior<Tentacles2Touch.RotatorBatcher, Tentacles2Touch.Rotator>)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnDisable();
            return -1;
        }

        public unsafe static long DispatchRotatorEnable(long instance, long* args)
        {
            ((BatchedBehavior<Tentacles2Touch.RotatorBatcher, Tentacles2Touch.Rotator>)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnEnable();
            return -1;
        }

        /// <summary>
        /// SineMoveAndRotate pairs with its own Tentacles2Touch batcher.
        /// </summary>
        public unsafe static long DispatchSineMoveAndRotateDestroy(long instance, long* args)
        {
            ((BatchedBehavior<Tentacles2Touch.SineMoveAndRotateBatcher, SineMoveAndRotate>)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnDestroy();
            return -1;
        }

        public unsafe static long DispatchSineMoveAndRotateDisable(long instance, long* args)
        {
            ((BatchedBehavior<Tentacles2Touch.SineMoveAndRotateBatcher, SineMoveAndRotate>)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnDisable();
            return -1;
        }

        public unsafe static long DispatchSineMoveAndRotateEnable(long instance, long* args)
        {
            ((BatchedBehavior<Tentacles2Touch.SineMoveAndRotateBatcher, SineMoveAndRotate>)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnEnable();
            return -1;
        }

        /// <summary>
        /// SmallRotator is batched apart from Rotator, through its own SmallRotatorBatcher.
        /// </summary>
        public unsafe static long DispatchSmallRotatorDestroy(long instance, long* args)
        {
            ((BatchedBehavior<Tentacles2Touch.SmallRotatorBatcher, Tentacles2Touch.SmallRotator>)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnDestroy();
            return -1;
        }

        public unsafe static long DispatchSmallRotatorDisable(long instance, long* args)
        {
            ((BatchedBehavior<Tentacles2Touch.SmallRotatorBatcher, Tentacles2Touch.SmallRotator>)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnDisable();
            return -1;
        }

        /// <summary>
        /// Last of the nineteen type pairs, each of which has a Destroy, Disable and Enable entry
        /// point in that order.
        /// </summary>
        public unsafe static long DispatchSmallRotatorEnable(long instance, long* args)
        {
            ((BatchedBehavior<Tentacles2Touch.SmallRotatorBatcher, Tentacles2Touch.SmallRotator>)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnEnable();
            return -1;
        }
    }
}

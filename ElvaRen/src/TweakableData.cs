/*
 * Holds gameplay tuning values as a Unity ScriptableObject asset, plus constant physics layer
 * masks built from layer bits. Code reads the values through the static Instance property, which
 * loads the asset from Resources on first use and caches it in a static field shared by all
 * callers. Public fields are grouped by feature: tentacle connection, yank, shooting, targeting,
 * swipe input, in-run economy, momentum tiers and revive spawning. Fields tagged JsonIgnore hold
 * localized text, messages, a texture and a challenge, and JsonFx leaves them out; nested
 * serializable classes bundle related settings into single fields.
 */
using UnityEngine;
using System;
using ElvaRen.Tentacles2Touch;
using ElvaRen.Framework.Localization;
using JsonFx.Json;
using ElvaRen.Framework;

public class TweakableData : ScriptableObject
{
    /// <summary>
    /// Each constant sets the bit for one Unity layer index, so 1 &lt;&lt; 8 is 256 and 1 &lt;&lt;
    /// 9 is 512; masks are combined with bitwise OR.
    /// </summary>
    public const int tentacleConnectionLayerMask = 1 << 0;
    public const int tentacleBounceLayerMask = 1 << 8;
    public const int creatureLayerMask = 1 << 10;
    public const int lemmyLayerMask = 1 << 9;
    /// <summary>
    /// allWalls is 1 | 256 = 257, covering layers 0 and 8; wallsAndLemmy adds 512 for layer 9 to
    /// give 769, and neither includes the creature layer 10.
    /// </summary>
    public const int allWalls = tentacleConnectionLayerMask | tentacleBounceLayerMask;
    public const int wallsAndLemmy = tentacleConnectionLayerMask | tentacleBounceLayerMask | lemmyLayerMask;

    /// <summary>
    /// Filled by the first successful access to Instance and reused afterwards.
    /// </summary>
    private static TweakableData _instance;

    /// <summary>
    /// If Load returns null, the assignment stores null, so the ?? check fails again and the next
    /// access retries loading instead of keeping a cached failure.
    /// </summary>
    public static TweakableData Instance { get { return _instance ?? (_instance = Load()); } }

    public static TweakableData Load()
    {
        // The as cast yields null when the asset is missing or is not a TweakableData; calling
        // Load directly returns the asset without filling or reading the cache.
        return Resources.Load("Gameplay/RSC_TweakableData", typeof(TweakableData)) as TweakableData;
    }

    // CONNECTION
    public AnimationCurve tentacleDragForceCurve;
    public float connectionDragDistance;
    public float connectionMaxDistance = 100;
    public float connectionDragForce;
    public float emphasizeLastShotTentacle = 3f;
    public float emphasizeFirstShotTentacle = 0.3f;

    public float ledgeClimbHelpForce_AngleBased = 3000f;
    public float ledgeClimbHelpDistance_AngleBased = 15f;
    public float ledgeClimbHelpForce_RaycastBased = 3000f;
    public float ledgeClimbHelpDistance_RaycastBased = 15f;

    // YANK
    public AnimationCurve yankCurve;

    public float yankDuration = 0.4f;
    public float yankForce = 9000f;

    // SHOOT
    public AnimationCurve shootSpeedDistanceCurve;

    public float shootDistance;
    public float shootSpeed;
    public float shootDuration = 1.5f;

    public AnimationCurve tentacleWallSearchForceCurve;
    public float tentacleWallSearchSphereRadius;
    public AnimationCurve tentacleWallSearchSphereRadiusCurve;
    public float tentacleWallSearchForce = 9000f;

    public bool useFlatTouchInput = true;

    public float ripDistance = 35.0f;
    public float shootAtTargetDuration = 0.15f;
    public float ripPullBackDuration = 0.15f;

  
    // TARGET
    public float targetRadiusInchesClose = 0.5f;
    public float targetRadiusInchesFar = 0.15f;
    public float targetFarDistance = 200.0f;
    public float targetCloseDistance = 50.0f;
    public AnimationCurve ScreenInchesTargetSizeMultiplier;

    public float screenSpaceCollisionCheckRadius = 50;
    public int screenSpaceCollisionCheckCount = 10;
    public int screenSpaceCollisionCheckOnionLayers = 4;
    public float screenSpaceCollisionCheckDistance = 200;


    // SWIPE
    public float swipeFingerDistanceInches = 1.0f;
    public float swipeDeltaHorizontal = 1.2f;
    public float swipeDeltaVertical = 1.2f;
    public float swipeStartTimeDistance = 0.3f;
    public float swipeStartThressholdInches = 0.1f;


    // In-Run
    public int[] healHeartPriceTiers;
    public BacktrackingSettings Backtracking;
    public float whenIsItemRare = 2;
    public float[] healthFromEyes = new float[] { 0.2f, 0.1f, 0.06667f, 0.05f };

    // Momemtum
    public int pitstopDurrationDecrease = 25;
    public SprintTier[] SprintTiers;
    public SprintTier EndlessTier;
    public EndlessSettings Endless;

    // ReviveSpawning
    public float spawnEggBetweenPitstopsWeight = 1;
    public float spawnHammerBetweenPitstopsWeight = 1;
    public float spawnReviveTokenBetweenPistopsWeight = 1;
    public float spawnNothingBetweenPistopsWeight = 1;
    public AnimationCurve spawnReviveTokenStockpileModifier;
    public int initialReviveTokens = 3;

    public float[] MultiplierTiers = null;

    public float DegenerationPerSecond = 0.3f;
    public float SafeTimeAfterIncrease = 2.4f;

    public float DailyMultiplier = 2f;
    public float MuliplierAmountPerCoin = 0.1f;

    public int EyesBeforeRateRequest;
    public int EyesBeforeFacebookRequest;
    public int EyesBeforeXboxrequest;

    public float DaysBeforeToastMessage = 7;

    public string[] DisallowedLevels;

    public bool IAP_Disallowed = false;

    /// <summary>
    /// JsonIgnore makes JsonFx skip these Unity object and localized references, so JSON built from
    /// this object carries only the plain numeric, string and curve settings.
    /// </summary>
    [JsonIgnore]
    public LocalizedString[] epitaphsOwnStone;

    [JsonIgnore]
    public LocalizedString[] epitaphs;

    [JsonIgnore]
    public LocalizedString[] tutorialMessages;

    [JsonIgnore]
    public LocalizedString[] loadingFlavourTexts;

    [JsonIgnore]
    public ShopkeeperMessage[] inPitstopTipsInOrderMessages;

    [JsonIgnore]
    public ShopkeeperMessage[] inPitstopRandomBanter;

    [JsonIgnore]
    public BaseChallenge tutorialChallenge;

    public float forwardShootFraction = 0.35f;

    public AnimationCurve pathCamForwardDotToForwardShootFraction;

    [JsonIgnore]
    public Texture2D GuestImage;

    [JsonIgnore]
    public LocalizedString GuestName;

    public PitstopSpecialMessageRules SpecialMessageRules;

    /// <summary>
    /// Serializable lets Unity store and edit this group inline in the asset; the other nested
    /// classes use it the same way.
    /// </summary>
    [Serializable]
    public class BacktrackingSettings
    {
        [Tooltip("This value is multiplied on the path distance delta between the tentacle connection point and lemmys position." +
            "Higher values will result in the camera moving further back")]
        public float BacktrackScale;
        [Tooltip("Controls how fast the camera adjusts to the desired offset position. (Lower values are faster)")]
        public float DampenTime;
        [Tooltip("Controls how fast the offset will be reduced to 0. (The actual offset depends on the dampening time")]
        public float ReductionSpeed;
        [Tooltip("Scales the offset when it is first calculated, use this to set a maximum value ease into it (Ask Robin)")]
        public ScaledAnimationCurve DistanceScale;
    }

    /// <summary>
    /// Plain value holder with defaults; no logic here, so whatever code reads these thresholds
    /// decides how they combine.
    /// </summary>
    [Serializable]
    public class PitstopSpecialMessageRules
    {
        public float HealthItemDiscountSize = 0.5f;
        public int HealthItemPistopsToShow;
        public int HealthItemDeathsRequired = 1;
        public int MaxTierNumberReached = 6;
    }

    [Serializable]
    public class EndlessSettings
    {
        /// <summary>
        /// Default used when the asset does not set a value for it; Unity keeps the serialized
        /// value over this initializer.
        /// </summary>
        public int SprintDuration = 250;
    }
}

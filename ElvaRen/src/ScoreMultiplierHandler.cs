/*
 * Maintains a decaying score multiplier. An accumulated amount, stored in the game session, is
 * mapped onto tiers whose widths come from tweakable data, and the tier index plus a base value
 * gives scoreMultiplier. IncreaseMultiplier messages raise the amount and start a grace period;
 * after it ends, Update drains the amount each frame toward a floor set by the
 * ScoreMultiplierBonus setting. Damage and level preload reset the amount to that floor, while
 * tutorials and pit stops pause the decay. Every change of the amount is followed by recomputing
 * currentTierInterval, which all derived values read.
 */
using UnityEngine;
using ElvaRen.Framework;
using static ElvaRen.Messages.Tentacles2Touch.LemmyMessages;
using ElvaRen.Messages.Tentacles2Touch.SessionMessages;
using static ElvaRen.Messages.Tentacles2Touch.LevelMessages;
using ElvaRen.Messages.Tentacles2Touch.SprintFlow;
using ElvaRen.Tentacles2Touch;

public class ScoreMultiplierHandler : MonoRSCSingleton<ScoreMultiplierHandler, ScoreMultiplierHandler.Creator>
{
    public struct Creator : SingletonCreator
    {
        public string ResourcePath { get { return "Core/RSC_ScoreMultiplierHandler"; } }
    }

    private ScoreSettings settings;

    public FabricAudioEventTrigger OnMultiplierIncreaseAudio;
    public FabricAudioEventTrigger MultiplierFractionRtp;

    public float[] MultiplierTiers
    {
        get { return TweakableData.Instance.MultiplierTiers; }
    }

    public float DegenerationPerSecond
    {
        get { return TweakableData.Instance.DegenerationPerSecond; }
    }

    public float SafeTimeAfterIncrease
    {
        get { return TweakableData.Instance.SafeTimeAfterIncrease; }
    }

    protected override void Awake()
    {
        base.Awake();
        OrganizeSceneHierachy.MoveToPermanentFrameworkFolder(this.gameObject);
        // Must be loaded before Update runs, since both the decay and the floor read these
        // settings.
        settings = ItemEffectManager.Instance.GetSettings<ScoreSettings>();

        MessageSystem.Register<LevelPreloadDone>(LevelPreloadDone, gameObject);
        MessageSystem.Register<IncreaseMultiplier>(IncreaseMultiplier, gameObject);
        MessageSystem.Register<LemmyDamage>(OnLemmyDamage, gameObject);
        MessageSystem.Register<EnterPitStop>(OnEnterPitstop, gameObject);
        MessageSystem.Register<ExitPitStop>(OnExitPitstop, gameObject);
        MessageSystem.Register<ExitFirstPitStop>(OnExitFirstPitstop, gameObject);

        MessageSystem.Register<StartTutorial>(OnStartTutorial, gameObject);
        MessageSystem.Register<EndTutorial>(OnEndTutorial, gameObject);

        MessageSystem.Register<ResetSprintFlow>(OnResetSprintFlow, gameObject);
        currentTierInterval = GetTierIntervalInfo();
    }

    void OnResetSprintFlow(ResetSprintFlow message)
    {
        // Writes through the uppercase property, so no RTP is posted, and sets the amount to zero
        // rather than to the floor.
        CurrentMuliplierAmount = 0;
        IsPaused = false;
        currentTierInterval = GetTierIntervalInfo();
    }

    protected override void OnDestroy()
    {
        MessageSystem.UnRegister<LevelPreloadDone>(LevelPreloadDone);
        MessageSystem.UnRegister<IncreaseMultiplier>(IncreaseMultiplier);
        MessageSystem.UnRegister<LemmyDamage>(OnLemmyDamage);
    }

    private float baseMultiplier = 1.0f;

    /// <summary>
    /// With base 1 and the amount in tier index 2, this yields 3.
    /// </summary>
    public float scoreMultiplier { get { return baseMultiplier + currentTierInterval.z; } }

    public float CurrentMuliplierAmount
    {
        get { return SessionHandler.GameSession.MultiplierAmount; }
        set { SessionHandler.GameSession.MultiplierAmount = value; }
    }

    public float currentMuliplierAmount {
        get {
            return CurrentMuliplierAmount;
        }
        set {
            CurrentMuliplierAmount = value;
            // The fraction is computed from currentTierInterval as it stands at the moment of the
            // write; callers recompute the interval only afterwards.
            MultiplierFractionRtp.PostRTP(cooldownFraction, this.gameObject);
        }
    }

    public float currentTierAmount
    {
        get
        {
            return currentMuliplierAmount - currentTierInterval.x;
        }
    }

    public float cooldownFraction
    {
        get
        {
            // Runs from 1 at the tier's start toward 0 at its end. With interval (10, 20, 1) and
            // amount 15, this is 1 - 5/20 = 0.75.
            return 1.0f - currentTierAmount / currentTierInterval.y;
        }
    }

    /// <summary>
    /// x is the tier's starting amount, y its width and z its index.
    /// </summary>
    public Vector3 currentTierInterval;
    private float safeTimeLeft = 0;

    bool IsPaused { get; set; }

    private Vector3 GetTierIntervalInfo()
    {
        float minMultiplierAmount = 0;
        // Walks the cumulative tier ranges. With tiers {10, 20, 30} and amount 15, tier 0 covers
        // [0, 10) and tier 1 covers [10, 30), giving (10, 20, 1).
        for (int i = 0; i < MultiplierTiers.Length; i++)
        {
            if (currentMuliplierAmount >= minMultiplierAmount && currentMuliplierAmount < minMultiplierAmount + MultiplierTiers[i])
            {
                return new Vector3(minMultiplierAmount, MultiplierTiers[i], i);
            }
            minMultiplierAmount = minMultiplierAmount + MultiplierTiers[i];
        }
        // Past the table, the last width repeats. With the tiers above and amount 100, the loop
        // leaves the start at 60 and loopCount is (100 - 60) / 30 = 1, giving (90, 30, 4).
        float lastMultiplier = MultiplierTiers[MultiplierTiers.Length - 1];
        int loopCount = (int)((currentMuliplierAmount - minMultiplierAmount) / lastMultiplier);
        return new Vector3(minMultiplierAmount + loopCount * lastMultiplier, lastMultiplier, MultiplierTiers.Length + loopCount);
    }

    private void LevelPreloadDone(LevelPreloadDone message)
    {
        currentMuliplierAmount = GetMinMultiplierAmount();
        currentTierInterval = GetTierIntervalInfo();
    }

    private void OnLemmyDamage(LemmyDamage message)
    {
        // Zero-damage hits leave the multiplier untouched.
        if(message.Damage.damage == 0)
        {
            return;
        }
        currentMuliplierAmount = (GetMinMultiplierAmount());
        currentTierInterval = GetTierIntervalInfo();
    }

    private void IncreaseMultiplier(IncreaseMultiplier message)
    {
        currentMuliplierAmount += message.Increase;

        currentTierInterval = GetTierIntervalInfo();
        // Every increase restarts the full grace period, during which Update does not decay the
        // amount.
        safeTimeLeft = SafeTimeAfterIncrease;

        var saveGame = SessionHandler.Instance.SaveGame;
        if (saveGame != null)
        {
            // Records the truncated scoreMultiplier, not the raw amount.
            saveGame.PlayerStats.HighestMultiplier = (int)Mathf.Max(saveGame.PlayerStats.HighestMultiplier, scoreMultiplier);
        }

    }

    public static void SetBaseMultiplier(int baseMultiplier)
    {
        // Takes effect at once, because scoreMultiplier reads this field on each access.
        Instance.baseMultiplier = baseMultiplier;
    }

    private void Update()
    {
        // Pausing freezes the grace countdown as well as the decay.
        if(IsPaused)
        {
            return;
        }
        if (safeTimeLeft > 0)
        {
            safeTimeLeft -= Time.deltaTime;
        }
        else
        {
            float minMultiplierAmount = GetMinMultiplierAmount();
            // The drop scales with tier width y, so each tier drains at the same fraction per
            // second whatever its size; for example, rate 0.1, factor 1 and width 20 lose 2 per
            // second. The clamp keeps the amount at or above the floor.
            currentMuliplierAmount = Mathf.Clamp(currentMuliplierAmount - (Time.deltaTime * DegenerationPerSecond * settings.MultiplierDegenerationFactor * currentTierInterval.y), minMultiplierAmount, float.PositiveInfinity);
            currentTierInterval = GetTierIntervalInfo();
        }
    }

    private float GetMinMultiplierAmount()
    {
        float minMultiplierAmount = 0;
        // The floor is the sum of the first ScoreMultiplierBonus tier widths, which is the start
        // of tier ScoreMultiplierBonus; the setting must not exceed the tier count. With {10, 20,
        // 30} and bonus 2, the floor is 30.
        for (int i = 0; i < settings.ScoreMultiplierBonus; i++)
        {
            minMultiplierAmount += MultiplierTiers[i];
        }
        return minMultiplierAmount;
    }

    private void OnStartTutorial(StartTutorial message)
    {
        IsPaused = true;
    }

    private void OnEndTutorial(EndTutorial message)
    {
        IsPaused = false;
    }

    private void OnExitPitstop(ExitPitStop signal)
    {
        IsPaused = false;
    }

    private void OnEnterPitstop(EnterPitStop signal)
    {
        IsPaused = true;
    }

    private void OnExitFirstPitstop(ExitFirstPitStop signal)
    {
        IsPaused = false;
    }
}

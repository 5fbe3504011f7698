/*
 * Plays a timed sequence after a challenge: a completed-challenge panel with coins flying to the
 * coin HUD, then a panel for the next challenge, then removal of the object. Create clones a
 * prefab and hands it both challenges, and Start, which Unity runs on a later frame, builds and
 * wires the three states from them. Between Start and OnDestroy the object holds a time stop
 * registered under its name and keeps the shopkeeper panel open. With no completed challenge, the
 * first state is skipped and only the next challenge is shown.
 */
using UnityEngine;
using ElvaRen.Framework;
using UnityEngine.Serialization;

public class ChallengeCompletedFlow : FSMMonoBehaviour
{
    private BaseChallenge completedChallenge;
    private BaseChallenge nextChallenge;
    
    private FSMOpenUIPanelState showChallengeCompleted;
    private FSMOpenUIPanelState showNewChallenge;
    private FSMState destroyFlowGameObject;
    
    public UICachedPanel challengeCompletedPanel;
    public UICachedPanel newChallengePanel;
    public UICachedPanel shopKeeperPanel;
    public string coinHUDPanelID;
    /// <summary>
    /// Copied from completedChallenge in Start and otherwise left null; SendCoinsToHUD, which reads
    /// it, is scheduled only in the completed state, so it never runs without a completed
    /// challenge.
    /// </summary>
    private CoinReward reward;
    
    public float challengeCompletedDuration = 2;
    public float newChallengeDuration = 3;
    
	//deltaX is change in Y over change in X, so 50 over 100000 meaning 50 bonus coin bling for 100 000 coins rewoad
	public AnimationCurve coinBlingCountCurve;
	public float curveXAxis = 100000;
	public float curveYAxis = 50;
	
	public UIBlingData coinBling;
	
    public static void Create(BaseChallenge completedChallenge, BaseChallenge nextChallenge)
    {
        // Awake runs inside Instantiate but Start waits for a later frame, so the challenges
        // assigned below are in place when Start builds the states.
        ChallengeCompletedFlow flow = Instantiate(Resources.Load("Core/RSC_ChallengeCompletedFlow", typeof(ChallengeCompletedFlow))) as ChallengeCompletedFlow;
        // The name doubles as the time-stop key; e.g. completed "Gold" with no next challenge
        // gives "_ChallengeCompletedFlow_Gold_noNextChallenge".
        if (completedChallenge != null) {
            flow.name = string.Format("_ChallengeCompletedFlow_{0}_{1}", completedChallenge.name, nextChallenge != null ? nextChallenge.name : "noNextChallenge");
        } else {
            flow.name = string.Format("_NewChallengeFlow_{0}", nextChallenge != null ? nextChallenge.name : "noNewChallenge");
        }
        flow.completedChallenge = completedChallenge;
        flow.nextChallenge = nextChallenge;
        OrganizeSceneHierachy.MoveToPermanentFrameworkFolder(flow.gameObject);
    }
    
    void Awake() 
    {
    	// Keeps the flow alive across scene loads so the sequence is not cut off;
    	// DestroyThisGameObject ends it.
    	DontDestroyOnLoad(gameObject);
    }
    
    // run the state machine
    private void Start() 
    {
    	useRealDeltaTime = true;
    
        // fill state list
        showChallengeCompleted = AddStateToList<FSMOpenUIPanelState>("showChallengeCompleted");
        showNewChallenge = AddStateToList<FSMOpenUIPanelState>("showNewChallenge");
        destroyFlowGameObject = AddStateToList("destroyFlowGameObject");
        
        // fill state references
        showChallengeCompleted.nextState = showNewChallenge;
        showChallengeCompleted.stateDuration = challengeCompletedDuration;
        // Ordered so the coin HUD opens before coins are sent to it and the completed panel closes
        // after both; this state does not close its panel on exit, the last event does.
        showChallengeCompleted.AddTimedEventFraction(OpenHUDPanel, 0.45f);
        showChallengeCompleted.AddTimedEventFraction(SendCoinsToHUD, 0.65f);
        showChallengeCompleted.AddTimedEventFraction(CloseChallengeCompletedPanel, 0.85f);
        showChallengeCompleted.openThisPanel = challengeCompletedPanel;
        showChallengeCompleted.message = "UpdateWidget";
        showChallengeCompleted.messageObject = completedChallenge;

        showNewChallenge.stateDuration = newChallengeDuration;
        showNewChallenge.nextState = destroyFlowGameObject;
        showNewChallenge.openThisPanel = newChallengePanel;
        showNewChallenge.message = "UpdateWidget";
        showNewChallenge.messageObject = nextChallenge;
        showNewChallenge.closePanelOnExitState = true;

        // This state has no nextState; its timed event destroys the object, which also runs
        // OnDestroy.
        destroyFlowGameObject.AddTimedEvent(DestroyThisGameObject, 0.5f);
        
        // Closed in DestroyThisGameObject, so it stays open for the whole sequence.
        UIController.Instance.OpenPanel(shopKeeperPanel);
        
        
        if(completedChallenge == null)
        {
	        // first state: at beginning
	        ChangeState(showNewChallenge);
        }
        else
        {
	        // first state: at beginning
	        reward = completedChallenge.reward;
	        ChangeState(showChallengeCompleted);	        
        }
        
        // Removed in OnDestroy under the same name, so the name must not change in between.
        TimeUtils.AddStopTime(this.name);
    }
    
    #region TimedEvents instead of states
    
    private void OpenHUDPanel()
    {
        UIController.Instance.OpenPanel(coinHUDPanelID);
    }
    
    private void SendCoinsToHUD()
    {
        // Example: 50000 coins over curveXAxis 100000 evaluates the curve at 0.5; if it returns
        // 0.4, 50 × 0.4 gives 20 effects. The int cast truncates, so results below 1 fire nothing.
        int emittedEffects = (int)(curveYAxis * coinBlingCountCurve.Evaluate( (float)reward.coins / curveXAxis));

        for (int i = 0; i < emittedEffects; i++) {
            // Each bling starts 0.01 after the previous one, so 20 effects start from 0 to 0.19.
            coinBling.FireBling(null, i * 0.01f);
        }
    }
    
    private void CloseChallengeCompletedPanel()
    {
        UIController.Instance.ClosePanel(challengeCompletedPanel);
    }
    
    private void DestroyThisGameObject()
    {
        UIController.Instance.ClosePanel(shopKeeperPanel);
    	GameObject.Destroy(gameObject);
    }
    
    protected override void OnDestroy()
    {
    	base.OnDestroy();
    	TimeUtils.RemoveStopTime(this.name);
    }
    
    #endregion
    
    #region Serialization
    
    public override void Unity_Serialize()
    {
        #line 244
        // Fields are written in a fixed order with Align after each boolean; Unity_Deserialize
        // reads them in exactly this order, so adding or moving a field means changing both
        // methods together.
        SerializedStateWriter.Instance.WriteBoolean(useRealDeltaTime);
        #line 245
        SerializedStateWriter.Instance.Align();
        SerializedStateWriter.Instance.WriteBoolean(ignoreMaxDeltaTime);
        #line 245
        SerializedStateWriter.Instance.Align();
        SerializedStateWriter.Instance.WriteBoolean(realDeltaTimePauseOnTimestop);
        #line 245
        SerializedStateWriter.Instance.Align();
        SerializedStateWriter.Instance.WriteUnityEngineObject(challengeCompletedPanel);
        SerializedStateWriter.Instance.WriteUnityEngineObject(newChallengePanel);
        SerializedStateWriter.Instance.WriteUnityEngineObject(shopKeeperPanel);
        SerializedStateWriter.Instance.WriteString(coinHUDPanelID);
        #line 247
        SerializedStateWriter.Instance.WriteSingle(challengeCompletedDuration);
        SerializedStateWriter.Instance.WriteSingle(newChallengeDuration);
        #line 248
        SerializedStateWriter.Instance.WriteAnimationCurve(coinBlingCountCurve);
        SerializedStateWriter.Instance.WriteSingle(curveXAxis);
        SerializedStateWriter.Instance.WriteSingle(curveYAxis);
        #line 249
        // A missing coinBling is created so its nested data is always written, matching the
        // reader, which also creates one before reading.
        if (coinBling == null) {
            #line 250
            coinBling = new UIBlingData();
        }
        #line 251
        coinBling.Unity_Serialize();
    }
    
    public override void Unity_Deserialize()
    {
        #line 255
        useRealDeltaTime = SerializedStateReader.Instance.ReadBoolean();
        #line 256
        SerializedStateReader.Instance.Align();
        ignoreMaxDeltaTime = SerializedStateReader.Instance.ReadBoolean();
        #line 256
        SerializedStateReader.Instance.Align();
        realDeltaTimePauseOnTimestop = SerializedStateReader.Instance.ReadBoolean();
        #line 256
        SerializedStateReader.Instance.Align();
        challengeCompletedPanel = (object) SerializedStateReader.Instance.ReadUnityEngineObject() as UICachedPanel;
        newChallengePanel = (object) SerializedStateReader.Instance.ReadUnityEngineObject() as UICachedPanel;
        shopKeeperPanel = (object) SerializedStateReader.Instance.ReadUnityEngineObject() as UICachedPanel;
        coinHUDPanelID = ((object) SerializedStateReader.Instance.ReadString()) as string;
        #line 258
        challengeCompletedDuration = SerializedStateReader.Instance.ReadSingle();
        newChallengeDuration = SerializedStateReader.Instance.ReadSingle();
        #line 259
        coinBlingCountCurve = SerializedStateReader.Instance.ReadAnimationCurve() as AnimationCurve;
        curveXAxis = SerializedStateReader.Instance.ReadSingle();
        curveYAxis = SerializedStateReader.Instance.ReadSingle();
        #line 260
        if (coinBling == null) {
            #line 261
            coinBling = new UIBlingData();
        }
        #line 262
        coinBling.Unity_Deserialize();
    }
    
    public override void Unity_RemapPPtrs()
    {
        #line 289
        // The (object) cast tests the raw reference, bypassing UnityEngine.Object's overloaded
        // null check, so a reference to a destroyed object is still remapped.
        if ((object)challengeCompletedPanel != null) {
            #line 291
            challengeCompletedPanel = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(challengeCompletedPanel) as UICachedPanel;
        }
        #line 289
        if ((object)newChallengePanel != null) {
            #line 291
            newChallengePanel = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(newChallengePanel) as UICachedPanel;
        }
        #line 289
        if ((object)shopKeeperPanel != null) {
            #line 291
            shopKeeperPanel = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(shopKeeperPanel) as UICachedPanel;
        }
        #line 294
        if (coinBling != null) {
            #line 295
            coinBling.Unity_RemapPPtrs();
        }
    }
    
    #endregion
}

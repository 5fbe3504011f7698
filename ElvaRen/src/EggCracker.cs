/*
 * Runs a three-tap egg-opening screen. OnEnable reads the chosen egg from a PlayMaker global,
 * generates its reward, shows only the matching egg model and starts its base animation. Each
 * press in OnPress plays the next of three crack stages, starts a jump clip, swaps the prompt
 * labels and posts a sound. LateUpdate returns the egg to its pre-idle clip once a jump or reset
 * clip ends. Update sends one EggCracked message carrying the egg and its reward after the third
 * tap. The Unity_* methods and static Invoke* wrappers let a native bridge save, load and call
 * this component.
 */
using System;
using UnityEngine;
using ElvaRen.Messages.Tentacles2Touch.UIMessages;
using ElvaRen.Messages.Tentacles2Touch;
using ElvaRen.Framework;

public class EggCracker : MonoBehaviour, IUnitySerializable
{
	/// <summary>
	/// Egg models in the same order as the library's egg list; eggStates holds only seven slots, so
	/// more than seven entries would overflow in Awake.
	/// </summary>
	public Animation[] eggs = new Animation[ 7 ];
	/// <summary>
	/// The root Animation of the egg chosen in OnEnable; the base clips from PlayAnim play on it
	/// and LateUpdate polls it.
	/// </summary>
	Animation eggAnimation;
	
	public UILabel TapToCrackLabel;
	public UILabel TapToOpenLabel;
	public UILabel TapAgain;
	
	public FabricAudioEventTrigger tapEggAudio;
	public FabricAudioEventTrigger eggCrackedAudio;
	
	ItemTypeEgg eggToCrack;
	/// <summary>
	/// Taps taken so far, from 0 to 3; it indexes the next crack stage and reaching 3 triggers the
	/// reward message.
	/// </summary>
	int crackCount;
	
	/// <summary>
	/// The base clip last started by PlayAnim; None means LateUpdate has nothing to follow up.
	/// </summary>
	AnimPlaying animPlaying = AnimPlaying.None;
	/// <summary>
	/// Clips indexed by the AnimPlaying value, so slot 0 is pre-idle, 1 jump and 2 reset.
	/// </summary>
	public AnimationClip[] animations;
	
	/// <summary>
	/// Built once per OnEnable and passed along in the EggCracked message.
	/// </summary>
	BaseReward finalItemReward;
	
	/// <summary>
	/// Set once the message is sent so Update does not resend it every frame while crackCount stays
	/// at 3.
	/// </summary>
	public bool cracked;
	
	//Container for the animations for each stage of the egg crack
	class EggState
	{
		/// <summary>
		/// One Animation per tap: Stages[0] plays on the first press, Stages[2] on the third.
		/// </summary>
		public Animation[] Stages = new Animation[3];
	}
	
	EggState currentState;
	EggState[] eggStates = new EggState[7];
	
	/// <summary>
	/// The order of these values is used as an index into animations, so reordering them changes
	/// which clip plays.
	/// </summary>
	enum AnimPlaying
	{
		PreIdle,
		Jump,
		Reset,
		None
	}

	public EggCracker() {}

	//Collect all of the animations
	void Awake()
	{
		
		// Each egg must have children named Stage1, Stage2 and Stage3 that carry an Animation,
		// since their lookup results are used directly.
		for(int count = 0; count < this.eggs.Length; count++)
		{
			EggState eggState = new EggState();
			this.eggStates[count] = eggState;
			Animation egg = this.eggs[count];
			eggState.Stages[0] = egg.transform.FindChild("Stage1").GetComponent<Animation>();
			eggState.Stages[1] = egg.transform.FindChild("Stage2").GetComponent<Animation>();
			eggState.Stages[2] = egg.transform.FindChild("Stage3").GetComponent<Animation>();
			
		}
		
	}
	
	
	void Update ()
	{
		//When the eggs has been cracked, send the message to the reward popup
		if(crackCount == 3 && !cracked)
		{
			cracked = true;
			MessageSystem.Send<EggCracked>(new EggCracked(eggToCrack, finalItemReward));
			
		}
	}
	
	void LateUpdate()
	{
		
		// Jump and Reset both fall back to PreIdle once the egg's animation stops; for PreIdle
		// itself no case matches, so nothing more is started.
		if(animPlaying != AnimPlaying.None )
		{
			if (!eggAnimation.isPlaying)
			{
				//If the there isn't any animations playing, start the next animation
				switch(animPlaying)
				{
				case AnimPlaying.Reset:
					PlayAnim(AnimPlaying.PreIdle);
					break;

				case AnimPlaying.Jump:
					PlayAnim(AnimPlaying.PreIdle);
					break;
				}
				
			}
		}
		
	}
	
	void OnEnable()
	{
		// Clearing the flag lets the reward message go out again each time the screen is shown.
		cracked = false;
		// Get the selected egg
		eggToCrack = PlayMakerGlobals.Instance.Variables.FindFsmObject("CrackEggLvl").Value as ItemTypeEgg;
		
		
		if(eggToCrack != null)
		{
			//Create the finalItemReward and rewards
			GenerateRewards();
			// EggIndex throws when the egg's key is not in the library, which stops the rest of
			// the setup.
			int eggIndex = EggIndex(eggToCrack);
			//Based on egg type, play different animation
			eggAnimation = eggs[eggIndex];
			currentState = eggStates[eggIndex];
			
			// Only the chosen egg stays active; all other egg models are hidden.
			for(int count = 0; count < this.eggs.Length; count++)
			{
				if(eggs[count] != eggAnimation)
				{
					eggs[count].gameObject.SetActive(false);
				}
				else
				{
					eggs[count].gameObject.SetActive(true);
				}
			}
			
			crackCount = 0;
			
			// Starts the reset clip; LateUpdate then chains to pre-idle when it ends.
			PlayAnim(AnimPlaying.Reset);
		
			
		}
		
		// The labels are reset even when no egg was found.
		TapToCrackLabel.gameObject.SetActive(true);
		TapAgain.gameObject.SetActive(false);
		TapToOpenLabel.gameObject.SetActive(false);
		
	}
	
	//Crack the egg when the Egg has been pressed
	void OnPress(bool isPressed)
	{
		if (isPressed)
		{
			// Ignores presses before an egg is chosen and after the third crack.
			if (eggAnimation != null && crackCount < 3)
			{
				// For example the first tap (crackCount 0) plays Stage1, and the third tap
				// (crackCount 2) plays Stage3, posts the cracked sound and shows the open prompt
				// instead of the tap sound.
				currentState.Stages[crackCount].Play();
				
				PlayAnim(AnimPlaying.Jump);
				if (crackCount == 0)
				{
					TapToCrackLabel.gameObject.SetActive(false);
					TapAgain.gameObject.SetActive(true);
				}
				
				if (crackCount == 2)
				{
					eggCrackedAudio.PostEvent();
					TapToOpenLabel.gameObject.SetActive(true);
					TapAgain.gameObject.SetActive(false);
				}
				else
				{
					tapEggAudio.PostEvent();
				}
				
				crackCount++;
				
				
			}

		}
	}
	
	/// <summary>
	/// Reports whether the stage started by the latest tap is still playing; before any tap there
	/// is no stage, so it returns false.
	/// </summary>
	bool IsPlaying()
	{
		if (crackCount == 0 || crackCount > 3)
		{
			return false;
		}

		return this.currentState.Stages[crackCount-1].isPlaying;
	}
	
	void GenerateRewards()
	{
		// The egg yields the reward object, which then generates its own contents.
		finalItemReward = eggToCrack.GenerateReward();
		
		finalItemReward.GenerateReward();
	}
	
	int EggIndex(ItemTypeEgg egg)
	{
		int count = 0;
		// The position of the egg with the same Key in the library's egg list; this same index
		// selects from eggs and eggStates.
		foreach(ItemType item in MonoRSCSingleton<ItemLibrary, ItemLibrary.Creator>.Instance.Eggs)
		{
			if(item.Key == egg.Key)
			{
				return count;
			}
			count++;
		}
		
		throw new Exception("Egg not found");
	}
	
	void PlayAnim(AnimPlaying animToPlay)
	{
		
		// Plays the clip by name on the chosen egg and records it so LateUpdate knows what
		// follows.
		eggAnimation.Play(animations[(int)animToPlay].name);
	
		animPlaying = animToPlay;

	}
	
	/// <summary>
	/// Writes the fields in a fixed order that Unity_Deserialize reads back; arrays go out as a
	/// count followed by each element, and a null array is written as count 0.
	/// </summary>
	public override void Unity_Serialize() {
		if (this.eggs == null)
		{
			UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(0);
		}
		else
		{
			UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(this.eggs.Length);
			for (int i = 0; i < this.eggs.Length; i++)
			{
				UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(this.eggs[i]);
			}
		}
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(this.TapToCrackLabel);
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(this.TapToOpenLabel);
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(this.TapAgain);
		// A missing audio trigger is created empty first so it can write its own data inline.
		if (this.tapEggAudio == null)
		{
			this.tapEggAudio = new FabricAudioEventTrigger(null);
		}
		this.tapEggAudio.Unity_Serialize();
		if (this.eggCrackedAudio == null)
		{
			this.eggCrackedAudio = new FabricAudioEventTrigger(null);
		}
		this.eggCrackedAudio.Unity_Serialize();
		if (this.animations == null)
		{
			UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(0);
		}
		else
		{
			UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(this.animations.Length);
			for (int i = 0; i < this.animations.Length; i++)
			{
				UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(this.animations[i]);
			}
		}
		// Pads the stream after the trailing boolean.
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(this.cracked);
		UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
	}

	/// <summary>
	/// Must read in exactly the order Unity_Serialize wrote; a saved null array comes back as an
	/// empty array.
	/// </summary>
	public override void Unity_Deserialize() {
		this.eggs = new UnityEngine.Animation[UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32()];
		for (int i = 0; i < this.eggs.Length; i++)
		{
			this.eggs[i] = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as UnityEngine.Animation;
		}
		this.TapToCrackLabel = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as UILabel;
		this.TapToOpenLabel = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as UILabel;
		this.TapAgain = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as UILabel;
		if (this.tapEggAudio == null)
		{
			this.tapEggAudio = new FabricAudioEventTrigger(null);
		}
		this.tapEggAudio.Unity_Deserialize();
		if (this.eggCrackedAudio == null)
		{
			this.eggCrackedAudio = new FabricAudioEventTrigger(null);
		}
		this.eggCrackedAudio.Unity_Deserialize();
		this.animations = new UnityEngine.AnimationClip[UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32()];
		for (int i = 0; i < this.animations.Length; i++)
		{
			this.animations[i] = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as UnityEngine.AnimationClip;
		}
		this.cracked = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
		UnityEngine.Serialization.SerializedStateReader.Instance.Align();
	}

	/// <summary>
	/// Swaps each stored object reference for the instance the remapper maps it to; null references
	/// are left as they are.
	/// </summary>
	public override void Unity_RemapPPtrs() {
		if (this.eggs != null)
		{
			for (int i = 0; i < this.eggs.Length; i++)
			{
				this.eggs[i] = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.eggs[i]) as UnityEngine.Animation;
			}
		}
		if (this.TapToCrackLabel != null)
		{
			this.TapToCrackLabel = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.TapToCrackLabel) as UILabel;
		}
		if (this.TapToOpenLabel != null)
		{
			this.TapToOpenLabel = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.TapToOpenLabel) as UILabel;
		}
		if (this.TapAgain != null)
		{
			this.TapAgain = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.TapAgain) as UILabel;
		}
		if (this.tapEggAudio != null)
		{
			this.tapEggAudio.Unity_RemapPPtrs();
		}
		if (this.eggCrackedAudio != null)
		{
			this.eggCrackedAudio.Unity_RemapPPtrs();
		}
		if (this.animations != null)
		{
			for (int i = 0; i < this.animations.Length; i++)
			{
				this.animations[i] = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.animations[i]) as UnityEngine.AnimationClip;
			}
		}
	}
	/// <summary>
	/// Constructor that passes a native pointer to the base class.
	/// </summary>
	protected internal EggCracker(System.UIntPtr dummy) : base(dummy) {}
	/// <summary>
	/// Static accessors that cast the given object to EggCracker to get or set cracked.
	/// </summary>
	public static bool GetCracked(object instance) {
		return ((EggCracker)instance).cracked;
	}
	public static void SetCracked(object instance, bool value) {
		((EggCracker)instance).cracked = value;
	}
	/// <summary>
	/// Each Invoke wrapper turns a GC handle back into the instance and calls the matching method;
	/// void calls return -1.
	/// </summary>
	public static unsafe long InvokeAwake(long instance, long* args) {
		((EggCracker) WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Awake ();
		return -1L;
	}
	/// <summary>
	/// The first argument slot holds a handle to the egg, and the index is returned as a handle to
	/// the boxed int.
	/// </summary>
	public static unsafe long InvokeEggIndex(long instance, long* args) {
		return WinRTBridge.GCHandledObjects.ObjectToGCHandle (((EggCracker) WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).EggIndex ((ItemTypeEgg) WinRTBridge.GCHandledObjects.GCHandleToObject(*args)));
	}
	public static unsafe long InvokeGenerateRewards(long instance, long* args) {
		((EggCracker) WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).GenerateRewards ();
		return -1L;
	}
	public static unsafe long InvokeIsPlaying(long instance, long* args) {
		return WinRTBridge.GCHandledObjects.ObjectToGCHandle (((EggCracker) WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).IsPlaying ());
	}
	public static unsafe long InvokeLateUpdate(long instance, long* args) {
		((EggCracker) WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).LateUpdate ();
		return -1L;
	}
	public static unsafe long InvokeOnEnable(long instance, long* args) {
		((EggCracker) WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnEnable ();
		return -1L;
	}
	/// <summary>
	/// The first byte of the argument block is read as the press flag, nonzero meaning pressed.
	/// </summary>
	public static unsafe long InvokeOnPress(long instance, long* args) {
		((EggCracker) WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnPress (*((sbyte*) args) != 0);
		return -1L;
	}
	/// <summary>
	/// The first argument slot is read as an int and cast to AnimPlaying.
	/// </summary>
	public static unsafe long InvokePlayAnim(long instance, long* args) {
		((EggCracker) WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).PlayAnim ((EggCracker.AnimPlaying)(*((int*) args)));
		return -1L;
	}
	public static unsafe long InvokeUnityDeserialize(long instance, long* args) {
		((EggCracker) WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize ();
		return -1L;
	}
	public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args) {
		((EggCracker) WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs ();
		return -1L;
	}
	public static unsafe long InvokeUnitySerialize(long instance, long* args) {
		((EggCracker) WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize ();
		return -1L;
	}
	public static unsafe long InvokeUpdate(long instance, long* args) {
		((EggCracker) WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Update ();
		return -1L;
	}
}

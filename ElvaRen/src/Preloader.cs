/*
 * Plays a sequence of splash images as a state machine while the game's core components load, then
 * loads the first level. Awake registers the states and links each fade to the state that follows
 * it, and Start enters the first state. The three preload states run one per update: the first
 * sets up the materials and the starting tint, the second creates the core components, and the
 * third picks the first fade-in or shows the splash directly. Each splash loops for its duration
 * and loads at most one component per update, then fades out and moves to the next splash. After
 * the last splash it keeps loading until a level load is allowed, then loads the campaign level
 * and destroys itself once the core components exist.
 */
using UnityEngine;
using ElvaRen.Framework.Localization;
using ElvaRen.Framework;

public class Preloader : FSMMonoBehaviour
{
		/// <summary>
		/// Set in Awake; because it is static, it stays true after this object is destroyed.
		/// </summary>
		public static bool gameStartedThroughPreloader = false;	
		
		public SplashEntry[] splashes;
		
		public Color fadeOutColor = Color.black;
		public Color fadeInColor = Color.white;
		
		public Renderer fadeToBlackRenderer;
		private Material fadeToBlackMaterial;
		
		public Renderer splashRenderer;
		private Material splashMaterial;
		
		/// <summary>
		/// Goes past the end harmlessly, because currentSplash clamps it. With 3 splashes, an index
		/// of 5 reads entry 2.
		/// </summary>
		private int splashIndex;
				
		public AnimationCurve fadeInCurve;
		public float fadeInDuration;
		public float fadeOutDuration;
		
		public AnimationCurve fadeOutCurve;
		
		public bool DisableLoadingDuringSplashes;
		
		// whether to skip the first fade from black
		public bool skipFirstFadeFromBlack = true;
		
		// whether to skip the last fade from black for the last splash
		public bool skipLastFadeFromBlack = true;
		
	
		private SplashEntry currentSplash
		{
			get
			{
				return splashes[Mathf.Clamp(splashIndex, 0, splashes.Length-1)];
			}
		}		
		private FSMState firstFramePreload;
		private FSMState secondFramePreload;
		private FSMState thirdFramePreload;
	
		private FSMState changeSplash;
		private FSMState fadeIn;
		private FSMState loopingSplash;
		private FSMState fadeOut;
		
		private FSMState splashesDone;
	
		void Awake()
		{
			gameStartedThroughPreloader = true;
			
			firstFramePreload	= AddStateToList("firstFramePreload", FirstFramePreload);
			secondFramePreload	= AddStateToList("secondFramePreload",	SecondFramePreload);
			thirdFramePreload	= AddStateToList("thirdFramePreload",	ThirdFramePreload);
			
			fadeIn				= AddStateToList("fadeIn", 			FadeInUpdate);
			fadeOut				= AddStateToList("fadeOut", 			FadeOutUpdate);
			
			changeSplash		= AddStateToList("changeSplash",		ChangeSplashUpdate);
			loopingSplash		= AddStateToList("looping", 			LoopingUpdate);
			
			// Only splashesDone has an enter callback, which starts the level load exactly once.
			splashesDone		= AddStateToList("splashesDone", 		SplashedDoneUpdate, SplashesDoneEnter);
			
			fadeIn.stateDuration = fadeInDuration;
			// When fadeIn runs for fadeInDuration, its successor is loopingSplash. fadeOut hands
			// on to changeSplash, which closes the loop between splashes.
			fadeIn.nextState = loopingSplash;
			
			fadeOut.stateDuration = fadeOutDuration;
			fadeOut.nextState = changeSplash;
				
			MessageSystem.Send(new PreloaderMessages.PreloadingStarted());
		}
		
		// Use this for initialization
		void Start () 
		{
			OrganizeSceneHierachy.MoveToPermanentFrameworkFolder(gameObject);
			
			ChangeState(firstFramePreload);	
		}
		
	    protected override void OnEnable()
	    {
	        base.OnEnable();
	    }
        
		protected override void OnDisable()
	    {
	        base.OnDisable();
	    }
		
		protected override void OnDestroy()
		{
	        base.OnDestroy();
			// Releases the localized texture reference held for each splash entry.
			for (int i = 0; i < splashes.Length; ++i)
				Localizor.Instance.ReleaseTextureReference(splashes[i].texture.ElementID);
		}
		
		private void FirstFramePreload(float deltaTime)
		{
			// Reading Renderer.material gives this renderer its own material instance, so tint
			// changes do not alter the shared asset.
			fadeToBlackMaterial = fadeToBlackRenderer.material;
			
			if (splashMaterial == null)
			{
				splashMaterial = splashRenderer.material;
			}
			splashMaterial.SetTexture("_MainTex", splashes[0].texture.Texture);
		
			// The tint starts at fadeOutColor only when the first splash will fade in. Otherwise
			// it starts at fadeInColor, so the splash shows at once.
			if (skipFirstFadeFromBlack == false)
			{
				fadeToBlackMaterial.SetColor("_Color", fadeOutColor);
			}
			else
			{
				fadeToBlackMaterial.SetColor("_Color", fadeInColor);
			}
					
			splashIndex = 0;
			
			if (splashMaterial == null)
			{
				splashMaterial = splashRenderer.sharedMaterial;
			}
			splashMaterial.SetTexture("_MainTex", currentSplash.texture.Texture);
				
			ChangeState(secondFramePreload);
		}
		
		private void SecondFramePreload(float deltaTime)
		{
			// Core setup waits until the second update, after the first splash texture and tint
			// have been applied.
			Core.CreateCoreComponents(false);
			
			ChangeState(thirdFramePreload);
		}
		
		private void ThirdFramePreload(float deltaTime)
		{
			// Must agree with the starting tint chosen in FirstFramePreload.
			if (skipFirstFadeFromBlack == false)
			{
				ChangeState(fadeIn);
			}
			else
			{
				ChangeState(loopingSplash);
			}
		}
		
		// UPDATE METHODS
		private void ChangeSplashUpdate(float deltaTime)
		{		
			// Reached only after fadeOut, so the texture swap happens while the screen is at the
			// faded-out tint.
			splashIndex++;
			if (splashMaterial == null)
			{
				splashMaterial = splashRenderer.sharedMaterial;
			}
			splashMaterial.SetTexture("_MainTex", currentSplash.texture.Texture);
			
			ChangeState(fadeIn);			
		}
	
		private void FadeInUpdate(float deltaTime)
		{			
			float t = fadeInCurve.Evaluate(stateFraction);
			// Both fades lerp from fadeOutColor to fadeInColor, so fadeOutCurve must fall toward 0
			// to darken. For example, t = 0.25 gives a colour a quarter of the way to fadeInColor.
			Color c = Color.Lerp(fadeOutColor, fadeInColor, t);
			fadeToBlackMaterial.SetColor("_Color", c);
		}
		
		private void FadeOutUpdate(float deltaTime)
		{
			float t = fadeOutCurve.Evaluate(stateFraction);
			Color c = Color.Lerp(fadeOutColor, fadeInColor, t);
			fadeToBlackMaterial.SetColor("_Color", c);
		}
		
		private void LoopingUpdate(float deltaTime)
		{			
			// stateTime restarts with each state, so the splash duration counts only the looping
			// time, not the fades.
			if (stateTime >= currentSplash.duration)
			{
				if (splashIndex < splashes.Length - 1)
				{
					ChangeState(fadeOut);
				}
				else
				{
					if(Core.AllowLevelLoad == true)
					{
						if (skipLastFadeFromBlack == true)
						{
							ChangeState(splashesDone);						
						}
						else
						{
							// This overrides fadeOut's default successor so that it ends in
							// splashesDone instead of changing splash.
							ChangeState(fadeOut, fadeOutDuration, splashesDone);
						}					
					}
					else
					{					
						// On the last splash, it stays in this state and loads one component per
						// update until Core.AllowLevelLoad becomes true.
						Core.LoadNextComponent();
					}
				}
			}
			else
			{
				// Caps loading at one component per update while a splash is showing; no loading
				// happens when DisableLoadingDuringSplashes is set.
				int maxSteps = 1;
		
				while ((Core.coreComponentsBeingCreated && !Core.coreComponentsCreated) &&	 
						DisableLoadingDuringSplashes == false && Core.PreLevelLoadComponentsLeft > 0 && maxSteps > 0)
				{
					--maxSteps;
					Core.LoadNextComponent();
				}
			}
			
		}
		
		void SplashesDoneEnter()
		{			
			LoadFirstScene();
		}		
	
		void SplashedDoneUpdate(float deltaTime)
		{			
			// Keeps polling every update, and destroys the object only after the core components
			// report being created.
			if (Core.coreComponentsCreated)
				Destroy(gameObject);
		}		
		
		private void LoadFirstScene()
		{
			// The level to load is the campaignAsset of the LevelDatabase singleton.
			Core.LoadLevel(MonoRSCSingleton<LevelDatabase, LevelDatabase.Creator>.Instance.campaignAsset);
		}
}

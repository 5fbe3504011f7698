/*
 * Drives a loading screen from level messages: a progress slider, a flavour message, and either a
 * first-run splash with timed intro images or an infographic for returning players. Start
 * registers handlers for start, progress, transition-in, transition-out and transition-done
 * messages, and every progress value passes through UpdateProgress, which chooses the splash or
 * infographic view from the save game's pitstop flag. Serialization writes the fields in a fixed
 * order that deserialization must read back in the same order. The static Invoke methods turn a GC
 * handle back into the instance and call the matching method.
 */
using System;
using UnityEngine;
using ElvaRen.Framework;
using static ElvaRen.Messages.Tentacles2Touch.LevelMessages;
using ElvaRen.Framework.Localization;
using UnityEngine.Serialization;

namespace ElvaRen.Tentacles2Touch{
	/// <summary>
	/// Owns the loading UI; every visibility change of the loading group, tap-to-continue group,
	/// flavour message and subtitle happens in the message handlers below.
	/// </summary>
	public class LoadingProgressBar : MonoBehaviour, IUnitySerializable{
		public UISlider progressSlider;
		public GameObject loadingGroup;
		public GameObject tapToContinueGroup;
		public UIRoot uiRoot;
		public UILocalizedLabel loadingMessage;
		
		public UILocalizedLabel firstRunSubtitleLabel;
		
		/// <summary>
		/// UpdateProgress scans this from last to first and uses the first entry whose
		/// loadingFractionStart is at or below the curve output, so starts should rise with the
		/// index for later entries to replace earlier ones.
		/// </summary>
		public LoadingScreenEntry[] firstRunIntroMaterials;
		
		public Material infographicMaterial;
		public Renderer infographicRenderer;
		public GameObject[] infographicGOs;
		public GameObject[] logoSplashGOs;
		
		/// <summary>
		/// Maps raw progress 0..1 to the slider value, and that mapped value also picks the intro
		/// entry; with the default linear curve a finished load shows 0.98, not a full bar.
		/// </summary>
		public AnimationCurve progressToSliderCurve = AnimationCurve.Linear(0,0,1,0.98f);
		
		public LoadingProgressBar(){
		}
		
		/// <summary>
		/// Handle-based constructor that passes the native pointer on to the base class.
		/// </summary>
		protected internal LoadingProgressBar(UIntPtr dummy) : base(dummy){
		}
		
		/// <summary>
		/// Subscribes all five handlers, then shows the loading group with the message hidden and
		/// draws progress 0 so the correct splash or infographic is visible before any progress
		/// message arrives.
		/// </summary>
		private void Start(){
			MessageSystem.Register<LoadingProgress>(OnUpdateProgress);
			MessageSystem.Register<LoadingStarted>(LoadingStarted);
			MessageSystem.Register<TransitionInStarted>(OnTransitionInStart);
			MessageSystem.Register<TransitionOut>(OnTransitionOut);
			MessageSystem.Register<LoadingInTransitionDone>(LoadingInTransitionDone);
			loadingGroup.SetActive(true);
			tapToContinueGroup.SetActive(false);
			loadingMessage.gameObject.SetActive(false);
			
			UpdateProgress(0);
		}
		
		/// <summary>
		/// A new transition-in hides the flavour message and resets the visuals to zero progress.
		/// </summary>
		private void OnTransitionInStart(TransitionInStarted message){
			loadingMessage.gameObject.SetActive(false);
			UpdateProgress(0);
		}
		
		/// <summary>
		/// Resets the screen at the start of a load; the flavour message is always assigned but
		/// only shown once the player has been in the pitstop.
		/// </summary>
		private void LoadingStarted(LoadingStarted message){
			progressSlider.value = 0;
			loadingGroup.SetActive(true);
			
			uiRoot.gameObject.SetActive(true);
			tapToContinueGroup.SetActive(false);
			
			// The integer overload of Random.Range excludes its upper bound, so any index from 0
			// to Length - 1 can be chosen; the flavour text array needs at least one entry.
			loadingMessage.LocalizedString = TweakableData.Instance.loadingFlavourTexts[UnityEngine.Random.Range(0, TweakableData.Instance.loadingFlavourTexts.Length)];
			
			if (MonoSingleton<SessionHandler>.Instance.SaveGame.HasBeenInPitstop){
				loadingMessage.gameObject.SetActive(true);
			}else{
				loadingMessage.gameObject.SetActive(false);
			}
		}
		
		private void OnUpdateProgress(LoadingProgress message){
			UpdateProgress(message.Progress);
		}
		
		/// <summary>
		/// Sets the slider and the splash or infographic visuals for one progress value, and always
		/// ends with the loading group shown and tap-to-continue hidden.
		/// </summary>
		private void UpdateProgress(float progress){
			// Example: with the default curve, progress 0.5 becomes 0.49, and that value goes both
			// to the slider and into the intro entry test.
			var sliderProgress = progressToSliderCurve.Evaluate(progress);
			if (!MonoSingleton<SessionHandler>.Instance.SaveGame.HasBeenInPitstop){
				for (int i = 0; i < logoSplashGOs.Length; ++i)
					logoSplashGOs[i].SetActive(true);
				for (int i = 0; i < infographicGOs.Length; ++i)
					infographicGOs[i].SetActive(false);
				
				// Shown up front so it stays visible when no entry matches; a matching entry may
				// hide it again.
				firstRunSubtitleLabel.gameObject.SetActive(true);
				
				// Example: starts 0, 0.3 and 0.6 with a slider value of 0.49 skip index 2 and stop
				// at index 1. If none match, the renderer keeps its last material.
				for (int i = firstRunIntroMaterials.Length - 1; i >= 0 ; --i){
					if (sliderProgress >= firstRunIntroMaterials[i].loadingFractionStart){
						// An entry with no subtitle hides the label rather than keeping the text
						// from an earlier entry.
						if (firstRunIntroMaterials[i].subtitle != null){
							firstRunSubtitleLabel.gameObject.SetActive(true);
							firstRunSubtitleLabel.LocalizedString = firstRunIntroMaterials[i].subtitle;
						}else{
							firstRunSubtitleLabel.gameObject.SetActive(false);
						}
						// The material is assigned first, and then the entry's localized texture
						// is set on the renderer's material.
						infographicRenderer.material = firstRunIntroMaterials[i].material;
						infographicRenderer.material.SetTexture(0, firstRunIntroMaterials[i].texture.Texture);
						break;
					}
				}
			}else{
				// Returning players get the infographic objects and the shared infographic
				// material, and never the subtitle.
				for (int i = 0; i < logoSplashGOs.Length; ++i)
					logoSplashGOs[i].SetActive(false);
				for (int i = 0; i < infographicGOs.Length; ++i)
					infographicGOs[i].SetActive(true);
				
				firstRunSubtitleLabel.gameObject.SetActive(false);
				infographicRenderer.material = infographicMaterial;
			}
			progressSlider.value = sliderProgress;
			loadingGroup.SetActive(true);
			tapToContinueGroup.SetActive(false);
		}
		
		private void OnTransitionOut(TransitionOut message){
			tapToContinueGroup.SetActive(false);
		}
		
		private void LoadingInTransitionDone(LoadingInTransitionDone message){
			loadingGroup.SetActive(false);
			tapToContinueGroup.SetActive(true);
		}
		
		/// <summary>
		/// Writes every field in the exact order Unity_Deserialize reads them; reordering or adding
		/// a field on one side only shifts every value read after it.
		/// </summary>
		public override void Unity_Serialize(){
			SerializedStateWriter.Instance.WriteUnityEngineObject(progressSlider);
			SerializedStateWriter.Instance.WriteUnityEngineObject(loadingGroup);
			SerializedStateWriter.Instance.WriteUnityEngineObject(tapToContinueGroup);
			SerializedStateWriter.Instance.WriteUnityEngineObject(uiRoot);
			SerializedStateWriter.Instance.WriteUnityEngineObject(loadingMessage);
			SerializedStateWriter.Instance.WriteUnityEngineObject(firstRunSubtitleLabel);
			// Each array is written as a count followed by its items, and a null array is written
			// as count 0 so the reader still finds a count.
			if (firstRunIntroMaterials != null){
				SerializedStateWriter.Instance.WriteInt32(firstRunIntroMaterials.Length);
				for (int i = 0; i < firstRunIntroMaterials.Length ; i++){
					if (firstRunIntroMaterials[i] != null){
						firstRunIntroMaterials[i].Unity_Serialize();
					}else{
						// A null entry is written as a default entry so the number of items
						// written still matches the count.
						LoadingScreenEntry temp = new LoadingScreenEntry();
						temp.Unity_Serialize();
					}
				}
			}else{
				SerializedStateWriter.Instance.WriteInt32(0);
			}
			SerializedStateWriter.Instance.WriteUnityEngineObject(infographicMaterial);
			SerializedStateWriter.Instance.WriteUnityEngineObject(infographicRenderer);
			if (infographicGOs != null){
				SerializedStateWriter.Instance.WriteInt32(infographicGOs.Length);
				for (int i = 0; i < infographicGOs.Length ; i++){
					SerializedStateWriter.Instance.WriteUnityEngineObject(infographicGOs[i]);
				}
			}else{
				SerializedStateWriter.Instance.WriteInt32(0);
			}
			if (logoSplashGOs != null){
				SerializedStateWriter.Instance.WriteInt32(logoSplashGOs.Length);
				for (int i = 0; i < logoSplashGOs.Length ; i++){
					SerializedStateWriter.Instance.WriteUnityEngineObject(logoSplashGOs[i]);
				}
			}else{
				SerializedStateWriter.Instance.WriteInt32(0);
			}
			SerializedStateWriter.Instance.WriteAnimationCurve(progressToSliderCurve);
		}
		
		/// <summary>
		/// Reads fields back in write order; arrays are always rebuilt at the stored length, so
		/// after this none of them is null, even when the stored length is 0.
		/// </summary>
		public override void Unity_Deserialize(){
			progressSlider = SerializedStateReader.Instance.ReadUnityEngineObject() as UISlider ;
			loadingGroup = SerializedStateReader.Instance.ReadUnityEngineObject() as GameObject ;
			tapToContinueGroup = SerializedStateReader.Instance.ReadUnityEngineObject() as GameObject ;
			uiRoot = SerializedStateReader.Instance.ReadUnityEngineObject() as UIRoot ;
			loadingMessage = SerializedStateReader.Instance.ReadUnityEngineObject() as UILocalizedLabel ;
			firstRunSubtitleLabel = SerializedStateReader.Instance.ReadUnityEngineObject() as UILocalizedLabel ;
			// Each entry is created fresh and then fills itself by reading from the shared reader,
			// which keeps the stream position in step.
			firstRunIntroMaterials = new LoadingScreenEntry[SerializedStateReader.Instance.ReadInt32()];
			for (int i = 0 ; i < firstRunIntroMaterials.Length ; i++){
				firstRunIntroMaterials[i] = new LoadingScreenEntry();
				firstRunIntroMaterials[i].Unity_Deserialize();
			}
			infographicMaterial = SerializedStateReader.Instance.ReadUnityEngineObject() as Material ;
			infographicRenderer = SerializedStateReader.Instance.ReadUnityEngineObject() as Renderer ;
			infographicGOs = new GameObject[SerializedStateReader.Instance.ReadInt32()];
			for (int i = 0 ; i < infographicGOs.Length ; i++){
				infographicGOs[i] = SerializedStateReader.Instance.ReadUnityEngineObject() as GameObject ;
			}
			logoSplashGOs = new GameObject[SerializedStateReader.Instance.ReadInt32()];
			for (int i = 0 ; i < logoSplashGOs.Length ; i++){
				logoSplashGOs[i] = SerializedStateReader.Instance.ReadUnityEngineObject() as GameObject ;
			}
			progressToSliderCurve = SerializedStateReader.Instance.ReadAnimationCurve() as AnimationCurve ;
		}
		
		/// <summary>
		/// Swaps each object reference for its replacement from the remapper; single fields are
		/// skipped when null, and intro entries remap their own references.
		/// </summary>
		public override void Unity_RemapPPtrs(){
			if (progressSlider != null){
				progressSlider = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(progressSlider) as UISlider;
			}
			if (loadingGroup != null){
				loadingGroup = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(loadingGroup) as GameObject;
			}
			if (tapToContinueGroup != null){
				tapToContinueGroup = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(tapToContinueGroup) as GameObject;
			}
			if (uiRoot != null){
				uiRoot = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(uiRoot) as UIRoot;
			}
			if (loadingMessage != null){
				loadingMessage = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(loadingMessage) as UILocalizedLabel;
			}
			if (firstRunSubtitleLabel != null){
				firstRunSubtitleLabel = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(firstRunSubtitleLabel) as UILocalizedLabel;
			}
			if (firstRunIntroMaterials != null){
				for (int i = 0; i < firstRunIntroMaterials.Length ; i++){
					if (firstRunIntroMaterials[i] != null){
						firstRunIntroMaterials[i].Unity_RemapPPtrs();
					}
				}
			}
			if (infographicMaterial != null){
				infographicMaterial = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(infographicMaterial) as Material;
			}
			if (infographicRenderer != null){
				infographicRenderer = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(infographicRenderer) as Renderer;
			}
			// Array elements are passed to the remapper without a null check, unlike the single
			// fields above.
			if (infographicGOs != null){
				for (int i = 0; i < infographicGOs.Length ; i++){
					infographicGOs[i] = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(infographicGOs[i]) as GameObject;
				}
			}
			if (logoSplashGOs != null){
				for (int i = 0; i < logoSplashGOs.Length ; i++){
					logoSplashGOs[i] = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(logoSplashGOs[i]) as GameObject;
				}
			}
		}
		
		/// <summary>
		/// Bridge entry points: each turns the instance handle back into the component, calls the
		/// method, and returns -1. Message arguments arrive as a handle in the first args slot.
		/// </summary>
		public static unsafe long InvokeLoadingInTransitionDone(long instance, long* args){
			((LoadingProgressBar)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).LoadingInTransitionDone((LoadingInTransitionDone)WinRTBridge.GCHandledObjects.GCHandleToObject(*args));
			return -1;
		}
		
		public static unsafe long InvokeLoadingStarted(long instance, long* args){
			((LoadingProgressBar)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).LoadingStarted((LoadingStarted)WinRTBridge.GCHandledObjects.GCHandleToObject(*args));
			return -1;
		}
		
		public static unsafe long InvokeOnTransitionInStart(long instance, long* args){
			((LoadingProgressBar)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnTransitionInStart((TransitionInStarted)WinRTBridge.GCHandledObjects.GCHandleToObject(*args));
			return -1;
		}
		
		public static unsafe long InvokeOnTransitionOut(long instance, long* args){
			((LoadingProgressBar)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnTransitionOut((TransitionOut)WinRTBridge.GCHandledObjects.GCHandleToObject(*args));
			return -1;
		}
		
		public static unsafe long InvokeOnUpdateProgress(long instance, long* args){
			((LoadingProgressBar)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).OnUpdateProgress((LoadingProgress)WinRTBridge.GCHandledObjects.GCHandleToObject(*args));
			return -1;
		}
		
		public static unsafe long InvokeStart(long instance, long* args){
			((LoadingProgressBar)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Start();
			return -1;
		}
		
		public static unsafe long InvokeUnityDeserialize(long instance, long* args){
			((LoadingProgressBar)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
			return -1;
		}
		
		public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args){
			((LoadingProgressBar)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
			return -1;
		}
		
		public static unsafe long InvokeUnitySerialize(long instance, long* args){
			((LoadingProgressBar)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
			return -1;
		}
		
		/// <summary>
		/// Here the first args slot holds the float progress value itself, not a handle.
		/// </summary>
		public static unsafe long InvokeUpdateProgress(long instance, long* args){
			((LoadingProgressBar)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).UpdateProgress(*(float*)args);
			return -1;
		}
	}
}

/// <summary>
/// One first-run intro step: the material and localized texture for the infographic renderer, an
/// optional subtitle, and the mapped progress at which the step begins.
/// </summary>
[Serializable]
public class LoadingScreenEntry : IUnitySerializable{
	public Material material;
	public LocalizedTexture texture;
	public LocalizedString subtitle;
	/// <summary>
	/// Compared with the curve output, not with raw progress.
	/// </summary>
	public float loadingFractionStart;
	
	public LoadingScreenEntry(){
	}
	
	protected internal LoadingScreenEntry(UIntPtr dummy){
	}
	
	/// <summary>
	/// Null texture or subtitle fields are replaced with new instances before writing, so this
	/// changes the object; the write order is material, texture, subtitle, start.
	/// </summary>
	public virtual void Unity_Serialize(){
		SerializedStateWriter.Instance.WriteUnityEngineObject(material);
		if (texture == null){
			texture = new LocalizedTexture();
		}
		texture.Unity_Serialize();
		if (subtitle == null){
			subtitle = new LocalizedString();
		}
		subtitle.Unity_Serialize();
		SerializedStateWriter.Instance.WriteSingle(loadingFractionStart);
	}
	
	/// <summary>
	/// Reads in the same order as Unity_Serialize, and creates missing sub-objects first so they
	/// can read their own data from the stream.
	/// </summary>
	public virtual void Unity_Deserialize(){
		material = SerializedStateReader.Instance.ReadUnityEngineObject() as Material ;
		if (texture == null){
			texture = new LocalizedTexture();
		}
		texture.Unity_Deserialize();
		if (subtitle == null){
			subtitle = new LocalizedString();
		}
		subtitle.Unity_Deserialize();
		loadingFractionStart = SerializedStateReader.Instance.ReadSingle();
	}
	
	public virtual void Unity_RemapPPtrs(){
		if (material != null){
			material = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(material) as Material;
		}
		if (texture != null){
			texture.Unity_RemapPPtrs();
		}
		if (subtitle != null){
			subtitle.Unity_RemapPPtrs();
		}
	}
	
	public static unsafe long InvokeUnityDeserialize(long instance, long* args){
		((LoadingScreenEntry)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
		return -1;
	}
	
	public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args){
		((LoadingScreenEntry)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
		return -1;
	}
	
	public static unsafe long InvokeUnitySerialize(long instance, long* args){
		((LoadingScreenEntry)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
		return -1;
	}
}

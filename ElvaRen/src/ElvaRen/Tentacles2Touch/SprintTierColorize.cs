/*
 * Tints two sets of sprites with a tier's main and secondary colors, either following the current
 * tier through NewTierReached messages and on enable, or when a caller passes a tier to
 * UpdateWidget.
 */
using UnityEngine;
using static ElvaRen.Messages.Tentacles2Touch.LevelMessages;
using ElvaRen.Framework;

namespace ElvaRen.Tentacles2Touch
{
	public class SprintTierColorize : MonoBehaviour
	{
		protected internal SprintTierColorize(System.UIntPtr dummy) : base(dummy) { }
		public UISprite[] MainColorSprites;
		public UISprite[] SecondaryColorSprites;
		/// <summary>
		/// Read in Awake to decide whether to subscribe; clearing it later still makes OnNewTier
		/// and OnEnable skip their updates.
		/// </summary>
		public bool UseCurrentTier = true;
		
		private void Awake()
		{
			if(UseCurrentTier)
			{
				MessageSystem.Register<NewTierReached>(OnNewTier, gameObject);
			}
		}
		
		private void OnNewTier(NewTierReached message)
		{
			if(!UseCurrentTier)
			{
				return;
			}
			UpdateWidget(message.Tier);
		}
		
		private void OnEnable()
		{
			if(UseCurrentTier)
			{	
				// Calls the internal version because UpdateWidget toggles the object off and on,
				// which would call OnEnable again.
				UpdateWidgetInternal(SprintTier.CurrentTier);
			}
		}
		
		public void UpdateWidget(SprintTier tier)
		{
			UpdateWidgetInternal(tier);
			
			
			//we need this hack to get the labels to wordwrap after updating the font color properly.
			gameObject.SetActive(false);
			gameObject.SetActive(true);
		}
		
		/// <summary>
		/// A null tier leaves every sprite unchanged; each array entry is dereferenced, so none may
		/// be null.
		/// </summary>
		private void UpdateWidgetInternal(SprintTier tier)
		{
			if(tier == null)
			{
				return;	
			}
			
			for (int index = 0; index < MainColorSprites.Length; index++)
			{
				MainColorSprites[index].color = tier.MainColor;
			}
			
			for (int index = 0; index < SecondaryColorSprites.Length; index++)
			{
				SecondaryColorSprites[index].color = tier.SecondaryColor;
			}
		}
	}
}

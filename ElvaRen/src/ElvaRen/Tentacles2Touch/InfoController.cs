/*
 * Shows queued info and two-choice dialogues one at a time in a single animated panel. Requests
 * arriving through MessageSystem are wrapped in InfoMessage values and queued, and the dialogue on
 * screen is the head of the queue until one of its buttons is pressed. Only a request that arrives
 * while the queue is empty opens the panel directly. Every later request waits until a button
 * handler dequeues the current one and the panel's close-end event calls ShowInfo for the next.
 */
using UnityEngine;
using ElvaRen.Framework;
using ElvaRen.Framework.Localization;
using ElvaRen.Messages.Tentacles2Touch;
using ElvaRen.Messages.Tentacles2Touch.SessionMessages;
using ElvaRen.Messages.Tentacles2Touch.SocialMessages;
using ElvaRen.Messages.Tentacles2Touch.UIMessages;
using System;
using System.Collections.Generic;

namespace ElvaRen.Tentacles2Touch
{
	public class InfoController : MonoBehaviour
	{
		protected internal InfoController(System.UIntPtr dummy) : base(dummy) { }

		[SerializeField]
		protected AnimatedPanel _panel = null;
		
		[SerializeField]
		protected UILabel _messageLabel = null;
		[SerializeField]
		protected UILabel _okLabelInfo = null;
		[SerializeField]
		protected UILabel _okLabelChoiceA = null;
		[SerializeField]
		protected UILabel _okLabelChoiceB = null;
		
		[SerializeField]
		protected UIButton _okButtonInfo = null;
		[SerializeField]
		protected UIButton _okButtonChoiceA = null;
		[SerializeField]
		protected UIButton _okButtonChoiceB = null;
		
		[SerializeField]
		protected GameObject _infoButtons = null;
		[SerializeField]
		protected GameObject _choiceButtons = null;
		
		
		[SerializeField]
		protected GameObject _normalMode = null;
		[SerializeField]
		protected GameObject _festiveMode = null;
		
		[SerializeField]
		protected UILabel _festiveTitle = null;
		[SerializeField]
		protected UILabel _festiveText = null;
		
		[SerializeField]
		protected UIScrollView _scrollView = null;
		
		
		/// <summary>
		/// Pending dialogues in arrival order; the front entry is the one being displayed, so only
		/// the button handlers remove it.
		/// </summary>
		private readonly Queue<InfoMessage> messages = new Queue<InfoMessage>();
		 
		/// <summary>
		/// The close-end subscription is what advances the queue to the next dialogue after each
		/// answer.
		/// </summary>
		private void Start()
		{
			MessageSystem.Register <ShowInfoDialouge>(QueueInfo, this);
			MessageSystem.Register<ShowChoiceDialouge>(QueueChoice, this);
			
			EventDelegate.Add(_okButtonInfo.onClick, OkSelected);
			EventDelegate.Add(_okButtonChoiceA.onClick, ChoiceASelected);
			EventDelegate.Add(_okButtonChoiceB.onClick, ChoiceBSelected);
			
			_panel.CloseImmidiate();
			_panel.CloseEndEvent += OnPanelClosed;
		}
		
		
		
		/// <summary>
		/// A count of 1 after enqueueing means nothing was showing, so the panel opens now; e.g.
		/// three requests in a row: the first opens, the second and third appear after successive
		/// closes.
		/// </summary>
		private void QueueChoice(ShowChoiceDialouge message)
		{
			messages.Enqueue(new InfoMessage(message));
			
			if(messages.Count == 1)
			{
				ShowInfo();
			}
		}
		
		private void QueueInfo(ShowInfoDialouge message)
		{
			messages.Enqueue(new InfoMessage(message));
			
			if(messages.Count == 1)
			{
				ShowInfo();
			}
		}
		
		/// <summary>
		/// Renders the front message without removing it. The festive layout shows title and text,
		/// but the normal layout shows only the message, so a Title is dropped outside festive
		/// mode; null strings become empty labels.
		/// </summary>
		private void ShowInfo()
		{
			var currentInfo = messages.Peek();
		
			
			_festiveMode.SetActive(currentInfo.FestiveMode);
			_normalMode.SetActive(!currentInfo.FestiveMode);
			
			if(currentInfo.FestiveMode)
			{
				_festiveTitle.text = currentInfo.Title != null ? currentInfo.Title.Text : string.Empty;
				_festiveText.text = currentInfo.Message != null ? currentInfo.Message.Text : string.Empty;	
			}
			else
			{
				_messageLabel.text = currentInfo.Message != null ? currentInfo.Message.Text : string.Empty;
			}
			
			
			// ChoiceA labels the left choice button or, with no ChoiceB, the single OK button.
			_infoButtons.SetActive(!currentInfo.HasChoice);
			_choiceButtons.SetActive(currentInfo.HasChoice);
			
			if(currentInfo.HasChoice)
			{
				_okLabelChoiceA.text = currentInfo.ChoiceA != null ? currentInfo.ChoiceA.Text : string.Empty;
				_okLabelChoiceB.text = currentInfo.ChoiceB != null ? currentInfo.ChoiceB.Text : string.Empty;
			}
			else
			{
				_okLabelInfo.text = currentInfo.ChoiceA != null ? currentInfo.ChoiceA.Text : string.Empty;
			}
			
			
			_panel.Open();
			
			
			// Reset on every open so a message does not inherit the previous message's scroll
			// offset.
			_scrollView.ResetPosition();
		}
		
		/// <summary>
		/// The IsOpen check ignores presses once the panel has started closing, so one press cannot
		/// dequeue two messages.
		/// </summary>
		private void OkSelected()
		{
			if(_panel.IsOpen)
			{
				var message = messages.Dequeue();
			
				if(message.ChoiceACallback != null) message.ChoiceACallback();
				
				_panel.Close();
			}
		}
		
		private void ChoiceASelected()
		{
			if(_panel.IsOpen)
			{
				// Dequeuing only after the callback keeps the queue non-empty while it runs, so a
				// dialogue queued from inside the callback waits for OnPanelClosed instead of
				// opening at once.
				var message = messages.Peek();
				
				if(message.ChoiceACallback != null) message.ChoiceACallback();
				
				messages.Dequeue();
				
				_panel.Close();
			}
		}
		
		private void ChoiceBSelected()
		{
			if(_panel.IsOpen)
			{
				var message = messages.Peek();
				
				if(message.ChoiceBCallback != null) message.ChoiceBCallback();
				
				messages.Dequeue();
				
				_panel.Close();
			}
		}
		
		/// <summary>
		/// The answered message is already dequeued here, so the new front, if any, is shown.
		/// </summary>
		private void OnPanelClosed()
		{
			if(messages.Count > 0) ShowInfo();
		}
	
	
		/// <summary>
		/// Common form of both request types; HasChoice is false exactly when ChoiceB is null,
		/// which every info request produces.
		/// </summary>
		private struct InfoMessage
		{
			public readonly LocalizedString Title;
			public readonly LocalizedString Message;
			public readonly LocalizedString ChoiceA;
			public readonly LocalizedString ChoiceB;
			
			public readonly Action ChoiceACallback;
			public readonly Action ChoiceBCallback;
			
			public readonly bool FestiveMode;
			
			
			public InfoMessage(ShowInfoDialouge message)
			{
				this.Title = message.Title;
				this.Message = message.Message;
				this.ChoiceA = message.ButtonText;
				this.ChoiceACallback = message.Callback;
				this.FestiveMode = message.IsFestive;
				
				this.ChoiceB = null;
				this.ChoiceBCallback = null;
			}
			
			/// <summary>
			/// Choice dialogues never use the festive layout, so their title is not shown; a choice
			/// request whose ChoiceB is null is displayed as a single-button dialogue.
			/// </summary>
			public InfoMessage(ShowChoiceDialouge message)
			{
				this.Title = LocalizedString.Empty;
				this.Message = message.Message;
				this.ChoiceA = message.ChoiceA;
				this.ChoiceB = message.ChoiceB;
				this.ChoiceACallback = message.ChoiceACallback;
				this.ChoiceBCallback = message.ChoiceBCallback;
				this.FestiveMode = false;
			}
		
			public bool HasChoice
			{
				get
				{
					return this.ChoiceB != null;
				}
			}
		}
	
	}
}

/*
 * Shows queued shopkeeper messages one at a time in a single speech bubble in the pitstop.
 * Messages arrive as InPitstopMessage on the bus. When the shop shuffle finishes, the next tip
 * from the ordered tip list is added if the queue is empty, and then the queue pops. Each bubble
 * closes after _messageDuration seconds of unscaled time, and when its close ends the next message
 * pops. Leaving the pitstop empties the queue and closes the bubble without popping.
 */
using System.Collections.Generic;
using ElvaRen.Messages.Tentacles2Touch;
using UIMessages = ElvaRen.Messages.Tentacles2Touch.UIMessages;
using ElvaRen.Framework;
using UnityEngine;

public class InPitstopInfoQueue : MonoBehaviour
{
	public InPitstopInfoQueue()
	{
	}

	protected internal InPitstopInfoQueue(System.UIntPtr dummy) : base(dummy)
	{
	}

	[SerializeField]
	protected UICachedPanel _speechbubble;
	[SerializeField]
	protected UILabel _messageText;
	[SerializeField]
	protected float _messageDuration = 0.0f;

	/// <summary>
	/// The front element is shown next. A non-null _currentMessagePanel means a bubble is open, and
	/// a time of -1 means no timer is running.
	/// </summary>
	private List<InPitstopInfo.InPitstopMessage> _enterShopQueue = new List<InPitstopInfo.InPitstopMessage>();
	private UICachedPanel _currentMessagePanel;
	private float _currentMessageTime = 0.0f;
	
	void Awake()
	{
		// Registered with gameObject as owner, so the bus drops the handlers when it is destroyed.
		MessageSystem.Register<UIMessages.OnShopShuffleDone>( OnShopShuffleDone, gameObject );
		MessageSystem.Register<UIMessages.OnEnterPitstopMainMenu>( EnterPitstopMainMenu, gameObject );
		MessageSystem.Register<InPitstopInfo.InPitstopMessage>( OnNewInfoMessage, gameObject );
		MessageSystem.Register<LevelMessages.ExitPitStop>( OnExitPitstop, gameObject );
		MessageSystem.Register<LevelMessages.ExitFirstPitStop>( OnExitFirstPitStop, gameObject );
	}

	void OnDisable()
	{
		// Hides the bubble directly without Close, so no close-end event fires and nothing pops.
		_speechbubble.gameObject.SetActive( false );
	}

	private void OnExitPitstop( LevelMessages.ExitPitStop message )
	{
		CloseAndClearQueue();
	}

	private void OnExitFirstPitStop( LevelMessages.ExitFirstPitStop message )
	{
		CloseAndClearQueue();
	}

	private void CloseAndClearQueue()
	{
		_enterShopQueue.Clear();
		if ( _currentMessagePanel != null )
		{
			// Unsubscribing before Close stops OnCloseMessageEnd from popping another message
			// after the clear.
			_currentMessagePanel.CloseEndEvent -= OnCloseMessageEnd;
			_currentMessagePanel.Close();
		}
		_currentMessagePanel = null;
		_currentMessageTime = -1;
	}
	
	void EnterPitstopMainMenu( UIMessages.OnEnterPitstopMainMenu message )
	{
		// Pops one message allowed outside the shop, then drops the rest.
		PopFromQueue( false );
		_enterShopQueue.Clear();
	}

	private void OnShopShuffleDone( UIMessages.OnShopShuffleDone message )
	{
		if ( _enterShopQueue.Count == 0 )
		{	// Out of messages for enter shop, add new Tips
			AddNextTip();
		}
		PopFromQueue( true );
	}
	
	private void AddNextTip()
	{
		// CurrentTip is saved progress; once it reaches the array length, no more tips are added.
		if ( SessionHandler.Instance.SaveGame.CurrentTip < TweakableData.Instance.inPitstopTipsInOrderMessages.Length )
		{
			OnNewInfoMessage( new InPitstopInfo.InPitstopMessage( TweakableData.Instance.inPitstopTipsInOrderMessages[SessionHandler.Instance.SaveGame.CurrentTip] ) );
			SessionHandler.Instance.SaveGame.CurrentTip++;
		}
	}

	void Update()
	{
		// The -1 check stops the timer from closing the same bubble again while its close is
		// running.
		if ( _currentMessagePanel != null && _currentMessageTime != -1 )
		{
			_currentMessageTime += TimeUtils.deltaTimeIgnoreTimescale;
			if ( _currentMessageTime > _messageDuration )
			{
				CloseCurrent();
			}
		}
	}

	void CloseCurrent()
	{
		if ( _currentMessagePanel != null )
		{
			_currentMessageTime = -1;
			_currentMessagePanel.CloseEndEvent += OnCloseMessageEnd;
			_currentMessagePanel.Close();
		}
	}

	void OnCloseMessageEnd()
	{
		if ( _currentMessagePanel != null )
		{
			_currentMessagePanel.CloseEndEvent -= OnCloseMessageEnd;
			_currentMessagePanel = null;
		}
		PopFromQueue( false );
	}

	void OnNewInfoMessage( InPitstopInfo.InPitstopMessage infoMessage )
	{
		// 99 empties the queue and makes this message next; an open bubble closes first and
		// OnCloseMessageEnd pops it.
		if ( infoMessage.Priority == 99 )
		{	// Top priority message, force close and play immediatly
			_enterShopQueue.Clear();
			_enterShopQueue.Add( infoMessage );
			if ( _currentMessagePanel != null )
			{
				CloseCurrent();
			}
			else
			{
				PopFromQueue( false );
			}
			return;
		}
		// Only the head is compared and the list is never sorted: a new 5 replaces a head of 0,
		// but a new 5 behind a head of 5 is appended.
		if ( _enterShopQueue.Count > 0 && ( infoMessage.Priority > _enterShopQueue[0].Priority ) )
		{	// Message has higher priority than current tip, remove it.
			_enterShopQueue.RemoveAt( 0 );
		}
		_enterShopQueue.Add( infoMessage );
	}

	void PopFromQueue( bool inShop )
	{
		if ( _enterShopQueue.Count > 0 && _currentMessagePanel == null )
		{
			InPitstopInfo.InPitstopMessage infoMessageObj = _enterShopQueue[0];

			// The head stays queued, and also blocks later messages, until a pop that is not in
			// the shop.
			if ( inShop && !infoMessageObj.Message.ShowInShop )
			{	// Messages should not be played while in Pitstop Shop
				return;
			}
			_enterShopQueue.RemoveAt( 0 );

			_messageText.text = infoMessageObj.Message.Message.Text;
			// An empty reaction falls back to the "talk" state.
			MessageSystem.Send( new ChangeShopKeeperState( string.IsNullOrEmpty( infoMessageObj.Message.ShopkeeperReaction ) ? "talk" : infoMessageObj.Message.ShopkeeperReaction ) );
			OpenNewMessagePanel( _speechbubble );

			if ( infoMessageObj.Message.HighlightUIReference != null )
			{
				HighlightUIElement.StartHighlight( infoMessageObj.Message.HighlightUIReference, _messageDuration );
			}
		}
	}

	void OpenNewMessagePanel( UICachedPanel panel )
	{
		_currentMessagePanel = panel;
		_currentMessageTime = 0;
		panel.Open();
	}
}

/*
 * A persistent singleton that stops time while a debug comment is written and posts queued
 * comments through loaded comment settings. StartComment adds the "Commenting" stop time. Outside
 * the editor it also sends a GetComment message, whose handler adds the stop time again.
 * Submitting enqueues the current comment, hides the text field's parent and posts every queued
 * comment. Cancelling, or receiving a comment, removes the stop time and clears isWritingComment.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ElvaRen.Framework;
using Messages = ElvaRen.Messages.Tentacles2Touch.DebugMessages;

public class DebugCommentSystem : MonoSingleton<DebugCommentSystem>
{
	Comment _currentComment;
	public static bool isWritingComment = false;
	private UILabel _textfield = null;
	private Queue<Comment> _commentQueue = new Queue<Comment>();
	
	public static void OpenKeyboardComment(UILabel textfield)
	{
		Instance.StartComment(textfield);
	}
	
	public static void SetCommentText(string text)
	{
	}
	
	public static void EndComment(bool submit)
	{
		if(submit)
		{
			Instance.SendComment();
		}
		else
		{
			Instance.CancelComment();
		}
	}
	
	#region MonoSingleton events
	
	protected override void Awake()
	{
		base.Awake();
		OrganizeSceneHierachy.MoveToPermanentFrameworkFolder(gameObject);
		MessageSystem.Register<Messages.GetComment>(GetComment);
		MessageSystem.Register<Messages.ReceivedComment>(ReceivedComment);
		MessageSystem.Register<Messages.CancelComment>(OnCancelComment);
	}
	
	private void Update()
	{
	}
	
	#endregion
	
	#region MessageSystem events
	
	void GetComment(Messages.GetComment message)
	{
		TimeUtils.AddStopTime("Commenting");
	}
	
	void OnCancelComment(Messages.CancelComment message)
	{
		CancelComment();
	}
	
	#endregion
	
	#region Public methods
	
	void CancelComment()
	{
		TimeUtils.RemoveStopTime("Commenting");
		// The stop time is removed before this check, so a cancel with no comment in progress
		// still releases the pause.
		if(!isWritingComment)
		{
			return;
		}
		isWritingComment = false;
		if(_textfield != null)
		{
			_textfield.transform.parent.gameObject.SetActive(false);
		}
	}
	
	void StartComment(UILabel textfield)
	{
		TimeUtils.AddStopTime("Commenting");
		isWritingComment = true;
		_textfield = textfield;
	
		if (Application.isEditor)
		{
			// In the editor no GetComment message goes out, so time stays stopped until EndComment
			// or a message ends the comment.
			return;
		}
        MessageSystem.Send(new Messages.GetComment());
	}
	
	void ReceivedComment(Messages.ReceivedComment message)
	{
        TimeUtils.RemoveStopTime("Commenting");
		isWritingComment = false;
	}
	
	void SendComment()
	{
		_commentQueue.Enqueue(_currentComment);
		
		if(_textfield != null && _textfield.transform.parent != null)
		{
			_textfield.transform.parent.gameObject.SetActive(false);
		}
		ProcessCommentQueue();

	}
	
	void ProcessCommentQueue()
	{
		
		CommentSettings settings = CommentSettings.Load();
		// Drains the queue, posting comments in the order they were enqueued.
		while(_commentQueue.Count != 0)
		{
			Comment comment = _commentQueue.Dequeue();
			settings.PostComment(comment);
		}
		
		TimeUtils.RemoveStopTime("Commenting");
		isWritingComment = false;
	}
	#endregion
}

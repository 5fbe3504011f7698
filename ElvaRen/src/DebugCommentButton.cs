/*
 * Drives the debug comment panel. Start hooks the submit and cancel buttons to handlers that
 * report to DebugCommentSystem and then close CommentPanel. Submit stores the label text and ends
 * the comment with true; cancel ends it with false.
 */
using UnityEngine;

public class DebugCommentButton : MonoBehaviour {
	public UILabel inputtext;
	
	public static AnimatedPanel buildInfoPanelStatic;
	public AnimatedPanel buildInfoPanel;
	
	public UICachedPanel CommentPanel;

	[SerializeField]
	protected UIButton submitButton;
	[SerializeField]
	protected UIButton cancelButton;

	void Awake() {
		buildInfoPanelStatic = buildInfoPanel;
	}
		
	void Start() {
		submitButton.onClick.Add(new EventDelegate(SubmitComment));
		cancelButton.onClick.Add(new EventDelegate(CancelComment));
	}
	
	void OnClick(){
	}
	
	//Should be called by UI
	public void SubmitComment() {
		DebugCommentSystem.SetCommentText(inputtext.text);
		DebugCommentSystem.EndComment(true);
		Close();
	}

	//Should be called by UI
	public void CancelComment() {
		DebugCommentSystem.EndComment(false);
		Close();
	}
	
	/// <summary>
	/// Unlike SubmitComment, this stores the text and closes the panel without calling EndComment.
	/// </summary>
	void OnSubmit(string text) {
		DebugCommentSystem.SetCommentText(text);
		Close();
	}

	//private methods
	private void Close() {
		CommentPanel.Close();
	}

}

/*
 * Forwards NGUI click notifications to PlayMaker state machines as named events. Initialize fills
 * in the target FSM from the same GameObject unless global mode is on, and disables the component
 * if it finds none. OnClick stores the current touch in a shared static field, then passes the
 * click event name to SendEvent, which either broadcasts it or sends it to the one target FSM. The
 * serialization hooks write and read the fields in one fixed order.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class NGUIPlayMakerListener : MonoBehaviour, IUnitySerializable {
	public NGUIPlayMakerListener()
	{
	}

	protected internal NGUIPlayMakerListener(System.UIntPtr dummy) : base(dummy)
	{
	}

	
	public bool debug = true;
	
	public bool IsGlobal = false;

	/// <summary>
	/// Static, so it is shared by all listeners and holds the touch of the latest click handled by
	/// any enabled instance.
	/// </summary>
	public static UICamera.MouseOrTouch currentTouch;
	
	public PlayMakerFSM targetFSM;

	/// <summary>
	/// Event names are passed to PlayMaker as given; the shown handlers send only onClickEvent.
	/// </summary>
	public string onClickEvent = 		"NGUI / ON CLICK";
	public string onHoverEvent = 		"NGUI / ON HOVER";
	public string onPressEvent = 		"NGUI / ON PRESS";
	public string OnSelectEvent = 		"NGUI / ON SELECT";
	public string OnDragEvent = 		"NGUI / ON DRAG";
	public string OnDropEvent = 		"NGUI / ON DROP";
	public string OnSubmitEvent = 		"NGUI / ON SUBMIT";
	public string OnSliderChangeEvent =    "NGUI / ON SLIDER CHANGE";
	public string OnSelectionChangeEvent = "NGUI / ON SELECTION CHANGE";
	public string OnTooltipEvent =     "NGUI / ON TOOLTIP";
	
	/// <summary>
	/// Looks up an FSM only when none is assigned and the listener is not global; if none is found,
	/// disabling the component makes OnClick ignore clicks.
	/// </summary>
	public void Initialize() {
		if(targetFSM == null && !IsGlobal)
			targetFSM = GetComponent<PlayMakerFSM>();
		
		if (targetFSM == null && !IsGlobal)
			this.enabled = false;
	}
	
	void OnClick() {
		if (!this.enabled)
			return;
				
		// Stored before sending so it already holds this click's touch when the event goes out.
		currentTouch = UICamera.currentTouch;
		
		SendEvent(onClickEvent);
	}
	
	void SendEvent(string eventName) {
		// Global mode broadcasts to every FSM and ignores targetFSM.
		if (IsGlobal){
			PlayMakerFSM.BroadcastEvent(eventName);
		}else{
			targetFSM.SendEvent(eventName);
		}
	}

	#region IUnitySerializable

	/// <summary>
	/// Unity_Deserialize reads back in exactly this order, with Align after each boolean, so any
	/// added or reordered field must change both methods.
	/// </summary>
	public override void Unity_Serialize()
	{
		SerializedStateWriter.Instance.WriteBoolean(debug);
		SerializedStateWriter.Instance.Align();
		SerializedStateWriter.Instance.WriteBoolean(IsGlobal);
		SerializedStateWriter.Instance.Align();
		SerializedStateWriter.Instance.WriteUnityEngineObject(targetFSM);
		SerializedStateWriter.Instance.WriteString(onClickEvent);
		SerializedStateWriter.Instance.WriteString(onHoverEvent);
		SerializedStateWriter.Instance.WriteString(onPressEvent);
		SerializedStateWriter.Instance.WriteString(OnSelectEvent);
		SerializedStateWriter.Instance.WriteString(OnDragEvent);
		SerializedStateWriter.Instance.WriteString(OnDropEvent);
		SerializedStateWriter.Instance.WriteString(OnSubmitEvent);
		SerializedStateWriter.Instance.WriteString(OnSliderChangeEvent);
		SerializedStateWriter.Instance.WriteString(OnSelectionChangeEvent);
		SerializedStateWriter.Instance.WriteString(OnTooltipEvent);
	}

	public override void Unity_Deserialize()
	{
		this.debug = SerializedStateReader.Instance.ReadBoolean();
		SerializedStateReader.Instance.Align();
		this.IsGlobal = SerializedStateReader.Instance.ReadBoolean();
		SerializedStateReader.Instance.Align();
		this.targetFSM = SerializedStateReader.Instance.ReadUnityEngineObject() as PlayMakerFSM;
		this.onClickEvent = SerializedStateReader.Instance.ReadString() as string;
		this.onHoverEvent = SerializedStateReader.Instance.ReadString() as string;
		this.onPressEvent = SerializedStateReader.Instance.ReadString() as string;
		this.OnSelectEvent = SerializedStateReader.Instance.ReadString() as string;
		this.OnDragEvent = SerializedStateReader.Instance.ReadString() as string;
		this.OnDropEvent = SerializedStateReader.Instance.ReadString() as string;
		this.OnSubmitEvent = SerializedStateReader.Instance.ReadString() as string;
		this.OnSliderChangeEvent = SerializedStateReader.Instance.ReadString() as string;
		this.OnSelectionChangeEvent = SerializedStateReader.Instance.ReadString() as string;
		this.OnTooltipEvent = SerializedStateReader.Instance.ReadString() as string;
	}

    public override void Unity_RemapPPtrs()
    {
        // A null reference is left as is; otherwise it is swapped for its remapped instance.
        if (this.targetFSM != null)
        {
            this.targetFSM = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.targetFSM) as PlayMakerFSM;
        }
    }
	#endregion
}

/*
 * Becomes true whenever a LemmyMessages.OnLemmyShoot message arrives. It subscribes through the
 * message system in Start and unsubscribes in OnDestroy; it never sets itself false.
 */
using UnityEngine;
using UnityEngine.Serialization;
using ElvaRen.Framework;
using ElvaRen.Messages.Tentacles2Touch;
using ElvaRen.Tentacles2Touch;

public class LemmyShootCondition : BaseCondition
{
	public LemmyShootCondition()
	{
	}

	protected internal LemmyShootCondition(System.UIntPtr dummy) : base(dummy)
	{
	}

	protected override void Start()
	{
		// Registering in Start means shots sent before this object starts are not seen.
		MessageSystem.Register<LemmyMessages.OnLemmyShoot>(OnLemmyShoot, gameObject);
	}

	protected override void OnDestroy()
	{
		// Base teardown runs first, then the handler is removed so no message reaches a destroyed
		// object.
		base.OnDestroy();
		MessageSystem.UnRegister<LemmyMessages.OnLemmyShoot>(OnLemmyShoot);
	}

	private void OnLemmyShoot(LemmyMessages.OnLemmyShoot message)
	{
		SetConditionStatus(true);
	}
	
	override public void Unity_Serialize()
	{
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(resetOnLateUpdateAfter);
	}

	override public void Unity_Deserialize()
	{
		resetOnLateUpdateAfter = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
	}

	override public void Unity_RemapPPtrs()
	{
	}
}

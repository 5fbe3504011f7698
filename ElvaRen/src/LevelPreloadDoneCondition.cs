/*
 * Becomes true when a LevelMessages.LevelPreloadDone message arrives, using the same
 * register-in-Start, unregister-in-OnDestroy pattern. It never sets itself false.
 */
using UnityEngine;
using UnityEngine.Serialization;
using ElvaRen.Framework;
using ElvaRen.Messages.Tentacles2Touch;
using ElvaRen.Tentacles2Touch;

public class LevelPreloadDoneCondition : BaseCondition
{
	protected override void Start()
	{
		// The message system is given gameObject along with the handler.
		MessageSystem.Register<LevelMessages.LevelPreloadDone>(LevelPreloadDone, gameObject);
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		// Unregistering here keeps the handler from being called after destruction.
		MessageSystem.UnRegister<LevelMessages.LevelPreloadDone>(LevelPreloadDone);
	}

	private void LevelPreloadDone(LevelMessages.LevelPreloadDone message)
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

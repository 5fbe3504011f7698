/*
 * Base for editor-only components: in play mode, each instance destroys itself in Awake.
 */
using UnityEngine;

[ExecuteInEditMode]
public class EditorBehaviour : MonoBehaviour, IUnitySerializable
{
	protected virtual void Awake()
	{
		if(Application.isPlaying)
			Destroy(this);
	}

	public override void Unity_Serialize()
	{
	}

	public override void Unity_Deserialize()
	{
	}

	public override void Unity_RemapPPtrs()
	{
	}
}

/*
 * Every frame, even in edit mode, publishes this transform's up vector as global _LemmyUp.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LemmyUpManual : MonoBehaviour 
{
	public LemmyUpManual()
	{
	}

	protected internal LemmyUpManual(System.UIntPtr dummy) : base(dummy)
	{
	}

	void Update () 
	{
		Shader.SetGlobalVector("_LemmyUp", transform.up);
	}
}

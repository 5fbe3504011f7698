using UnityEngine;

[ExecuteInEditMode]
public class LemmyUpManual : MonoBehaviour 
{
	void Update () 
	{
		// Sent every frame, also in edit mode, so rotation changes show at once.
		Shader.SetGlobalVector("_LemmyUp", transform.up);
	}
}

using UnityEngine;

[ExecuteInEditMode]
public class SetGlobalShaderParams : MonoBehaviour {

	// Update is called once per frame
	void Update () {
        // Refreshed every frame, even in the editor, so shaders follow background colour changes.
        Shader.SetGlobalColor("_BackgroundColor", camera.backgroundColor);
	}
}

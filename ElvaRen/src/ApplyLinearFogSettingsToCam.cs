/*
 * Before each cull, this sets the camera's far plane and background colour from the global fog
 * settings. It then publishes a custom view-projection matrix as the global shader matrix
 * custom_MatrixVP, which the CUSTOM_VP keyword enabled in Start can select.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class ApplyLinearFogSettingsToCam : MonoBehaviour {

    Camera cachedCam;

    void Start() {
        Shader.EnableKeyword("CUSTOM_VP");
    }

    void OnPreCull() {
        if (cachedCam == null) {
            cachedCam = camera;
        }


        // The far plane sits one unit past fog end but never in front of the near plane. A fog end
        // of 50 gives 51, and a fog end of 0.1 with a near plane of 0.3 gives 1.3.
        cachedCam.farClipPlane = Mathf.Max(RenderSettings.fogEndDistance, cachedCam.nearClipPlane) + 1f;
        // Clearing to the fog colour makes space past the far plane match fully fogged geometry.
        cachedCam.backgroundColor = RenderSettings.fogColor;

        Matrix4x4 VPMatrix = cachedCam.projectionMatrix;

        if (cachedCam.targetTexture != null) {
            // When the camera renders into a texture, row 1 is negated, which flips clip-space y.
            VPMatrix[1, 0] = -VPMatrix[1, 0];
            VPMatrix[1, 1] = -VPMatrix[1, 1];
            VPMatrix[1, 2] = -VPMatrix[1, 2];
            VPMatrix[1, 3] = -VPMatrix[1, 3];
        }

        // Row 2 becomes the average of rows 2 and 3, so z' = (z + w) / 2. z = -w maps to 0 and z =
        // w maps to w, which turns a -1..1 depth range into 0..1.
        VPMatrix[2, 0] = VPMatrix[2, 0] * 0.5f + VPMatrix[3, 0] * 0.5f;
        VPMatrix[2, 1] = VPMatrix[2, 1] * 0.5f + VPMatrix[3, 1] * 0.5f;
        VPMatrix[2, 2] = VPMatrix[2, 2] * 0.5f + VPMatrix[3, 2] * 0.5f;
        VPMatrix[2, 3] = VPMatrix[2, 3] * 0.5f + VPMatrix[3, 3] * 0.5f;

        Matrix4x4 temp = VPMatrix * cachedCam.worldToCameraMatrix;
        
        Shader.SetGlobalMatrix("custom_MatrixVP", temp);


    }

    #region RSC
    public override void Unity_Serialize() { }

    public override void Unity_Deserialize() { }

    public override void Unity_RemapPPtrs() { }
    #endregion
}

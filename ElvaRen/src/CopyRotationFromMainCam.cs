/*
 * Copies the main camera's rotation each frame and moves this object by copyMovementFraction of
 * the camera's movement since the previous frame.
 */
using UnityEngine;
using UnityEngine.Serialization;

[ExecuteInEditMode]
public class CopyRotationFromMainCam : MonoBehaviour, IUnitySerializable
{
	public float copyMovementFraction;
	
	private Vector3 lastMainCamPos;
	private bool lastPosSet = false;
	
	private void LateUpdate()
	{
		if(Camera.main != null)
		{
			transform.rotation = Camera.main.transform.rotation;
			
			// There is no delta on the first frame that has a camera. With a fraction of 0.5, a
			// camera move of 2 units shifts this object by 1 unit.
			if(lastPosSet)
			{
				Vector3 moveDelta = Camera.main.transform.position - lastMainCamPos;
				transform.position += moveDelta * copyMovementFraction;
			}
			
			lastMainCamPos = Camera.main.transform.position;
			lastPosSet = true;
		}
	}
	

	public override void Unity_Serialize()
	{
		SerializedStateWriter.Instance.WriteSingle(copyMovementFraction);
	}

	public override void Unity_Deserialize()
	{
		copyMovementFraction = SerializedStateReader.Instance.ReadSingle();
	}

	public override void Unity_RemapPPtrs()
	{
	}
}

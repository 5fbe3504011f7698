/*
 * Points this object's forward axis at the main camera, once when it is enabled and then every
 * frame unless OnlyOnEnable is set.
 */
using UnityEngine;
using UnityEngine.Serialization;

namespace ElvaRen.Framework
{
	public class FaceCamera : MonoBehaviour, IUnitySerializable
	{
		public bool OnlyOnEnable;
		public bool UseCameraUp;

		void OnEnable()
		{
			OrientToCamera();
		}

		void Update()
		{
			if (!OnlyOnEnable)
			{
				OrientToCamera();
			}
		}

		void OrientToCamera()
		{
			if (Camera.main == null)
			{
				return;
			}
			if (UseCameraUp)
			{
				// Aims the object's up toward the camera's up instead of world up, so the object
				// rolls with the camera.
				transform.LookAt(Camera.main.transform, Camera.main.transform.up);
			}
			else
			{
				transform.LookAt(Camera.main.transform);
			}
		}

		#region IUnitySerializable implementation
		public override void Unity_Serialize()
		{
			SerializedStateWriter.Instance.WriteBoolean(this.OnlyOnEnable);
			// Unity_Deserialize must read in the same order and make the same Align calls in order
			// to stay in step.
			SerializedStateWriter.Instance.Align();
			SerializedStateWriter.Instance.WriteBoolean(this.UseCameraUp);
			SerializedStateWriter.Instance.Align();
		}

		public override void Unity_Deserialize()
		{
			this.OnlyOnEnable = SerializedStateReader.Instance.ReadBoolean();
			SerializedStateReader.Instance.Align();
			this.UseCameraUp = SerializedStateReader.Instance.ReadBoolean();
			SerializedStateReader.Instance.Align();
		}

		public override void Unity_RemapPPtrs()
		{
		}
		#endregion
	}
}

using System;
using System.Collections.Generic;
using UnityEngine;

namespace ElvaRen.LevelSections
{
	/// <summary>
	/// Abstraction layer around a minimal convex hull that should roughly 
	/// match the shape of the track section mesh and the level components placed 
	/// on top. We allowed for a simple spherical bounds to speed up collision detection.
	/// </summary>
	[Serializable]
	public class SpatialBlob : IUnitySerializable
	{
		public Vector3 position;
		public float radius;
		
		/// <summary>
		/// Check wether this blob overlaps with some other blobs 
		/// </summary>
		/// <returns>id of the first overlaping blob, or -1 if none overlap</returns>
		/// <param name="otherBlobs">
		/// A <see cref="List{SpatialBlob}"/> of other blobs, placed in world space by otherBlobsMatrix
		/// </param>
		public int CheckOverlap(List <SpatialBlob> otherBlobs, Matrix4x4 thisBlobMatrix, Matrix4x4 otherBlobsMatrix)
		{
			// Check for overlap (in world coordinates
			Vector3 thisWorldPosition = thisBlobMatrix.MultiplyPoint3x4(position);
			// This returns on the first hit, so later overlapping blobs are not reported. An empty
			// list returns -1.
			for (int i=0; i < otherBlobs.Count; i++)
			{
				// Squared distances avoid a square root. Example: radii 2 and 3 give 25, and
				// centres exactly 5 apart give 25, which is not less, so touching spheres do not
				// overlap.
				float radius2 = (otherBlobs[i].radius + radius).Squared();
				// Only centres are transformed. Radii are used as stored, so scale in either
				// matrix moves spheres without resizing them.
				Vector3 otherWorldBlobPosition = otherBlobsMatrix.MultiplyPoint3x4(otherBlobs[i].position);
				if ((otherWorldBlobPosition-thisWorldPosition).sqrMagnitude < radius2)
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Check overlap between this blob and another blob. 
		/// </summary>
		/// <param name="otherBlob">
		/// Another blob.
		/// </param>
		/// <returns>
		/// True if this blob overlaps another blob.
		/// </returns>
		public bool CheckOverlap(SpatialBlob otherBlob, Matrix4x4 thisBlobMatrix, Matrix4x4 otherBlobMatrix)
		{
			float radius2 = (otherBlob.radius + radius).Squared();
			Vector3 otherWorldBlobPosition = otherBlobMatrix.MultiplyPoint3x4(otherBlob.position);
			// This uses the same strict comparison as the list version, so touching counts as no
			// overlap.
			Vector3 thisWorldPosition = thisBlobMatrix.MultiplyPoint3x4(position);
			return ((otherWorldBlobPosition-thisWorldPosition).sqrMagnitude < radius2);
		}

		#region IUnitySerializable impl 
		public virtual void Unity_Serialize ()
		{
			this.position.Unity_Serialize ();
			// This must mirror the Align in Unity_Deserialize so that radius is read from the
			// right offset.
			UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
			UnityEngine.Serialization.SerializedStateWriter.Instance.WriteSingle(radius);
		}
		
	
		public virtual void Unity_Deserialize ()
		{
			this.position.Unity_Deserialize ();
			UnityEngine.Serialization.SerializedStateReader.Instance.Align();
			radius = UnityEngine.Serialization.SerializedStateReader.Instance.ReadSingle();
		}

	
		public virtual void Unity_RemapPPtrs ()
		{
		}
		
		#endregion
	}

}

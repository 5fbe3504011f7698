/*
 * Holds a 4x4 matrix as four column vectors so Unity can serialize it, and converts to and from
 * Matrix4x4 one column at a time. Unity_Serialize writes a column count and then each column, and
 * Unity_Deserialize reads that same layout back, so the two must stay in step. Each static Invoke
 * method resolves a GC handle to the instance and calls the matching member, returning -1 when
 * that member has no result.
 */
using System;
using UnityEngine;

namespace ElvaRen.LevelSections
{
	[Serializable]
	public class MatrixSerializer : UnityEngine.IUnitySerializable
	{
		[SerializeField]
		protected Vector4[] Columns = new Vector4[4];

		public MatrixSerializer()
		{
		}

		protected internal MatrixSerializer(UIntPtr dummy)
		{
		}

		#region IUnitySerializable Members

		/// <summary>
		/// Needs at least four entries in Columns; a shorter array, such as one read back from a
		/// count of 0, raises IndexOutOfRangeException.
		/// </summary>
		public Matrix4x4 ToMatrix4X4()
		{
			Matrix4x4 m = new Matrix4x4();

			m.SetColumn(0, Columns[0]);
			m.SetColumn(1, Columns[1]);
			m.SetColumn(2, Columns[2]);
			m.SetColumn(3, Columns[3]);

			return m;
		}

		public void FromMatrix4X4(Matrix4x4 m)
		{
			Columns[0] = m.GetColumn(0);
			Columns[1] = m.GetColumn(1);
			Columns[2] = m.GetColumn(2);
			Columns[3] = m.GetColumn(3);
		}

		public virtual void Unity_Serialize()
		{
			// A null array is written as count 0, so it reads back as an empty array rather than
			// null.
			if (this.Columns == null)
			{
				global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(0);
			}
			else
			{
				global::UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(this.Columns.Length);
				for (int i = 0; i < this.Columns.Length; i++)
				{
					this.Columns[i].Unity_Serialize();
				}
			}
		}

		public virtual void Unity_Deserialize()
		{
			// The array length is taken from the stream, so the count written by Unity_Serialize
			// has to come before the columns.
			this.Columns = new global::UnityEngine.Vector4[global::UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32()];
			int i = 0;
			for (; i < this.Columns.Length; i++)
			{
				global::UnityEngine.Vector4 unityValue;
				unityValue = default(global::UnityEngine.Vector4);
				unityValue.Unity_Deserialize();
				this.Columns[i] = unityValue;
			}
		}

		public virtual void Unity_RemapPPtrs()
		{
		}

		#endregion

		public static unsafe long InvokeFromMatrix4X4(long instance, long* args)
		{
			MatrixSerializer target = (MatrixSerializer)WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
			// The first argument slot holds the handle of the Matrix4x4 to copy in.
			target.FromMatrix4X4((Matrix4x4)WinRTBridge.GCHandledObjects.GCHandleToObject(*args));
			return -1L;
		}

		public static unsafe long InvokeToMatrix4X4(long instance, long* args)
		{
			MatrixSerializer target = (MatrixSerializer)WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
			// The returned matrix goes back as a GC handle, not as a value.
			return WinRTBridge.GCHandledObjects.ObjectToGCHandle(target.ToMatrix4X4());
		}

		public static unsafe long InvokeUnityDeserialize(long instance, long* args)
		{
			MatrixSerializer target = (MatrixSerializer)WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
			target.Unity_Deserialize();
			return -1L;
		}

		public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args)
		{
			MatrixSerializer target = (MatrixSerializer)WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
			target.Unity_RemapPPtrs();
			return -1L;
		}

		public static unsafe long InvokeUnitySerialize(long instance, long* args)
		{
			MatrixSerializer target = (MatrixSerializer)WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
			target.Unity_Serialize();
			return -1L;
		}
	}
}

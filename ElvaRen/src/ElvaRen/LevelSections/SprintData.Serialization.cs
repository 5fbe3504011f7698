/*
 * Writes a sprint's origin, three ints and two string lists to the engine's serialized state and
 * reads them back in the same sequence. A change to one sequence must be mirrored in the other, or
 * every later value is read from the wrong place. Unity_RemapPPtrs swaps origin for its
 * replacement instance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

namespace ElvaRen.LevelSections
{
	/// <summary>
	/// The serialized fields of a sprint (the ones the inspector shows), written and read in the
	/// same order; each list is written as its count followed by its items.
	/// </summary>
	public partial class SprintData : IUnitySerializable
	{
		public void Unity_Serialize()
		{
			SerializedStateWriter.Instance.WriteUnityEngineObject(origin);
			SerializedStateWriter.Instance.WriteInt32(sprintNumber);
			SerializedStateWriter.Instance.WriteInt32(_gameplayStartDuration);
			SerializedStateWriter.Instance.WriteInt32(totalDuration);
			WriteList(entries);
			WriteList(lastSprintSections);
		}

		public void Unity_Deserialize()
		{
			origin = SerializedStateReader.Instance.ReadUnityEngineObject() as Transform;
			sprintNumber = SerializedStateReader.Instance.ReadInt32();
			_gameplayStartDuration = SerializedStateReader.Instance.ReadInt32();
			totalDuration = SerializedStateReader.Instance.ReadInt32();
			entries = ReadList();
			lastSprintSections = ReadList();
		}

		public void Unity_RemapPPtrs()
		{
			// The object cast compares the plain reference, so the engine's overloaded null check
			// does not apply; only a truly null reference is skipped.
			if ((object)origin != null)
			{
				origin = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(origin) as Transform;
			}
		}

		private static void WriteList(List<string> list)
		{
			// A null list is written as count 0, so it reads back as an empty list rather than
			// null.
			if (list == null)
			{
				SerializedStateWriter.Instance.WriteInt32(0);
				return;
			}
			SerializedStateWriter.Instance.WriteInt32(list.Count);
			for (int i = 0; i < list.Count; i++)
			{
				SerializedStateWriter.Instance.WriteString(list[i]);
			}
		}

		private static List<string> ReadList()
		{
			int count = SerializedStateReader.Instance.ReadInt32();
			// The stored count sets the capacity and the number of strings read; a count of 3
			// reads exactly the next three strings.
			List<string> list = new List<string>(count);
			for (int i = 0; i < count; i++)
			{
				list.Add(SerializedStateReader.Instance.ReadString() as string);
			}
			return list;
		}
	}
}

/*
 * Holds descriptive data for one Fabric event as a ScriptableObject asset, whose name other code
 * uses as the event name. Author, notes and the debug flag are written and read in a fixed order
 * that ends with an alignment step.
 */
using UnityEngine;
using UnityEngine.Serialization;

[System.Serializable]
public class FabricEventObject : ScriptableObject, IUnitySerializable
{
    public string author;							//The developer's name
    [Multiline]
    public string notes;							//Custom notes the developer can add
    public bool debugPlay;

    public override void Unity_Deserialize()
    {
        author = UnityEngine.Serialization.SerializedStateReader.Instance.ReadString() as string;
        notes = UnityEngine.Serialization.SerializedStateReader.Instance.ReadString() as string;
        debugPlay = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
        // Matches the writer's Align after the boolean, so the reader stays in step with the
        // stream that Unity_Serialize wrote.
        UnityEngine.Serialization.SerializedStateReader.Instance.Align();
    }

    /// <summary>
    /// Intentionally empty, because every field is a string or a bool and none holds an object
    /// reference to remap.
    /// </summary>
    public override void Unity_RemapPPtrs()
    {
    }

    public override void Unity_Serialize()
    {
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteString(author);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteString(notes);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(debugPlay);
        UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
    }
}

/*
 * Holds a curve path reference and a vertex limit per chunkpack, which defaults to 25000. It moves
 * both fields through the project's state writer, reader and object-pointer remapper. The
 * pre-build optimization hook does nothing.
 */
using Assets.Code.Tentacles2Touch.Core;
using UnityEngine;


public class ChunkGeometryAlongPath : MonoBehaviour, IPreBuildOptimizable, IUnitySerializable
{
    public CurveNodePath Path;
    public int MaxVertsPerChunkpack = 25000;


    public void OnPreBuildOptimize()
    {

    }
	
	/// <summary>
	/// Unity_Deserialize must read in this same order: the object reference first, then the 32-bit
	/// integer.
	/// </summary>
	public override void Unity_Serialize()
    {
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(Path);
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(MaxVertsPerChunkpack);
    }

    public override void Unity_Deserialize()
    {
        Path = (UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as CurveNodePath);
        MaxVertsPerChunkpack = UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
    }

    /// <summary>
    /// Only the path needs remapping because the integer holds no object reference; a null path is
    /// left as it is.
    /// </summary>
    public override void Unity_RemapPPtrs()
    {
        if (Path != null)
        {
            Path = (UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(Path) as CurveNodePath);
        }
    }
}

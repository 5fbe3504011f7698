/*
 * Holds build metadata as an asset loaded by name from Resources, with helpers that format it into
 * display strings. Hand-written serialization writes and reads every field in one fixed order.
 * Unity_Deserialize must consume fields in exactly the order Unity_Serialize writes them, so
 * adding, removing or reordering a field means changing both methods together.
 */
using System;
using UnityEngine;
using ElvaRen.Framework;
using UnityEngine.Serialization;



[Serializable]
[Hidden]
public class BuildVersionInfo : ScriptableObject
{
	public String buildName;
	public String productName;
	public String bundleVersion;
	public String revision;
	public String buildMachineName;
	public String buildTime;
	public String branch;
	public String TFSTestVersion;
	public int MajorVersion = 1;
	public int MinorVersion = 0;
	public int SubmissionNumber = 0;
	public String Changeset = "0";
	/// <summary>
	/// ConfigOverride also reads this value as the default for its own DisableSyncItemsOnline
	/// setting.
	/// </summary>
	public bool DisableSyncItemsOnline = true;

	public String Version { get { return bundleVersion; } }
	
	
	
	public static BuildVersionInfo Get()
	{
		// Loads the asset anew on each call. Resources.Load gives null when no asset of this type
		// is named "BuildInfo", and callers must handle that.
		BuildVersionInfo obj = (BuildVersionInfo)Resources.Load("BuildInfo", typeof (BuildVersionInfo));
		return obj;
	}

	public static String GetName()
	{
		BuildVersionInfo info = Get();
		if ( info == null ) return "no build info";
		// Example: buildName "Game", branch "main" and revision "42" give "Game main(42)", with no
		// space before the parenthesis.
		return info.buildName +" "+ info.branch+"("+info.revision+")";
	}
	public override string ToString()
	{
		// Unlike GetName, this uses bundleVersion and appends the engine version. For example,
		// "Game 1.2 Unity " is followed by Application.unityVersion.
		return buildName + " " + bundleVersion + " Unity " + Application.unityVersion;
	}

	public override void Unity_Serialize()
	{
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteString(buildName);
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteString(productName);
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteString(bundleVersion);
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteString(revision);
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteString(buildMachineName);
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteString(buildTime);
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteString(branch);
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteString(TFSTestVersion);
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(MajorVersion);
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(MinorVersion);
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteInt32(SubmissionNumber);
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteString(Changeset);
		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteBoolean(DisableSyncItemsOnline);
		// Align follows the trailing boolean. The reader calls Align at the same point so both
		// sides stay in step for whatever comes next in the stream.
		UnityEngine.Serialization.SerializedStateWriter.Instance.Align();
	}

	public override void Unity_Deserialize()
	{
		buildName = UnityEngine.Serialization.SerializedStateReader.Instance.ReadString() as System.String;
		productName = UnityEngine.Serialization.SerializedStateReader.Instance.ReadString() as System.String;
		bundleVersion = UnityEngine.Serialization.SerializedStateReader.Instance.ReadString() as System.String;
		revision = UnityEngine.Serialization.SerializedStateReader.Instance.ReadString() as System.String;
		buildMachineName = UnityEngine.Serialization.SerializedStateReader.Instance.ReadString() as System.String;
		buildTime = UnityEngine.Serialization.SerializedStateReader.Instance.ReadString() as System.String;
		branch = UnityEngine.Serialization.SerializedStateReader.Instance.ReadString() as System.String;
		TFSTestVersion = UnityEngine.Serialization.SerializedStateReader.Instance.ReadString() as System.String;
		MajorVersion = UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
		MinorVersion = UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
		SubmissionNumber = UnityEngine.Serialization.SerializedStateReader.Instance.ReadInt32();
		// Changeset is read after the three integers. This matches its write position rather than
		// its place among the other string fields.
		Changeset = UnityEngine.Serialization.SerializedStateReader.Instance.ReadString() as System.String;
		DisableSyncItemsOnline = UnityEngine.Serialization.SerializedStateReader.Instance.ReadBoolean();
		UnityEngine.Serialization.SerializedStateReader.Instance.Align();
	}

	public override void Unity_RemapPPtrs()
	{
	}

}

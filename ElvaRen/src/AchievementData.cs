/*
 * Holds one achievement's name, id, score, descriptions and unlock state, and loads its picture on
 * demand from PictureUrl. GetPicture runs a coroutine on the AchievementsHandler instance. That
 * coroutine returns the cached texture, or downloads one with WWW and caches it. Unity_Serialize
 * and Unity_Deserialize move the persistent fields in one fixed order, which both must keep.
 */
using ElvaRen.Framework;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Serialization;


[Serializable]
public class AchievementData : IUnitySerializable
{
	#region public fields

	//===== PERSISTENT =====

	public string Name;
	public AchievementId Achievement;
	/// <summary>
	/// IsUnlocked stays serialized while outside code reads and sets it through Unlocked.
	/// </summary>
	[SerializeField]
	protected bool IsUnlocked;

	public int Gamerscore;
	public string PictureUrl;
	public string LockedDescription;
	public string UnlockedDescription;

	#endregion

	#region private fields

	private Texture2D _pictureTexture;

	#endregion

	public AchievementData()
	{
	}

	//===== constructors =====

	public AchievementData(AchievementId achievement,
						   bool isUnlocked,
						   int gamerscore,
						   string pictureUrl,
						   string name,
						   string lockedDescription,
						   string unlockedDescription,
						   DateTimeOffset timeUnlocked)
	{
		Achievement = achievement;
		IsUnlocked = isUnlocked;
		Gamerscore = gamerscore;
		Name = name;
		LockedDescription = lockedDescription;
		UnlockedDescription = unlockedDescription;
		TimeUnlocked = timeUnlocked;
		PictureUrl = pictureUrl;
	}

	#region public properties

	public bool Unlocked
	{
		get
		{
			return IsUnlocked;
		}
		set
		{
			IsUnlocked = value;
			if (value)
			{
				// Dropping the cached texture on unlock makes the next GetPicture download again
				// from PictureUrl.
				_pictureTexture = null;
			}
		}
	}

	public void GetPicture(Action<Texture2D> callback)
	{
		AchievementsHandler.Instance.StartCoroutine(LoadAchievementTexture(callback));
	}

	private IEnumerator LoadAchievementTexture(Action<Texture2D> callback)
	{
		// With no cached texture and a null or empty PictureUrl, the coroutine ends without ever
		// calling callback.
		if (_pictureTexture != null)
		{
			callback(_pictureTexture);
		}
		else if (!String.IsNullOrEmpty(PictureUrl))
		{
			var www = new WWW(PictureUrl);
			// Yielding the WWW suspends the coroutine until the download finishes, and only then
			// is the texture read and cached.
			yield return www;

			_pictureTexture = www.texture;
			callback(_pictureTexture);
		}
	}

	public override string ToString()
	{
		return Achievement + ". ID: " + (int)Achievement + " " + Name + " gp:" + Gamerscore;
	}

	/// <summary>
	/// Only the parameterized constructor sets this. It is neither written nor read by the
	/// serialization methods, so a deserialized instance keeps the default value.
	/// </summary>
	public readonly DateTimeOffset TimeUnlocked;

	#endregion

	#region unit serializaiton

	public virtual void Unity_Serialize()
	{
		SerializedStateWriter.Instance.WriteString(Name);
		SerializedStateWriter.Instance.WriteInt32((Int32)Achievement);
		SerializedStateWriter.Instance.WriteBoolean(IsUnlocked);
		// Both sides call Align right after the boolean, which keeps the reader and writer in step
		// for the Int32 that follows.
		SerializedStateWriter.Instance.Align();
		SerializedStateWriter.Instance.WriteInt32(Gamerscore);
		SerializedStateWriter.Instance.WriteString(PictureUrl);
		SerializedStateWriter.Instance.WriteString(LockedDescription);
		SerializedStateWriter.Instance.WriteString(UnlockedDescription);
	}

	public virtual void Unity_Deserialize()
	{
		Name = SerializedStateReader.Instance.ReadString() as String;
		Achievement = (AchievementId)SerializedStateReader.Instance.ReadInt32();
		IsUnlocked = SerializedStateReader.Instance.ReadBoolean();
		SerializedStateReader.Instance.Align();
		Gamerscore = SerializedStateReader.Instance.ReadInt32();
		PictureUrl = SerializedStateReader.Instance.ReadString() as String;
		LockedDescription = SerializedStateReader.Instance.ReadString() as String;
		UnlockedDescription = SerializedStateReader.Instance.ReadString() as String;
	}

	public virtual void Unity_RemapPPtrs()
	{
	}

	#endregion
}

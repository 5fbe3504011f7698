/*
 * Fills a tombstone widget with the person's name in upper case and requests their image. The
 * image is placed on faceIcon when the callback delivers a non-null texture. Its serialization
 * hooks write, read and remap the label and texture references in the same order.
 */
using UnityEngine;
using UnityEngine.Serialization;
using ElvaRen.Tentacles2Touch;

public class TombstoneWidget : MonoBehaviour, IUnitySerializable {

	public UILabel nameLabel;
	public UITexture faceIcon;
	
	public void UpdateWidget(Tombstone tombstone) 
	{
		if (tombstone == null)
		{
			return;
		}
		
		
		// The name and the image are both skipped when there is no label or no person.
		if (nameLabel != null && tombstone.Person != null) 
		{
			nameLabel.text = tombstone.Person.Name.ToUpper();
			tombstone.Person.GetImageTexture(FacebookImageReceived, null);
		}
	}
	
	private void FacebookImageReceived(Texture facebookImage) 
	{
		// A null texture leaves the current icon unchanged.
		if (facebookImage == null)
			return;
		
		faceIcon.mainTexture = facebookImage;		
	}
	
	public override void Unity_Serialize()
	{
		SerializedStateWriter.Instance.WriteUnityEngineObject(nameLabel);
		SerializedStateWriter.Instance.WriteUnityEngineObject(faceIcon);
	}
	
	public override void Unity_Deserialize()
	{
		nameLabel = SerializedStateReader.Instance.ReadUnityEngineObject() as UILabel;
		faceIcon = SerializedStateReader.Instance.ReadUnityEngineObject() as UITexture;
	}
	
	public override void Unity_RemapPPtrs()
	{
		if (nameLabel != null)
		{
			nameLabel = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(nameLabel) as UILabel;
		}
		if (faceIcon != null)
		{
			faceIcon = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(faceIcon) as UITexture;
		}
	}
}

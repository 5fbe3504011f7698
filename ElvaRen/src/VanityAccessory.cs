/*
 * Moves the accessory under the gameplay folder on Start. When asked, it passes every transform in
 * its two GameObject arrays to PrefabReferenceKeeper. The renderer arrays are only held here.
 */
using UnityEngine;
using ElvaRen.Framework;

public class VanityAccessory : MonoBehaviour 
{
	public GameObject[] stickToBodyMoverBone;
	public GameObject[] copyBodyMoverScale;
	
	public Renderer[] useBodyColor;
	public Renderer[] useTentacleColor;
	
	void Start ()
	{
		OrganizeSceneHierachy.MoveToGameplayFolder(gameObject);
	}
	
	public void KeepReferences()
	{
		for (int i = 0; i < stickToBodyMoverBone.Length; i++) {
			PrefabReferenceKeeper.Instance.KeepReferences(stickToBodyMoverBone[i].transform);
		}
		
		for (int i = 0; i < copyBodyMoverScale.Length; i++) {
			PrefabReferenceKeeper.Instance.KeepReferences(copyBodyMoverScale[i].transform);
		}
	}
}

using UnityEngine;

/// <summary>
/// Per-stage tuning asset; the values are read by code that shoots and aims.
/// </summary>
[System.Serializable]
[ElvaRen.Framework.Category("Boss")]
public class ShootingStageSO : ScriptableObject {
		
	//AnimationCurve to use for rotating towards the player
	public AnimationCurve rotationCurve;
	//animation curve for shooting
	public AnimationCurve shootingPattern;

	//how long the pattern lasts
	public float duration = 3;
	//how fast the weapon shoots bullets
	public float rateOfFire = 3;

	//the scale of the rotation relative to boss's rotation
	[Range(0,180)]
	public float rotationScale = 90;

	//how quickly the phase2 boss "follows" the player
	public float bossFollowSpeed = 175;	
	
	//how fast the bullets move
	public int bulletSpeed = 40;
	
	//how long the bullets move for
	public int bulletLifetime = 10;

}

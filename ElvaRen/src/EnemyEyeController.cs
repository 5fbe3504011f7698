/*
 * Sets one enemy eye's look by swapping its mesh and material for the handler's entry at this
 * eye's position. Named state settings are matched against owner FSM state names to choose the
 * open look and blink pace, and Update runs a blink cycle on top of that look. After SetRipped,
 * blinking stops and the ripped-out look stays.
 */
using UnityEngine;

public class EnemyEyeController : MonoBehaviour
{
	
	public float minTimeBetweenBlinks;
	public float maxTimeBetweenBlinks;
	public float blinkTime;
	/// <summary>
	/// Seconds until the next blink; currBlink holds the seconds left in the current blink, and a
	/// negative value means no blink is running.
	/// </summary>
	float nextBlink;
	float currBlink = -1;
	private EyeStateSetting currActive;
	private bool isBeingRipped;
	
	[SerializeField]
	protected MeshRenderer meshRenderer;
	[SerializeField]
	protected MeshFilter meshFilter;
	[SerializeField]
	protected ElvaRen.Tentacles2Touch.EyePosition eyePosition;
	[SerializeField]
	protected System.Collections.Generic.List<EyeStateSetting> eyeStates;
	private readonly System.Collections.Generic.Dictionary<string, EyeStateSetting> eyeStateLookup = new System.Collections.Generic.Dictionary<string, EyeStateSetting>();
	

	void Start ()
	{
		nextBlink = Random.Range(minTimeBetweenBlinks, maxTimeBetweenBlinks);
		// The list needs at least one setting, and the first one is the default look.
		currActive = eyeStates[0];
		SetEye(currActive.eyeState);

		for (int i = 0; i < eyeStates.Count; i++)
		{
			EyeStateSetting eyeStateSetting = eyeStates[i];

			// Setting names must be unique, because Dictionary.Add throws on a duplicate key.
			eyeStateLookup.Add(eyeStateSetting.name, eyeStateSetting);
		}
	}

	void OnEnable()
	{
		currActive = eyeStates[0];
		SetEye(currActive.eyeState);
	}

	void Update ()
	{
		if (isBeingRipped)
			return;
		
		if (currBlink >= 0)
		{
			currBlink -= Time.deltaTime;

			if (currBlink < 0)
				DisableClosedEye();
		}
		else
		{
			nextBlink -= Time.deltaTime;

			if (nextBlink < 0)
			{
				currBlink = blinkTime;
				// Later gaps are scaled by the active multiplier: with min 2, max 4 and multiplier
				// 0.5, the next blink comes in 1 to 2 seconds.
				nextBlink = Random.Range(minTimeBetweenBlinks * currActive.blinkRandomMultiplier, maxTimeBetweenBlinks * currActive.blinkRandomMultiplier);
				EnableClosedEye();
			}
		}
	}

	void EnableClosedEye()
	{
		SetEye(ElvaRen.Tentacles2Touch.EnemyEyeState.Closed);
	}

	void DisableClosedEye()
	{
		SetEye(currActive.eyeState);
	}

	public void OnOwnerStateChange(FSMState newState)
	{
		EyeStateSetting eyeStateSetting;

		// An owner state with no matching setting name leaves the current look unchanged.
		if (eyeStateLookup.TryGetValue(newState.name, out eyeStateSetting))
		{
			currActive = eyeStateSetting;
			SetEye(eyeStateSetting.eyeState);
		}
	}

	public void SetRipped()
	{
		isBeingRipped = true;
		SetEye(ElvaRen.Tentacles2Touch.EnemyEyeState.RippedOut);
	}

	void SetEye(ElvaRen.Tentacles2Touch.EnemyEyeState eyeState)
	{
		ElvaRen.Tentacles2Touch.EnemyEyeData eyeData = ElvaRen.Tentacles2Touch.EnemyEyeHandler.Instance.GetEyeData(eyePosition, eyeState);

		meshFilter.sharedMesh = eyeData.eyeMesh;
		meshRenderer.sharedMaterial = eyeData.eyeMaterial;
	}

	[System.Serializable]
	public class EyeStateSetting
	{
		public string name;
		public float blinkRandomMultiplier;
		public ElvaRen.Tentacles2Touch.EnemyEyeState eyeState;
	}
}

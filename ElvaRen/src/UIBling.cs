using UnityEngine;


/// <summary>
/// This UI bling class is inherited by all kinds of trails. Need an empty game object attached with this script to activate it.
/// </summary>
public class UIBling : FSMMonoBehaviour
{
	public delegate void OnReachEnd ();
	public OnReachEnd onReachEnd { get; set;}
	public GameObject gfx;
	public float explodeRadiusScreenWidth = 0.05f;
	public AnimationCurve explodeCurve;
	public AnimationCurve toEndCurveCurve;

	public Vector3 explodeDir;

	Vector3 screenStartPos;
	Vector3 screenEndPos;

	FSMState delay;
	FSMState moving;
	FSMState ending;
	FSMState despawned;

	void Awake ()
	{
		delay = AddStateToList ("delay", null, DelayEnter, DelayExit);
		moving = AddStateToList ("moving", MovingUpdate, MovingEnter, MovingExit);
		ending = AddStateToList ("ending", EndingUpdate, EndingEnter, EndingExit);
		// Despawned has no next state, so the chain ends by returning the object to the pool.
		despawned = AddStateToList ("despawned", null, DespawnEnter);

		delay.nextState = moving;
		// Zero durations are placeholders; CreateNewBling sets the real delay and move times on
		// each spawn.
		delay.stateDuration = 0f;

		moving.nextState = ending;
		moving.stateDuration = 0f;

		ending.nextState = despawned;
		ending.stateDuration = 0f;
	}

	/// <summary>
	/// Create a new instance of the trail from the input UIBling object. Spawns the bling, moves it to proper position and set movement variables.
	/// </summary>
	/// <param name="blingPrefab">Bling prefab.</param>
	/// <param name="startPos">Start position.</param>
	/// <param name="endPos">End position.</param>
	/// <param name="moveDuration">Move duration.</param>
	/// <param name="delay">Delay.</param>
	/// <param name="onReachEnd">On reach end.</param>
	public static UIBling CreateNewBling (UIBling blingPrefab, UIBlingPosition startPos, UIBlingPosition endPos, 
		float moveDuration, float delay = 0, OnReachEnd onReachEnd = null)
	{
		UIBling bling = CreateNewBling (blingPrefab, startPos.GetScreenPosition (), endPos.GetScreenPosition (), moveDuration, delay, onReachEnd);
		return bling;
	}

	/// <summary>
	/// Create a new instance of the trail from the input UIBling object. Spawns the bling, moves it to proper position and set movement variables.
	/// </summary>
	/// <param name="blingPrefab">Bling prefab.</param>
	/// <param name="screenStartPos">Screen start position.</param>
	/// <param name="screenEndPos">Screen end position.</param>
	/// <param name="moveDuration">Move duration.</param>
	/// <param name="delay">Delay.</param>
	/// <param name="onReachEnd">On reach end.</param>
	public static UIBling CreateNewBling (UIBling blingPrefab, Vector3 screenStartPos, Vector3 screenEndPos, 
		float moveDuration, float delay = 0, OnReachEnd onReachEnd = null)
	{
		UIBling bling = PoolManager.generalPool.Spawn (blingPrefab.transform).GetComponent<UIBling> ();
		bling.screenStartPos = screenStartPos;
		bling.screenEndPos = screenEndPos;
		bling.onReachEnd = onReachEnd;
		// Set before ChangeState so the moving state already has this bling's duration when it
		// runs.
		bling.moving.stateDuration = moveDuration;
		// A zero or negative delay skips the delay state and starts moving at once.
		if (delay > 0) {
			bling.delay.stateDuration = delay;
			bling.ChangeState (bling.delay);

		}else{
			bling.ChangeState (bling.moving);
		}
		// The random offset lies up to two explode radii from the origin, with the radius a
		// fraction of screen width; at 0.05 on a 1000-pixel screen that is up to 100 pixels. Z is
		// then zeroed so the burst stays in the screen plane.
		bling.explodeDir = (Random.onUnitSphere + Random.insideUnitSphere) * bling.explodeRadiusScreenWidth * Screen.width;
		bling.explodeDir = bling.explodeDir.MultiplyZAxis (0);

		return bling;
	}

	void DelayEnter ()
	{
		gfx.SetActive (false);
	}

	void DelayExit ()
	{

	}

	protected void MovingEnter ()
	{
		gfx.SetActive (true);

		#pragma warning disable 618
		//set start position
		Vector3 uiBeginPos = UIController.ScreenToUIWorld (screenStartPos);
		// Only x and y come from the screen mapping; the bling keeps its own z so its draw layer
		// is unchanged.
		uiBeginPos.Set (uiBeginPos.x, uiBeginPos.y, transform.position.z);
		transform.position = uiBeginPos;
		#pragma warning restore 618
	}

	void MovingUpdate (float deltaTime)
	{
		// The explode offset and the path to the end use separate curves, so the burst can fade
		// out while the bling travels.
		Vector3 offset = explodeDir * explodeCurve.Evaluate (stateFraction);
		Vector3 targetPos = Vector3.Lerp (screenStartPos, screenEndPos, toEndCurveCurve.Evaluate (stateFraction));
		targetPos += offset;

		Vector3 uiPos = UIController.ScreenToUIWorld (targetPos);
		uiPos.Set (uiPos.x, uiPos.y, transform.position.z);
		transform.position = uiPos;
	}

	protected void MovingExit ()
	{

	}

	protected void EndingEnter ()
	{
		if (onReachEnd != null) {
			onReachEnd ();
			// Cleared so a pooled instance reused later never calls a previous caller's callback.
			onReachEnd = null;//Don't send to others
		}
		gfx.SetActive (false);
	}

	protected void EndingUpdate (float deltaTime)
	{
	}

	protected void EndingExit ()
	{

	}

	protected void DespawnEnter ()
	{
		PoolManager.generalPool.Despawn (transform);
	}
}

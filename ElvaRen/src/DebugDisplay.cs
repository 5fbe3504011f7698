/*
 * A persistent singleton component that collects debug text, running counters and timed messages
 * in static collections, with static helpers that draw crosses and arrows through Debug.DrawLine
 * and convert viewport to screen coordinates. Every static entry point that touches the text
 * collections calls Create first, which spawns the hosting GameObject once. Update counts down
 * timed messages in unscaled time and drops a message's text entry when its last copy expires.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class DebugDisplay : MonoBehaviour
{
	private Texture2D whiteTexture;

	// =========================================================
	// =================== STATIC ==============================
	// =========================================================

	static Dictionary<string, float> _debugDisplayIncrementalValue = new Dictionary<string, float>();
	/// <summary>
	/// Parallel to messageTimes: index i in both lists refers to the same message, so entries must
	/// always be added and removed together.
	/// </summary>
	static List<string> messages = new List<string>();
	static List<float> messageTimes = new List<float>();
	static Dictionary<string, string> _debugDisplayText = new Dictionary<string, string>();
	static Dictionary<string, Dictionary<Color, DebugGraph>> _debugDisplayGraph = new Dictionary<string, Dictionary<Color, DebugGraph>>();
	private static DebugDisplay _instance;
	
	public static DebugDisplay Instance 
	{ 
		get 
		{ 
			if (_instance == null)
			{ 
				Create(); 
			}
			
			return _instance;
		} 
	}

	/// <summary>
	/// Awake runs inside AddComponent and sets _instance, so repeated calls after the first return
	/// early.
	/// </summary>
	public static void Create()
	{
		if (_instance != null)
			return;

		GameObject go = new GameObject();
		go.AddComponent<DebugDisplay>();
		go.name = "_DebugDisplay";
		OrganizeSceneHierachy.MoveToPermanentFrameworkFolder(go);
	}

	void Awake()
	{
		_instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void Start()
	{
		whiteTexture = new Texture2D(1, 1);
		whiteTexture.SetPixel(0, 0, Color.white);
	}

	void Update()
	{
		// Walks backwards so RemoveAt never shifts entries not yet visited. Unscaled time lets
		// messages expire even when Time.timeScale is 0.
		for (int i = messageTimes.Count - 1; i >= 0; i--)
		{
			messageTimes[i] -= Time.unscaledDeltaTime;
			if (messageTimes[i] <= 0f)
			{
				string expired = messages[i];
				messageTimes.RemoveAt(i);
				messages.RemoveAt(i);
				// Duplicate messages share one text key. If "Saved" is queued for 1s and then 3s,
				// its text stays until the 3s copy expires.
				if (!messages.Contains(expired))
					RemoveText(expired);
			}
		}
	}

	/// <summary>
	/// A missing key starts at 0, so two calls adding 2.5 show "2.5" and then "5".
	/// </summary>
	public static void AddToIncrementalValue(string key, float addedValue)
	{
		Create();
		if (!_debugDisplayIncrementalValue.ContainsKey(key))
		{
			_debugDisplayIncrementalValue[key] = 0f;
		}
		_debugDisplayIncrementalValue[key] += addedValue;
		DisplayText(key, _debugDisplayIncrementalValue[key].ToString());
	}

	public static void SetIncrementalValue(string key, float setValue)
	{
		Create();
		_debugDisplayIncrementalValue[key] = setValue;
		DisplayText(key, _debugDisplayIncrementalValue[key].ToString());
	}

	public static void DisplayText(string key, System.Object val)
	{
		Create();
		_debugDisplayText[key] = val.ToString();
	}

	public static void DisplayText(string key, string val)
	{
		Create();
		_debugDisplayText[key] = val;
	}

	public static void RemoveText(string key)
	{
		Create();
		if (_debugDisplayText.ContainsKey(key))
			_debugDisplayText.Remove(key);
	}

	public static void DisplayTimedMessage(string message, float duration)
	{
		Create();
		messageTimes.Add(duration);
		messages.Add(message);
		// The message itself is the text key, with an empty value.
		DisplayText(message, string.Empty);
	}
	
	public static void AddGraphTick(string key, Color color)
	{
	
	}

	public static void AddGraphValue(string key, Color color, float val, float minValue, float maxValue)
	{

	}
	
	public static void AddGraphValue(string key, Color color, float val)
	{
		
	}

	public static void DrawCross(Vector3 position, Color color)
	{
		DrawCross(position, Vector3.up, Vector3.forward, 1f, color, 0f);
	}

	public static void DrawCross(Vector3 position, Vector3 up, Vector3 forward, float size, Color color, float duration)
	{
		// With the default up and forward, right is (1,0,0). Each arm is size long and centred on
		// position.
		Vector3 right = Vector3.Cross(up, forward).normalized;
		Debug.DrawLine(position - up * size * 0.5f, position + up * size * 0.5f, color, duration);
		Debug.DrawLine(position - right * size * 0.5f, position + right * size * 0.5f, color, duration);
		Debug.DrawLine(position - forward * size * 0.5f, position + forward * size * 0.5f, color, duration);
	}

	public static void DrawArrowFromTo(Vector3 fromPos, Vector3 toPos, Color color, float duration)
	{
		Vector3 directionVec =  toPos - fromPos;
		Debug.DrawLine(fromPos, toPos, color, duration);

		// Horizontal perpendicular used to spread the arrowhead. Each cap ray has length 1 and
		// slants back 45 degrees from the tip. For a vertical arrow this cross product is zero, so
		// both rays point straight back.
		Vector3 offset = Vector3.Cross(directionVec, Vector3.up);

		Vector3 arrowCapPos = toPos;
		Vector3 arrowCapDirVec1 = -directionVec.normalized + offset.normalized;
		Vector3 arrowCapDirVec2 = -directionVec.normalized - offset.normalized;
		arrowCapDirVec1 = arrowCapDirVec1.normalized;
		arrowCapDirVec2 = arrowCapDirVec2.normalized;

		Debug.DrawRay(arrowCapPos, arrowCapDirVec1, color, duration);
		Debug.DrawRay(arrowCapPos, arrowCapDirVec2, color, duration);
	}

	public static Vector2 ViewportToScreenPosition(Vector2 viewportPosition)
	{
		return new Vector2(viewportPosition.x * Screen.width, viewportPosition.y * Screen.height);
	}

	public static Vector2 ScreenToViewportPosition(Vector2 screenPosition)
	{
		// Inverse of ViewportToScreenPosition, for example x 960 on a 1920-wide screen gives 0.5.
		return new Vector2(screenPosition.x / Screen.width, screenPosition.y / Screen.height);
	}
}

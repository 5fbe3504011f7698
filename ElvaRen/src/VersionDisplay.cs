/*
 * Each GUI pass, the client version from InfrastructureManager is drawn as a 200x20 label in the
 * screen's bottom-left corner.
 */
using UnityEngine;
using Lift.Infrastructure;

public class VersionDisplay : MonoBehaviour
{
	
	public GUIStyle versionStyle;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	void OnGUI ()
	{
		string version = InfrastructureManager.Instance.VersionData.ClientVersion;
		var rect = new Rect(0, Screen.height - 20, 200, 20);
		GUI.Label(rect, string.Format("Version: {0}", version), versionStyle);
	}
}

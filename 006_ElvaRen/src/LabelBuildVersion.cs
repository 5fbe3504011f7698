using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class LabelBuildVersion : MonoBehaviour
{
	private void Start()
	{
		// Set once in Start and never refreshed afterwards.
		GetComponent<UILabel>().text = BuildVersionInfo.GetName();
	}
}

/*
 * Writes the build version name into the UILabel on the same object once, when it starts.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class LabelBuildVersion : MonoBehaviour
{
	public LabelBuildVersion()
	{
	}

	protected internal LabelBuildVersion(System.UIntPtr dummy) : base(dummy)
	{
	}

	private void Start()
	{
		GetComponent<UILabel>().text = BuildVersionInfo.GetName();
	}
}

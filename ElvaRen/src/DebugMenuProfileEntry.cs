/*
 * Holds the labels and get/remove buttons of one debug profile row, with no logic.
 */
using UnityEngine;

public class DebugMenuProfileEntry : MonoBehaviour
{
	public UILabel entryLabel;

	public UILabel entryAmmount;

	public UIButton buttonGet;

	public UIButton buttonRemove;
}

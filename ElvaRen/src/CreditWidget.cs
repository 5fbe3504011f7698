/*
 * Holds two serialized labels and writes a credit entry's title and name into them when Set is
 * called.
 */
using ElvaRen.Framework;
using ElvaRen.Framework.Localization;

using UnityEngine;
using UnityEngine.Serialization;
using JsonFx.Json;

public class CreditWidget : MonoBehaviour
{
	[SerializeField]
	protected UILabel _title;

	[SerializeField]
	protected UILabel _name;

	public void Set(string title, string name)
	{
		_title.text = title;
		_name.text = name;
	}
}

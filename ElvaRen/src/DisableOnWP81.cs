/*
 * Deactivates its own game object in Awake when the OS version is major 8 with any nonzero minor.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;
using JsonFx.Json;

public class DisableOnWP81 : MonoBehaviour
{
	void Awake()
	{
		if((Environment.OSVersion.Version.Major == 8) && (Environment.OSVersion.Version.Minor != 0))
		{
			gameObject.SetActive(false);
		}
	}
}

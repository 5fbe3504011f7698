/*
 * Keeps an array of Unity objects as a serialized component field.
 */
using System;
using UnityEngine;


public class Referencer : MonoBehaviour
{
	public UnityEngine.Object[] references;
}

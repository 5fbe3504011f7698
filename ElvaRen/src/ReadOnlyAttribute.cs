/*
 * Property attribute that carries no data, and its constructor takes no arguments.
 */
using UnityEngine;

public class ReadOnlyAttribute : PropertyAttribute
{
	public ReadOnlyAttribute() { }
}

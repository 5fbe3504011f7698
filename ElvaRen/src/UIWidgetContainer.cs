/*
 * Defines an empty MonoBehaviour component with no behavior of its own.
 */
using UnityEngine;

/// <summary>
/// Lists it in the editor's Add Component menu.
/// </summary>
[AddComponentMenu("NGUI/Interaction/Widget Container")]
public class UIWidgetContainer : MonoBehaviour
{
}

/*
 * Holds the inspector-assigned panel, message label, two choice labels and two buttons of the
 * choice pop-up, and defines no behavior of its own.
 */
using UnityEngine;
using ElvaRen.Framework;
using ElvaRen.Framework.Localization;

namespace ElvaRen.Tentacles2Touch {
	/// <summary>
	/// Controlls the choice pop up.
	/// </summary>
	public class ChoiceController : MonoBehaviour {

		[SerializeField] protected AnimatedPanel _panel;
		[SerializeField] protected UILabel _messageLabel;
		[SerializeField] protected UILabel _choiceALabel;
		[SerializeField] protected UILabel _choiceBLabel;
		[SerializeField] protected UIButton _choiceAButton;
		[SerializeField] protected UIButton _choiceBButton;
	}
}

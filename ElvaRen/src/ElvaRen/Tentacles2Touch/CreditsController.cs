/*
 * Holds inspector references for the credits panel: a credits asset, a grid, a heading object and
 * a credit widget, with no behavior.
 */
using UnityEngine;
using ElvaRen.Framework;

namespace ElvaRen.Tentacles2Touch
{
	/// <summary>
	/// Controlls the credits panel.
	/// </summary>
	public class CreditsController : MonoBehaviour {

		[SerializeField] protected Object _creditsFile;
		[SerializeField] protected UIGrid _creditsGrid;
		[SerializeField] protected GameObject _headingObject;
		[SerializeField] protected CreditWidget _creditWidget;

	}
	
}

/*
 * Draws one heart as a fillable sprite showing the fraction, plus a full sprite shown only at
 * fraction 1 or more.
 */
using UnityEngine;

public class SimpleHealthHUDHeart : MonoBehaviour
{
	[SerializeField]
	protected UISprite _fillableHeart;
	[SerializeField]
	protected UISprite _fullHeart;

	public void SetFraction(float fraction)
	{
		_fullHeart.gameObject.SetActive(fraction >= 1);
		_fillableHeart.fillAmount = fraction;
	}
	
	public void ResetToFull()
	{
		_fillableHeart.fillAmount = 1;
		_fullHeart.gameObject.SetActive(true);
	}
}

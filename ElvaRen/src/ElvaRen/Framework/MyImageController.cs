/*
 * Shows the current user's profile image on a UITexture. It picks an identity on each enable and
 * replaces it when a ConnectionSucceeded message arrives. With _useSpecificSocialAccount set, only
 * the configured network is used. Otherwise Xbox Live is tried first and Facebook is the fallback.
 * Setting Person shows the default texture and then requests the image, which ImageFound applies.
 */
using Assets.Code.Framework.Social;
using Lift.Infrastructure;
using ElvaRen.Messages.Tentacles2Touch.SocialMessages;
using UnityEngine;

namespace ElvaRen.Framework;

public class MyImageController : MonoBehaviour
{
	[SerializeField]
	protected UITexture uiTexture;

	[SerializeField]
	protected Texture defaultTexture;

	[SerializeField]
	protected SocialAccount _SocialAccount;

	[SerializeField]
	protected bool _useSpecificSocialAccount;

	public SocialAccount SocialAccount
	{
		set
		{
			_SocialAccount = value;
		}
	}

	public Person Person
	{
		set
		{
			uiTexture.material = null;
			uiTexture.mainTexture = defaultTexture;
			if (value != null)
			{
				value.GetImageTexture(ImageFound, defaultTexture);
			}
		}
	}

	private void Start()
	{
		if (uiTexture == null)
		{
			uiTexture = GetComponent<UITexture>();
		}
		// Registered once in Start, not on every enable.
		MessageSystem.Register<ConnectionSucceeded>(OnConnect, this);
	}

	private void OnEnable()
	{
		if (uiTexture == null)
		{
			uiTexture = GetComponent<UITexture>();
		}
		if (_useSpecificSocialAccount)
		{
			// The result is used as is, even if its network is Unknown.
			Person = MonoSingleton<IdentityHandler>.Instance.GetSocialId(_SocialAccount);
			return;
		}
		Person socialId = MonoSingleton<IdentityHandler>.Instance.GetSocialId(SocialAccount.XBoxLive);
		// An Unknown network is treated as having no Xbox Live identity, so Facebook is used
		// whatever it returns.
		if (socialId.Network == SocialAccount.Unknown)
		{
			socialId = MonoSingleton<IdentityHandler>.Instance.GetSocialId(SocialAccount.Facebook);
		}
		Person = socialId;
	}

	private void OnConnect(ConnectionSucceeded message)
	{
		// Without a specific account, any connection replaces the image; with _SocialAccount set
		// to Facebook, an Xbox Live connection is ignored.
		if (!_useSpecificSocialAccount || message.Me.Network == _SocialAccount)
		{
			Person = message.Me;
		}
	}

	private void ImageFound(Texture texture)
	{
		uiTexture.mainTexture = texture;
	}
}

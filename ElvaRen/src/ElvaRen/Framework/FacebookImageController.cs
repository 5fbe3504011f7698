/*
 * Shows a person's image on a UITexture. Setting Person first shows the default texture, then asks
 * that person for its image, which arrives through ImageFound.
 */
using Assets.Code.Framework.Social;
using Lift.Infrastructure;
using UnityEngine;

namespace ElvaRen.Framework;

public class FacebookImageController : MonoBehaviour
{
	[SerializeField]
	protected UITexture uiTexture;

	[SerializeField]
	protected Texture defaultTexture;

	private Person person;

	public Person Person
	{
		get
		{
			return person;
		}
		set
		{
			// The reset runs even when value is null, so clearing Person leaves the default
			// texture showing.
			uiTexture.material = null;
			uiTexture.mainTexture = defaultTexture;
			person = value;
			if (person != null)
			{
				person.GetImageTexture(ImageFound, defaultTexture);
			}
		}
	}

	private void Start()
	{
		if (uiTexture == null)
		{
			uiTexture = GetComponent<UITexture>();
		}
	}

	private void ImageFound(Texture texture)
	{
		uiTexture.mainTexture = texture;
	}
}

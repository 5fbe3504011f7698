/*
 * Fills whichever UI elements are assigned with a challenge's icon, name, progress, description
 * and coin reward. When setFromCurrentGlobal is set, it refreshes every frame from the challenge
 * handler's active challenge.
 */
using UnityEngine;
using ElvaRen.Framework;

public class ChallengeWidget : MonoBehaviour {
	
	public UILabel nameLabel;
	public UILabel descriptionLabel;
	public UILabel progressLabel;
	public UILabel rewardLabel;
	public GameObject progressGroup;
	public UISprite icon;
	
	public bool setFromCurrentGlobal;
	
	public ChallengeWidget() {
		}

	public void UpdateWidget (BaseChallenge challenge) 
	{
		// A null challenge leaves every element showing its previous content.
		if(challenge == null)
			return;
			
		if(challenge.icon != null && icon != null)
		{
			icon.spriteName = challenge.icon.SpriteName;
			icon.atlas = challenge.icon.Atlas;
			icon.color = challenge.icon.Color;
		}
			
		if(nameLabel!=null)
			nameLabel.text = challenge.challengeName.Text;

		if(progressLabel!=null)
			progressLabel.text = challenge.GetProgressString();
		
		if(descriptionLabel!=null)	
			descriptionLabel.text = challenge.GetDescriptionString();

		// The reward always gets a leading plus, so 50 coins shows as "+50".
		if(rewardLabel!=null)	
			rewardLabel.text = "+" + challenge.reward.coins.ToString();
			
		if(progressGroup!=null)
		{
			if(challenge.ShowChallengeProgress == false)
			{
				progressGroup.SetActive(false);
			}
			else
			{
				progressGroup.SetActive(true);
			}
		}
	}
	
	private void Update()
	{
		// While this flag is on, the next frame overwrites anything passed to UpdateWidget by
		// hand.
		if(setFromCurrentGlobal)
			UpdateWidget(MonoRSCSingleton<ChallengeHandler, ChallengeHandler.Creator>.Instance.ActiveChallenge);
	}

}

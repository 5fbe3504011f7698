/*
 * Fills a reward display from a reward: the name and description labels, one rarity badge, and one
 * sub-widget for the reward's category, which then updates itself. An optional tap-to-collect
 * button sends an any-input message when clicked.
 */
using System;
using ElvaRen.Framework;
using UnityEngine;
using UnityEngine.Serialization;
using static ElvaRen.Messages.Tentacles2Touch.InputMessages;

 public class RewardWidget : MonoBehaviour {
    public UILabel RewardName;
    public UILabel RewardShortDescription;
    public UILabel RewardLongDescription;

	[SerializeField]
	protected RewardWidgetType _gearWidget;
    [SerializeField]
	protected RewardWidgetType _hammerWidget;
    [SerializeField]
	protected RewardWidgetType _goldWidget;
    [SerializeField]
	protected RewardWidgetType _ammoWidget;
    [SerializeField]
	protected RewardWidgetType _tokenWidget;

    [SerializeField]
    protected GameObject _rarityBronze;
    [SerializeField]
    protected GameObject _raritySilver;
    [SerializeField]
    protected GameObject _rarityGold;

    [SerializeField]
    protected UIButton _tapToCollectButton;
    

    private void Awake() {
        if(_tapToCollectButton != null) {
            // Registered once in Awake, so each tap sends an AnyInput message through the message
            // system.
            EventDelegate.Add(_tapToCollectButton.onClick, OnTap);
        }
    }

    private void OnTap() {
        MessageSystem.Send(new AnyInput());
    }

    public void UpdateWidget(BaseReward reward) {
        if (reward == null) {
			return;
		}

        // A label keeps its previous text when the reward has no value for it.
        if(RewardName != null && reward.RewardNameL != null) {
            RewardName.text = reward.RewardNameL;
        }

        if (RewardShortDescription != null && reward.ShortDescriptionL != null) {
            RewardShortDescription.text = reward.ShortDescriptionL;
        }

        if (RewardLongDescription != null && reward.LongDescriptionL != null) {
            RewardLongDescription.text = reward.LongDescriptionL;
        }

        // All badges are cleared first so a reused widget never shows two at once.
        _rarityBronze.SetActive(false);
        _raritySilver.SetActive(false);
        _rarityGold.SetActive(false);

        float rarity = reward.Rarity;
        // Rarity is banded at the half-steps: 4.0 shows gold, 3.0 silver, 2.0 bronze, and 1.5 or
        // below shows no badge.
        if(rarity > 3.5f) {
            _rarityGold.SetActive(true);
        } else if(rarity > 2.5f) {
            _raritySilver.SetActive(true);
        } else if(rarity > 1.5f) {
            _rarityBronze.SetActive(true);
        }

		// Unity's object truth test skips sub-widgets left unassigned in the inspector.
		if(_hammerWidget) {
			_hammerWidget.gameObject.SetActive(false);
		}
		if(_goldWidget) {
			_goldWidget.gameObject.SetActive(false);
		}
		if(_ammoWidget) {
			_ammoWidget.gameObject.SetActive(false);
		}
		if(_tokenWidget) {
			_tokenWidget.gameObject.SetActive(false);
		}
		if(_gearWidget) {
			_gearWidget.gameObject.SetActive(false);
		}

		RewardWidgetType w = null;
		
		// Ammo packs and power resources share one widget, and the four gear slots share another.
		switch(reward.AwardCategory) {
		case ItemCategory.Hammer:
			w = _hammerWidget; 
			break;
		case ItemCategory.Gold:
			w = _goldWidget;
			break;
		case ItemCategory.AmmoPack:
		case ItemCategory.PowerResource:
			w = _ammoWidget;
			break;
		case ItemCategory.ReviveToken:
			w = _tokenWidget; 
			break;
		case ItemCategory.Eye:
		case ItemCategory.Tentacle:
		case ItemCategory.Body:
		case ItemCategory.Trail:
			w = _gearWidget;
			break;
		default:
			// Any other category throws after every sub-widget has already been hidden, so none is
			// shown.
			throw new ArgumentOutOfRangeException(reward.AwardCategory.ToString());
		}
        
		if(w) {
			w.gameObject.SetActive(true);
			w.UpdateWidget(reward);
		}
    }
}

/*
 * Shows one level's entry in a list. The levelName, levelInfo and unlocked setters store the value
 * and push it to the child widgets "Name", "Info" and "Button_Play", which are looked up on first
 * use and then cached. levelIndex is only stored. The serialization hooks do nothing.
 */
using UnityEngine;


public class ShowLevelInfo : MonoBehaviour, IUnitySerializable {

private string _levelName;
private string _levelInfo;
private int _levelIndex;
private bool _unlocked;
	
private UIButton playButton;
private UILabel nameLabel;
private UILabel infoLabel;

#region properties (4) 

    public string levelName {
        get { return _levelName; }
        set {
            _levelName = value;
            
            // The child must exist when the setter first runs, because the lookup happens here and
            // not in Awake.
            if (nameLabel == null) {
                nameLabel = transform.Find("Name").GetComponent<UILabel>();
            }
            nameLabel.text = _levelName;
        }
    }

    public string levelInfo {
        get { return _levelInfo; }
        set {
            _levelInfo = value;
			
            if (infoLabel == null) {
                infoLabel = transform.Find("Info").GetComponent<UILabel>();
            }
            infoLabel.text = _levelInfo;
        }
    }

    public int levelIndex {
        get { return _levelIndex; }
        set {
            _levelIndex = value;
        }
    }

    public bool unlocked {
        get { return _unlocked; }
        set {
            _unlocked = value;
            
            if (playButton == null) {
                playButton = transform.Find("Button_Play").GetComponent<UIButton>();
            }
			// A locked level has its button collider turned off so it takes no clicks, and the
			// button's colour is updated to match.
			playButton.collider.enabled = _unlocked;
            playButton.UpdateColor(_unlocked, true);
        }
    }

    #endregion

    #region Serialization (3) 

    public override void Unity_Serialize() {
        return;
    }

    public override void Unity_Deserialize() {
        return;
    }

    public override void Unity_RemapPPtrs() {
        return;
    }

    #endregion 
} // class ShowLevelInfo 

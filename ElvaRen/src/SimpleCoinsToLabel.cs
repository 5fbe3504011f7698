/*
 * Shows vault coins plus sprint-session gold on a label. Increases show at once, and decreases
 * ease down within a second of real time. Vault and coin messages and OnEnable recompute the
 * target, and Update moves the shown value toward it.
 */
using UnityEngine;
using ElvaRen.Framework;
using ElvaRen.Messages.CommerceMessages;
using ElvaRen.Messages.Tentacles2Touch.SessionMessages;

public class SimpleCoinsToLabel : MonoBehaviour, IUnitySerializable
{
    [SerializeField]
    protected UILabel label;

    private int _wantedValue;
    /// <summary>
    /// Starting at -1 means a first total of zero or more counts as an increase and is shown at
    /// once.
    /// </summary>
    private int _currentValue = -1;

    private float _progress;

    private void Start()
    {
        MessageSystem.Register<VaultChanged>(OnVaultChanged, this.gameObject);
        MessageSystem.Register<CoinsChanged>(OnCoinsChanged,this.gameObject);
    }

    private void OnEnable()
    {
        OnCoinsChanged();
    }

    private void Update()
    {
        if (_wantedValue != _currentValue)
        {
            _progress += TimeUtils.realDeltaTime;

            if (_progress < 1.0f)
            {
                // Each frame lerps from the already-moved value, so the fall is faster than
                // linear. The cast truncates: going from 100 toward 50 at progress 0.5 gives 75.
                _currentValue = (int)Mathf.Lerp(_currentValue, _wantedValue, _progress);
            }
            else
            {
                _currentValue = _wantedValue;
            }

            SetText();
        }
    }
    
    private void OnVaultChanged(VaultChanged obj)
    {
        OnCoinsChanged();
    }
    private void OnCoinsChanged(CoinsChanged obj)
    {
       OnCoinsChanged();
    }

    private void OnCoinsChanged()
    {
        _wantedValue = IdentityHandler.Vault.Coins + SessionHandler.SprintSession.Gold;

        // Decreases keep the old value and animate down in Update.
        if (_wantedValue > _currentValue)
        {
           _currentValue = _wantedValue;
            SetText();  
        }
        else
        {
            // Resetting gives each decrease a fresh second of easing.
            _progress = 0;
        }
    }


    private void SetText()
    {
        label.text = _currentValue.ToString();
    }

    #region Serialization

    public override void Unity_Serialize()
    {
        UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(label);
    }

    public override void Unity_Deserialize()
    {
        label = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as UILabel;
    }

    public override void Unity_RemapPPtrs()
    {
        if (label != null) label = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(label) as UILabel;
    }

    #endregion
}

/// <summary>
/// At Start, sets the label to build version and environment name joined by a space.
/// </summary>
[UnityEngine.RequireComponent(typeof(UILabel))]
public class VersionWidget : UnityEngine.MonoBehaviour
{

    [UnityEngine.SerializeField]
    protected UILabel _label;

    void Start()
    {
        _label.text = BuildVersionInfo.Get().Version + " " + Core.ConfigurationOverride.Environment;
    }
}

/*
 * Keeps one handler per level that owns the current main camera path, falling back to a serialized
 * default path. Awake registers the instance and starts with the default path. SetNewMainPath
 * destroys any previous non-default path, subscribes to the new path's OnDestroyed event and
 * broadcasts OnMainPathReset. When a subscribed path is destroyed, the handler reverts to the
 * default path and broadcasts again.
 */
using UnityEngine;
using static ElvaRen.Messages.Tentacles2Touch.LevelMessages;
using ElvaRen.Framework;
using UnityEngine.Serialization;

public class CameraPathHandler : MonoBehaviour
{
    public CurveNodePath MainPath { get; private set; }
    private static CameraPathHandler _instance;
    public static bool IsLoaded { get { return _instance != null; } }
    /// <summary>
    /// When no instance has awoken, this logs an error and returns null; callers can check IsLoaded
    /// first.
    /// </summary>
    public static CameraPathHandler Instance
    {
        get
        {
            if (_instance)
                return _instance;

            Debug.LogError("Trying to acces CameraPathHandler before awake, or outside level");
            return null;
        }
    }
    [SerializeField]
    protected CurveNodePath defaultPath;
    private void Awake()
    {
        // A second handler destroys itself and leaves the first one registered.
        if (_instance != null)
        {
            Debug.LogError("Two instances of CameraPathHandler in level. THIS IS VERY BAD!!! Destroying this one now.");
            Destroy(gameObject);
            return;
        }
        _instance = this;

        MainPath = defaultPath;


    }

    void OnDestroyed()
    {

        MainPath = defaultPath;
        MessageSystem.Send(new OnMainPathReset());
    }

    public void SetNewMainPath(CurveNodePath newPath)
    {
        // The default path is never destroyed here. A replaced custom path is unsubscribed before
        // destruction so that its destroy event cannot reset MainPath to the default after the new
        // path has been set.
        if (MainPath != null && MainPath != defaultPath)
        {
            MainPath.OnDestroyed -= OnDestroyed;
            Destroy(MainPath.gameObject);
        }
            

        MainPath = newPath;
        MainPath.OnDestroyed += OnDestroyed;


        MessageSystem.Send(new OnMainPathReset());

    }

    /// <summary>
    /// Only the default path is persisted; MainPath is set from it again in Awake.
    /// </summary>
    public override void Unity_Serialize()
    {
        SerializedStateWriter.Instance.WriteUnityEngineObject(defaultPath);
    }

    public override void Unity_Deserialize()
    {
        defaultPath = SerializedStateReader.Instance.ReadUnityEngineObject() as CurveNodePath;
    }

    public override void Unity_RemapPPtrs()
    {
        if (defaultPath != null)
        {
            this.defaultPath = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(defaultPath) as CurveNodePath;
        }
    }
}

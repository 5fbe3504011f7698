/*
 * Drives a status panel and dialogs for social-network sign-in, logoff and cloud-save fetching, in
 * reaction to messages from MessageSystem. Awake registers eight handlers and closes the panel.
 * Connect and cloud-fetch messages open the panel with a status text, and success, failure or the
 * end of the fetch flow closes it. Questions and notices are sent as ShowChoiceDialouge or
 * ShowInfoDialouge messages whose callbacks send reply messages back. Two fields carry state
 * between calls: the person from an overwrite question, used in its reply, and a flag set by
 * Connect that decides whether a later failure shows a dialog.
 */
using UnityEngine;
using UnityEngine.Serialization;
using Assets.Code.Framework.Social;
using Lift.Infrastructure;
using ElvaRen.Framework;
using ElvaRen.Framework.Localization;
using static ElvaRen.Messages.Tentacles2Touch.IdentityMessages;
using ElvaRen.Messages.Tentacles2Touch.SocialMessages;
using ElvaRen.Messages.Tentacles2Touch.UIMessages;

namespace ElvaRen.Tentacles2Touch
{
/// <summary>
/// Holds no game logic of its own: each handler only updates the panel and label, or sends another
/// message, so the sequence of events is set by whoever sends the registered messages.
/// </summary>
public class FacebookLoginController : MonoBehaviour, IUnitySerializable
{
    #region Private fields
    /// <summary>
    /// Shown while a connection or cloud fetch is in progress. It is closed in Awake and by the
    /// success, failure and flow-complete paths.
    /// </summary>
    [SerializeField] protected AnimatedPanel _panel;
    /// <summary>
    /// Its text is replaced with the matching status string each time the panel is opened.
    /// </summary>
    [SerializeField] protected UILabel _messageLabel;

    [SerializeField]
    protected LocalizedString _connectingToFacebook;
    [SerializeField]
    protected LocalizedString _connectingToXbox;
    [SerializeField]
    protected LocalizedString _fetchingCloudSave;
    [SerializeField]
    protected LocalizedString _fetchedCloudSaveTrue;
    [SerializeField]
    protected LocalizedString _fetchedCloudSaveFalse;
    [SerializeField]
    protected LocalizedString _ok;

    [SerializeField]
    protected LocalizedString _facebookConnectMessage;
    [SerializeField]
    protected LocalizedString _facebookSwitchCancel;
    [SerializeField]
    protected LocalizedString _facebookSwitchAccept;

    [SerializeField]
    protected LocalizedString _identityConflictMessage;
    [SerializeField]
    protected LocalizedString _identityConflictOkButton;

    [SerializeField]
    protected LocalizedString _facebookAskLogoutMessage;
    [SerializeField]
    protected LocalizedString _facebookAskLogoutCancel;
    [SerializeField]
    protected LocalizedString _facebookAskLogoutAccept;

    [SerializeField]
    protected LocalizedString _askOverwriteSavegameMessage;
    [SerializeField]
    protected LocalizedString _askOverwriteSavegameAccept;
    [SerializeField]
    protected LocalizedString _askOverWriteSavegameCancel;
    [SerializeField]
    protected LocalizedString _connectFailedMessageFacebook;
    [SerializeField]
    protected LocalizedString _connectFailedMessageXbox;
    [SerializeField]
    protected LocalizedString _connectOKButton;

    /// <summary>
    /// Set by OnAskOverwriteSaveGame and read by both reply callbacks. A second question that
    /// arrives before the first is answered overwrites it, so either reply then carries the later
    /// person.
    /// </summary>
    private Person      _askOverwriteSavegamePerson;
    /// <summary>
    /// True from a Connect message until the next success or failure message. It lets
    /// OnConnectionFailed tell a failure the player asked for from one that arrives unrequested.
    /// </summary>
    private bool        _wasConnectionRequested = false;

    #endregion

    #region Unity Override Methods
    void Awake()
    {
        MessageSystem.Register<AskOverwriteSaveGame>(OnAskOverwriteSaveGame, gameObject);
        MessageSystem.Register<Connect>(OnConnect, gameObject);
        MessageSystem.Register<ConnectionSucceeded>(OnConnectionSucceeded, gameObject);
        MessageSystem.Register<ConnectionFailed>(OnConnectionFailed, gameObject);
        MessageSystem.Register<IdentityConflict>(OnIdentityConflict, gameObject);
        MessageSystem.Register<AskLogOff>(OnAskLogoff, gameObject);
        MessageSystem.Register<FetchCloudsave>(OnFetchingCloudSave, gameObject);
        MessageSystem.Register<FetchCloudSaveDone>(OnCloudSaveFetchResult, gameObject);

        // Starts closed, so the panel appears only once a connect or fetch message arrives.
        _panel.Close();
    }
    #endregion

    #region Private methods
    /// <summary>
    /// The person is stored rather than captured, because the reply callbacks take no arguments.
    /// The argument order is text, cancel label, accept label, cancel callback, accept callback, so
    /// cancel replies false and accept replies true.
    /// </summary>
    void OnAskOverwriteSaveGame(AskOverwriteSaveGame message)
    {
        _askOverwriteSavegamePerson = message.Me;

        MessageSystem.Send(new ShowChoiceDialouge(_askOverwriteSavegameMessage,
            _askOverWriteSavegameCancel, _askOverwriteSavegameAccept, OnDontOverwriteSavegameReply, OnOverwriteSavegameReply));
    }
    /// <summary>
    /// Dismissing the conflict notice runs ConnectFailedClosed, which closes the panel.
    /// _wasConnectionRequested is left as it is here.
    /// </summary>
    void OnIdentityConflict(IdentityConflict message)
    {
        MessageSystem.Send(new ShowInfoDialouge(_identityConflictMessage, _identityConflictOkButton, ConnectFailedClosed));
    }

    /// <summary>
    /// The panel stays open with this text until the player dismisses the result notice and
    /// OnCloudSaveFlowComplete runs.
    /// </summary>
    void OnFetchingCloudSave(FetchCloudsave message)
    {
        _messageLabel.text = _fetchingCloudSave.Text;
        _panel.Open();
    }

    /// <summary>
    /// Only the text differs between the two branches: WasSaveMerged picks the merged or not-merged
    /// string, and both use the same OK label and completion callback.
    /// </summary>
    void OnCloudSaveFetchResult(FetchCloudSaveDone message)
    {
        if(message.WasSaveMerged)
            MessageSystem.Send(new ShowInfoDialouge(_fetchedCloudSaveTrue, _ok, OnCloudSaveFlowComplete));
        else
            MessageSystem.Send(new ShowInfoDialouge(_fetchedCloudSaveFalse, _ok, OnCloudSaveFlowComplete));
    }

    /// <summary>
    /// Runs when the result notice is dismissed. It announces the end of the fetch flow first and
    /// then hides the panel.
    /// </summary>
    void OnCloudSaveFlowComplete()
    {
        MessageSystem.Send(new FetchCloudSaveFlowComplete());
        _panel.Close();
    }
    /// <summary>
    /// Facebook gets its own status text, and any other network falls through to the Xbox text.
    /// </summary>
    void OnConnect(Connect message)
    {
        if (message.Network == SocialAccount.Facebook)
        {
            _messageLabel.text = _connectingToFacebook.Text;
            _panel.Open();
        }
        else
        {
            _messageLabel.text = _connectingToXbox.Text;
            _panel.Open();
        }

        // Set on every Connect, whichever network was chosen. OnConnectionFailed reads it later.
        _wasConnectionRequested = true;
    }

    /// <summary>
    /// No callback is passed for cancel, so only accept leads anywhere, and what it leads to is
    /// always a Facebook LogOff.
    /// </summary>
    void OnAskLogoff(AskLogOff message)
    {
        MessageSystem.Send(new ShowChoiceDialouge(_facebookAskLogoutMessage,
            _facebookAskLogoutCancel, _facebookAskLogoutAccept, null, OnAskLogoffReply));
    }

    void OnAskLogoffReply()
    {
        MessageSystem.Send(new LogOff(SocialAccount.Facebook));
    }

    void OnOverwriteSavegameReply()
    {
        MessageSystem.Send(new ReplyOverwriteSaveGame(_askOverwriteSavegamePerson, true));
    }

    void OnDontOverwriteSavegameReply()
    {
        MessageSystem.Send(new ReplyOverwriteSaveGame(_askOverwriteSavegamePerson, false));
    }

    /// <summary>
    /// Clears the flag as well, so a stray failure that arrives later closes the panel without a
    /// dialog.
    /// </summary>
    void OnConnectionSucceeded(ConnectionSucceeded signal)
    {
        _panel.Close();
        _wasConnectionRequested = false;
    }

    void OnConnectionFailed(ConnectionFailed message)
    {
        // Reasons are compared by their enum order. A dialog appears only when this controller saw
        // a Connect and the reason is ordered after UserCancelled. A UserCancelled failure, or any
        // failure with no Connect before it, goes to the else branch and just closes the panel.
        if(_wasConnectionRequested && message.Reason > ConnectionFailed.Reasons.UserCancelled)
        {
            if(message.Network == SocialAccount.Facebook)
            {
                MessageSystem.Send(new ShowInfoDialouge(_connectFailedMessageFacebook, _connectOKButton, ConnectFailedClosed));
            }
            else
            {
                // For networks other than Facebook, the message text comes from
                // GlobalLocalizationsManager.Instance.XBLWP8ConnectionInfo rather than a field of
                // this component.
                MessageSystem.Send(new ShowInfoDialouge(GlobalLocalizationsManager.Instance.XBLWP8ConnectionInfo, _connectOKButton, ConnectFailedClosed));
            }
        }
        else
        {
            // Same result as dismissing a dialog: the panel closes, with nothing shown to the
            // player.
            ConnectFailedClosed();
        }

        // Cleared on every path, so a second failure with no new Connect is handled silently.
        _wasConnectionRequested = false;
    }

    /// <summary>
    /// Serves three callers: the dismiss callback of the conflict notice, the dismiss callback of
    /// the failure notice, and the direct call for silent failures.
    /// </summary>
    void ConnectFailedClosed()
    {
        _panel.Close();
    }
    #endregion

    #region IUnitySerializable
    /// <summary>
    /// Writes the two object references and then every LocalizedString, one by one in declaration
    /// order. Unity_Deserialize reads them back in exactly this order, so adding, removing or
    /// moving a field in one method must be mirrored in the other.
    /// </summary>
    public override void Unity_Serialize()
    {
        SerializedStateWriter.Instance.WriteUnityEngineObject(_panel);
        SerializedStateWriter.Instance.WriteUnityEngineObject(_messageLabel);
        // A null string is replaced with a new instance before writing, so every slot is always
        // written and the reader stays aligned.
        if (_connectingToFacebook == null) {
            _connectingToFacebook = new LocalizedString();
        }
        _connectingToFacebook.Unity_Serialize();
        if (_connectingToXbox == null) {
            _connectingToXbox = new LocalizedString();
        }
        _connectingToXbox.Unity_Serialize();
        if (_fetchingCloudSave == null) {
            _fetchingCloudSave = new LocalizedString();
        }
        _fetchingCloudSave.Unity_Serialize();
        if (_fetchedCloudSaveTrue == null) {
            _fetchedCloudSaveTrue = new LocalizedString();
        }
        _fetchedCloudSaveTrue.Unity_Serialize();
        if (_fetchedCloudSaveFalse == null) {
            _fetchedCloudSaveFalse = new LocalizedString();
        }
        _fetchedCloudSaveFalse.Unity_Serialize();
        if (_ok == null) {
            _ok = new LocalizedString();
        }
        _ok.Unity_Serialize();
        if (_facebookConnectMessage == null) {
            _facebookConnectMessage = new LocalizedString();
        }
        _facebookConnectMessage.Unity_Serialize();
        if (_facebookSwitchCancel == null) {
            _facebookSwitchCancel = new LocalizedString();
        }
        _facebookSwitchCancel.Unity_Serialize();
        if (_facebookSwitchAccept == null) {
            _facebookSwitchAccept = new LocalizedString();
        }
        _facebookSwitchAccept.Unity_Serialize();
        if (_identityConflictMessage == null) {
            _identityConflictMessage = new LocalizedString();
        }
        _identityConflictMessage.Unity_Serialize();
        if (_identityConflictOkButton == null) {
            _identityConflictOkButton = new LocalizedString();
        }
        _identityConflictOkButton.Unity_Serialize();
        if (_facebookAskLogoutMessage == null) {
            _facebookAskLogoutMessage = new LocalizedString();
        }
        _facebookAskLogoutMessage.Unity_Serialize();
        if (_facebookAskLogoutCancel == null) {
            _facebookAskLogoutCancel = new LocalizedString();
        }
        _facebookAskLogoutCancel.Unity_Serialize();
        if (_facebookAskLogoutAccept == null) {
            _facebookAskLogoutAccept = new LocalizedString();
        }
        _facebookAskLogoutAccept.Unity_Serialize();
        if (_askOverwriteSavegameMessage == null) {
            _askOverwriteSavegameMessage = new LocalizedString();
        }
        _askOverwriteSavegameMessage.Unity_Serialize();
        if (_askOverwriteSavegameAccept == null) {
            _askOverwriteSavegameAccept = new LocalizedString();
        }
        _askOverwriteSavegameAccept.Unity_Serialize();
        if (_askOverWriteSavegameCancel == null) {
            _askOverWriteSavegameCancel = new LocalizedString();
        }
        _askOverWriteSavegameCancel.Unity_Serialize();
        if (_connectFailedMessageFacebook == null) {
            _connectFailedMessageFacebook = new LocalizedString();
        }
        _connectFailedMessageFacebook.Unity_Serialize();
        if (_connectFailedMessageXbox == null) {
            _connectFailedMessageXbox = new LocalizedString();
        }
        _connectFailedMessageXbox.Unity_Serialize();
        if (_connectOKButton == null) {
            _connectOKButton = new LocalizedString();
        }
        _connectOKButton.Unity_Serialize();
    }
    public override void Unity_Deserialize()
    {
        // The `as` casts yield null when the stored object is not an AnimatedPanel or UILabel,
        // rather than throwing.
        _panel = SerializedStateReader.Instance.ReadUnityEngineObject() as AnimatedPanel;
        _messageLabel = SerializedStateReader.Instance.ReadUnityEngineObject() as UILabel;
        // Creates an instance when the field is null, so that each string has an object that can
        // read its own part of the stream.
        if (_connectingToFacebook == null) {
            _connectingToFacebook = new LocalizedString();
        }
        _connectingToFacebook.Unity_Deserialize();
        if (_connectingToXbox == null) {
            _connectingToXbox = new LocalizedString();
        }
        _connectingToXbox.Unity_Deserialize();
        if (_fetchingCloudSave == null) {
            _fetchingCloudSave = new LocalizedString();
        }
        _fetchingCloudSave.Unity_Deserialize();
        if (_fetchedCloudSaveTrue == null) {
            _fetchedCloudSaveTrue = new LocalizedString();
        }
        _fetchedCloudSaveTrue.Unity_Deserialize();
        if (_fetchedCloudSaveFalse == null) {
            _fetchedCloudSaveFalse = new LocalizedString();
        }
        _fetchedCloudSaveFalse.Unity_Deserialize();
        if (_ok == null) {
            _ok = new LocalizedString();
        }
        _ok.Unity_Deserialize();
        if (_facebookConnectMessage == null) {
            _facebookConnectMessage = new LocalizedString();
        }
        _facebookConnectMessage.Unity_Deserialize();
        if (_facebookSwitchCancel == null) {
            _facebookSwitchCancel = new LocalizedString();
        }
        _facebookSwitchCancel.Unity_Deserialize();
        if (_facebookSwitchAccept == null) {
            _facebookSwitchAccept = new LocalizedString();
        }
        _facebookSwitchAccept.Unity_Deserialize();
        if (_identityConflictMessage == null) {
            _identityConflictMessage = new LocalizedString();
        }
        _identityConflictMessage.Unity_Deserialize();
        if (_identityConflictOkButton == null) {
            _identityConflictOkButton = new LocalizedString();
        }
        _identityConflictOkButton.Unity_Deserialize();
        if (_facebookAskLogoutMessage == null) {
            _facebookAskLogoutMessage = new LocalizedString();
        }
        _facebookAskLogoutMessage.Unity_Deserialize();
        if (_facebookAskLogoutCancel == null) {
            _facebookAskLogoutCancel = new LocalizedString();
        }
        _facebookAskLogoutCancel.Unity_Deserialize();
        if (_facebookAskLogoutAccept == null) {
            _facebookAskLogoutAccept = new LocalizedString();
        }
        _facebookAskLogoutAccept.Unity_Deserialize();
        if (_askOverwriteSavegameMessage == null) {
            _askOverwriteSavegameMessage = new LocalizedString();
        }
        _askOverwriteSavegameMessage.Unity_Deserialize();
        if (_askOverwriteSavegameAccept == null) {
            _askOverwriteSavegameAccept = new LocalizedString();
        }
        _askOverwriteSavegameAccept.Unity_Deserialize();
        if (_askOverWriteSavegameCancel == null) {
            _askOverWriteSavegameCancel = new LocalizedString();
        }
        _askOverWriteSavegameCancel.Unity_Deserialize();
        if (_connectFailedMessageFacebook == null) {
            _connectFailedMessageFacebook = new LocalizedString();
        }
        _connectFailedMessageFacebook.Unity_Deserialize();
        if (_connectFailedMessageXbox == null) {
            _connectFailedMessageXbox = new LocalizedString();
        }
        _connectFailedMessageXbox.Unity_Deserialize();
        if (_connectOKButton == null) {
            _connectOKButton = new LocalizedString();
        }
        _connectOKButton.Unity_Deserialize();
    }
    /// <summary>
    /// Replaces the panel and label with the instances PPtrRemapper supplies, skipping any that are
    /// null. Each string remaps its own references.
    /// </summary>
    public override void Unity_RemapPPtrs()
    {
        if (_panel != null){
            _panel = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(_panel) as AnimatedPanel;
        }
        if (_messageLabel != null){
            _messageLabel = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(_messageLabel) as UILabel;
        }
        // Null strings are skipped here, whereas the serialize methods create them, so this method
        // never allocates.
        if (_connectingToFacebook != null) {
            _connectingToFacebook.Unity_RemapPPtrs();
        }
        if (_connectingToXbox != null) {
            _connectingToXbox.Unity_RemapPPtrs();
        }
        if (_fetchingCloudSave != null) {
            _fetchingCloudSave.Unity_RemapPPtrs();
        }
        if (_fetchedCloudSaveTrue != null) {
            _fetchedCloudSaveTrue.Unity_RemapPPtrs();
        }
        if (_fetchedCloudSaveFalse != null) {
            _fetchedCloudSaveFalse.Unity_RemapPPtrs();
        }
        if (_ok != null) {
            _ok.Unity_RemapPPtrs();
        }
        if (_facebookConnectMessage != null) {
            _facebookConnectMessage.Unity_RemapPPtrs();
        }
        if (_facebookSwitchCancel != null) {
            _facebookSwitchCancel.Unity_RemapPPtrs();
        }
        if (_facebookSwitchAccept != null) {
            _facebookSwitchAccept.Unity_RemapPPtrs();
        }
        if (_identityConflictMessage != null) {
            _identityConflictMessage.Unity_RemapPPtrs();
        }
        if (_identityConflictOkButton != null) {
            _identityConflictOkButton.Unity_RemapPPtrs();
        }
        if (_facebookAskLogoutMessage != null) {
            _facebookAskLogoutMessage.Unity_RemapPPtrs();
        }
        if (_facebookAskLogoutCancel != null) {
            _facebookAskLogoutCancel.Unity_RemapPPtrs();
        }
        if (_facebookAskLogoutAccept != null) {
            _facebookAskLogoutAccept.Unity_RemapPPtrs();
        }
        if (_askOverwriteSavegameMessage != null) {
            _askOverwriteSavegameMessage.Unity_RemapPPtrs();
        }
        if (_askOverwriteSavegameAccept != null) {
            _askOverwriteSavegameAccept.Unity_RemapPPtrs();
        }
        if (_askOverWriteSavegameCancel != null) {
            _askOverWriteSavegameCancel.Unity_RemapPPtrs();
        }
        if (_connectFailedMessageFacebook != null) {
            _connectFailedMessageFacebook.Unity_RemapPPtrs();
        }
        if (_connectFailedMessageXbox != null) {
            _connectFailedMessageXbox.Unity_RemapPPtrs();
        }
        if (_connectOKButton != null) {
            _connectOKButton.Unity_RemapPPtrs();
        }
    }
    #endregion
}
}

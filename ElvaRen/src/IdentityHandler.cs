/*
 * Manages the player's social identities (Facebook, Xbox Live) and the Lift backend login for a
 * singleton object, and owns the static Vault of coins and items. CreateAsync creates the instance
 * and returns a coroutine that waits for the save game, asks every registered social provider for
 * its connected person, loads the data syncers and starts an automatic login. Once the syncers
 * finish, it loads the Vault and sends IdentityInitDone. Later connections go through
 * ConnectionSucceeded and DoSocialConnection, which take turns through the _isLoggingIn flag and
 * settle conflicts by reloading, by asking to overwrite the save (answered in
 * ReplyOverwriteSaveGame), or by logging off. _socialData maps each network to its person, and Me
 * prefers Xbox Live, then Facebook, then a shared guest.
 */
using System; 
using System.Collections; 
using System.Collections.Generic; 
using Assets.Code.Framework.Social;
using Lift;
using Lift.Infrastructure;
using Lift.Infrastructure.FaceBook; 
using Lift.Infrastructure.XboxLive; 
using ElvaRen.Framework;
using ElvaRen.Messages.DataSyncMessages;
using ElvaRen.Messages.Tentacles2Touch;
using static ElvaRen.Messages.Tentacles2Touch.AdMessages; 
using static ElvaRen.Messages.Tentacles2Touch.IdentityMessages; 
using ElvaRen.Messages.Tentacles2Touch.SessionMessages; 
using ElvaRen.Messages.Tentacles2Touch.SocialMessages;  
using ElvaRen.Tentacles2Touch;
using UnityEngine;
 
public class IdentityHandler : MonoSingleton<IdentityHandler>
{
    public IdentityHandler()
    {
    }

    /// <summary>
    /// Passes the pointer argument straight on to the MonoSingleton base constructor.
    /// </summary>
    protected internal IdentityHandler(System.UIntPtr dummy) : base(dummy)
    {
    }

    /// <summary>
    /// Becomes true when the session already holds a save game or when SavegameLoadDone arrives;
    /// read from outside through IsSaveGameLoaded.
    /// </summary>
    private bool _saveGameLoaded;
	private bool _initDone; 
    /// <summary>
    /// True while an automatic login is running; DoSocialConnection waits for it to clear, so its
    /// logins run one after another, and the login callbacks reset it.
    /// </summary>
    private bool _isLoggingIn;  
    
    /// <summary>
    /// Shared guest person, built on first use by Guest.
    /// </summary>
    private static Person                           _guest;   
    /// <summary>
    /// Having a key for a network is what IsConnectedTo and GetSocialId treat as connected.
    /// </summary>
    private Dictionary<SocialAccount, Person> _socialData = new Dictionary<SocialAccount, Person>(); 
    /// <summary>
    /// Static and shared; the init coroutine reads its Count once, so providers added after that
    /// point are not asked.
    /// </summary>
    private static List<ISocialProvider> _socialProviders = new List<ISocialProvider>();
    
    /// <summary>
    /// Initialized in Awake, loaded from the save game at the end of init, and consolidated before
    /// each save.
    /// </summary>
    public static readonly Vault Vault = new Vault();   
    
    /// <summary>
    /// The caller must run the returned enumerator as a coroutine; initDoneCallback is invoked as
    /// its last step.
    /// </summary>
    public static IEnumerator CreateAsync(Action initDoneCallback)
    {  
        Create();
        return Instance.WaitForSyncersAndSaveGame(initDoneCallback);
    }
    
    /// <summary>
    /// Both report false while no instance is loaded, without touching Instance.
    /// </summary>
    public static bool IsSaveGameLoaded { get { return IsLoaded ? Instance._saveGameLoaded : false; } }
	public static bool IsInitDone { get { return IsLoaded ? Instance._initDone : false; } }

    private IEnumerator WaitForSyncersAndSaveGame(Action initDoneCallback)
    {
        // If a save game already exists, no handler is registered; otherwise the loop below waits
        // for SavegameLoadDone to flip the flag.
        _saveGameLoaded = SessionHandler.Instance.SaveGame != null; 
        Action<SavegameLoadDone> sgCallback = null;
        if (!_saveGameLoaded)
        {
            sgCallback = delegate(SavegameLoadDone m) { _saveGameLoaded = true; };
            MessageSystem.Register(
               sgCallback,
                Instance.gameObject);
        }
        while (!_saveGameLoaded) { yield return null; }

        // Read before any login starts, so it tells whether a Lift UID was stored before this run.
        var firstTimeUser = !HasLiftLogin;
        var syncersDone = false;

        // Registered before LoadAllSyncers so a SyncAllDone sent during loading is not lost.
        Action<SyncAllDone> syncCallback = (SyncAllDone message) => syncersDone = true;
        MessageSystem.Register(syncCallback, Instance.gameObject); 
        bool socialMismatch = false;
        
        // Countdown of provider replies; every reply decrements it, including null ones, so with
        // two providers where one answers null it still reaches 0.
        int socialCallbacksMissing = _socialProviders.Count;
        Action<Person> callback = delegate(Person person)
        {
            if (person != null)
            { 
                _socialData[person.Network] = person;
                
                if (person.Network == SocialAccount.Facebook)
                    Lift.Infrastructure.FaceBook.Manager.instance = new FacebookLogin(person);
                if (person.Network == SocialAccount.XBoxLive)
                    Lift.Infrastructure.XboxLive.Manager.instance = new XBoxLiveLogin(person);
                
                // A mismatch with the identity stored in the save game leads to a profile reset
                // once all providers have replied.
                if (SessionHandler.Instance.SaveGame.SocialIdentityMismatch(person))
                    socialMismatch = true;
            }
            socialCallbacksMissing--;
        };
        
        for (var i = 0; i < _socialProviders.Count; i++)
        { 
            _socialProviders[i].ConnectedPerson(callback);
        }
        
        DataSyncer.LoadAllSyncers();
        // Waits only for the providers while the syncers keep loading; if a provider never invokes
        // the callback, this loop never ends.
        while (socialCallbacksMissing > 0) { yield return null; }

        if (socialMismatch)
        {
            // Drops the loaded profile, the local login config and the session profile so the
            // login below starts fresh instead of reusing the mismatched account.
            InfrastructureManager.Instance.UserProfile.UnLoad();
            Login.DeleteLocalConfig();
            SessionHandler.Instance.ResetProfile();
        }

        _isLoggingIn = true;
        // Initial login allows 2 retries; OnInitialLogin sets it back to 5 for later logins.
        Login.MaxRetries = 2;
        // Started but not awaited: init goes on waiting for syncers, and OnInitialLogin runs
        // whenever the login ends, possibly after IdentityInitDone.
        StartCoroutine(Login.AutoLogin(InfrastructureManager.Instance.VersionData, OnInitialLogin));

        while (!syncersDone) { yield return null; }

        // The Vault loads only after all syncers are done, and then the temporary listeners are
        // removed.
        Vault.Load(SessionHandler.Instance.SaveGame);
        if (sgCallback != null) { MessageSystem.UnRegister(sgCallback); }
        MessageSystem.UnRegister(syncCallback);

        _initDone = true;

        MessageSystem.Send(new IdentityInitDone(firstTimeUser));

        initDoneCallback();
    }

    /// <summary>
    /// Must run before the init coroutine reaches its provider loop, or the provider is never
    /// asked.
    /// </summary>
    public static void AddSocialProvider(ISocialProvider provider)
    { 
        _socialProviders.Add(provider);
    }
    
    protected override void Awake()
    {
        base.Awake();

        Vault.Initialize();

        // LogOff messages that this class sends come back here, removing the network and
        // broadcasting Disconnected.
        MessageSystem.Register<LogOff>(LogOff, gameObject);

        MessageSystem.Register<ReplyOverwriteSaveGame>(ReplyOverwriteSaveGame, gameObject);
        MessageSystem.Register<BeforeSave>(BeforeSave, gameObject);

        OrganizeSceneHierachy.MoveToPermanentFrameworkFolder(gameObject);
    }

    /// <summary>
    /// Checks the encrypted store for a stored "LftUID" entry on every access, with no caching.
    /// </summary>
    public static bool HasLiftLogin
    {
        get
        {
            var loadSave = new Lift.SaveLoadEncrypted(false);
            return loadSave.Exists("LftUID");
        }
    }

    private void BeforeSave(BeforeSave message)
    {
        Vault.ConsolidateSaveData();        
    }
    
    public static Person Guest
    {
        get
        {
            if (_guest == null)
                _guest = Person.CreateGuest(TweakableData.Instance.GuestName.Text, TweakableData.Instance.GuestImage);
            return _guest;
        }
    }
 
    /// <summary>
    /// Falls back to Guest instead of null when the network has no entry.
    /// </summary>
    public Person GetSocialId(SocialAccount network)
    {
        if (_socialData.ContainsKey(network))
            return _socialData[network];
        return Guest;
    }

    public bool IsConnectedTo(SocialAccount network)
    {
        return _socialData.ContainsKey(network);
    }

    /// <summary>
    /// Order is Xbox Live, then Facebook, then Guest; a null stored under a network key falls
    /// through to the next choice.
    /// </summary>
    public Person Me
    {
        get
        {
            var xBoxLive = IsConnectedTo(SocialAccount.XBoxLive) ? GetSocialId(SocialAccount.XBoxLive) : null;
            if (xBoxLive != null)
                return xBoxLive;

            var facebook = IsConnectedTo(SocialAccount.Facebook) ? GetSocialId(SocialAccount.Facebook) : null;
            if (facebook != null)
                return facebook;

            return Guest;
        }
    }

    /// <summary>
    /// Compares against the person stored for the same network, or against Guest when that network
    /// has no entry.
    /// </summary>
    public bool IsThisMe(Person person)
    {
        if (person == null) return false;
        return object.Equals(GetSocialId(person.Network), person);
    }

    /// <summary>
    /// Callback of the initial AutoLogin, which is also passed again for the retry after a social
    /// conflict.
    /// </summary>
    private void OnInitialLogin(LoginStatus status, string gameConfig)
    {
        Login.MaxRetries = 5;

        Debug.Log("InitialLogin: " + status);
        // The profile and config are wiped and the same login is retried; _isLoggingIn stays true
        // until a result other than a conflict arrives.
        if (status == LoginStatus.LoginSocialConflict)
        {
            InfrastructureManager.Instance.UserProfile.UnLoad();
            Login.DeleteLocalConfig();
            SessionHandler.Instance.ResetProfile();
            StartCoroutine(Login.AutoLogin(InfrastructureManager.Instance.VersionData, OnInitialLogin));
            return;
        }
        
        // A social account that Lift rejected and whose person the save game does not hold is
        // disconnected and reported as failed.
        var failedSocial = SocialLogin.FailedValidation();
        if (failedSocial != SocialAccount.Unknown && !SessionHandler.Instance.SaveGame.HasSocialIdentity(_socialData[failedSocial]))
        {
            ResetSocialLogin(failedSocial);
            MessageSystem.Send(new ConnectionFailed(ConnectionFailed.Reasons.LiftFail, failedSocial));
            _socialData.Remove(failedSocial);
            MessageSystem.Send(new LogOff(failedSocial));
        }

        _isLoggingIn = false;
        
        // Connections are announced only after the login has settled, followed by the login status
        // and the new config.
        foreach (Person person in _socialData.Values)
        {
            MessageSystem.Send(new ConnectionSucceeded(person));
        }

        MessageSystem.Send(new LiftLoginDone(status));
        MessageSystem.Send(new NewSyncData(gameConfig));
    }
    
    /// <summary>
    /// Without a stored Lift login, it first runs a plain auto login and publishes its config, then
    /// connects the social account; failure is reported for that network.
    /// </summary>
    public void ConnectionSucceeded(Person me, bool automaticReloadOnConflict = false)
    {
        if (HasLiftLogin)
        {
            StartCoroutine(DoSocialConnection(me, automaticReloadOnConflict, false));
        }
        else
        {
            StartCoroutine(Login.AutoLogin(InfrastructureManager.Instance.VersionData, (status, gameconfig) =>
                {
                    if (status == LoginStatus.LoginSuccess )
                    {
                            MessageSystem.Send(new NewSyncData(gameconfig));
                            StartCoroutine(DoSocialConnection(me, automaticReloadOnConflict, false));
                    }
                    else
                    {
                        MessageSystem.Send(new ConnectionFailed(ConnectionFailed.Reasons.LiftFail, me.Network));
                    }
                }
            )
            );
        }
    }

    /// <summary>
    /// Waits until no other login runs, installs the login manager for this network, then logs in
    /// again with it.
    /// </summary>
    private IEnumerator DoSocialConnection(Person me, bool automaticReloadOnConflict, bool reloadOnSuccess)
    {
        while (_isLoggingIn)
        {
            yield return null;
        }
        _isLoggingIn = true;
        

        if (me.Network == SocialAccount.Facebook)
            Lift.Infrastructure.FaceBook.Manager.instance = new FacebookLogin(me);
        if (me.Network == SocialAccount.XBoxLive)
            Lift.Infrastructure.XboxLive.Manager.instance = new XBoxLiveLogin(me);

        StartCoroutine(Login.AutoLogin(InfrastructureManager.Instance.VersionData, (status, gameconfig) =>
        {
            if (status == LoginStatus.LoginSocialConflict)
            {
                // Forgets the local login and retries once with automatic reload off and
                // reloadOnSuccess on, so success reloads the game under the linked account.
                if (automaticReloadOnConflict)
                {
                    InfrastructureManager.Instance.UserProfile.UnLoad();
                    Login.DeleteLocalConfig();
                    SocialLogin.Unused(me.Network);
                    StartCoroutine(DoSocialConnection(me, false, true));

                }
                else
                {
                    ResetSocialLogin(me.Network);
                    // If another account is still connected, the conflict is reported and this
                    // network logged off; with none, the player is asked whether to overwrite the
                    // save.
                    if (_socialData.Count > 0)
                    {
                        MessageSystem.Send(new IdentityConflict());
                        MessageSystem.Send(new ConnectionFailed(ConnectionFailed.Reasons.SocialConflict, me.Network));
                        MessageSystem.Send(new LogOff(me.Network));
                    }
                    else
                    {
                        MessageSystem.Send(new AskOverwriteSaveGame(me));
                    }
                }
            }
            else if (status == LoginStatus.LoginSuccess)
            {
                _socialData[me.Network] = me;
    
                MessageSystem.Send(new ConnectionSucceeded(me));
                
                // True only after a profile was discarded (conflict reload or overwrite), so the
                // game reloads; otherwise cloud data is loaded on top.
                if (reloadOnSuccess)
                    SessionHandler.Instance.ReloadGame();
                else
                    SessionHandler.Instance.LoadCloud(false, false);
            }
            else
            {
                ResetSocialLogin(me.Network);
                MessageSystem.Send(new ConnectionFailed(ConnectionFailed.Reasons.LiftFail, me.Network));
                MessageSystem.Send(new LogOff(me.Network));
            }
            // Cleared for every outcome, so a retry started above can then take its turn.
            _isLoggingIn = false;
        }));
    }   

    /// <summary>
    /// Accepting discards the local login and reconnects with a reload on success; declining
    /// disconnects the network as cancelled by the user.
    /// </summary>
    private void ReplyOverwriteSaveGame(ReplyOverwriteSaveGame message)
    {
        if (message.OverwriteSave)
        {
            InfrastructureManager.Instance.UserProfile.UnLoad();
            Login.DeleteLocalConfig();
            SocialLogin.Unused(message.Me.Network);
            StartCoroutine(DoSocialConnection(message.Me, false, true));
        }
        else
        {
            ResetSocialLogin(message.Me.Network);
            MessageSystem.Send(new ConnectionFailed(ConnectionFailed.Reasons.UserCancelled, message.Me.Network));
            MessageSystem.Send(new LogOff(message.Me.Network));
        }
    }

	/// <summary>
	/// Facebook's manager is cleared, while Xbox Live's is replaced by an editor stub.
	/// </summary>
	private void ResetSocialLogin(SocialAccount network)
	{
		SocialLogin.Unused(network);
		if (network == SocialAccount.Facebook)
		{
			Lift.Infrastructure.FaceBook.Manager.instance = null;
		}
		else if (network == SocialAccount.XBoxLive)
		{
			Lift.Infrastructure.XboxLive.Manager.instance = new XboxLiveEditorStub(); 
		}
	}

    
         
    private void LogOff(LogOff message)
    {
        _socialData.Remove(message.Network);
        MessageSystem.Send(new Disconnected(message.Network));
    }

    /// <summary>
    /// Stores null persons for both networks instead of removing them, and marks both as unused for
    /// social login.
    /// </summary>
    public void Reset()
    {
        _socialData[SocialAccount.Facebook] = null;
        _socialData[SocialAccount.XBoxLive] = null;
        SocialLogin.Unused(SocialAccount.Facebook);
        SocialLogin.Unused(SocialAccount.XBoxLive);
    }
}

/*
 * Wraps a social Person as an IXboxLive source by copying the user id, security token and gamer
 * tag out of that person's data in the constructor. Every login and logout request method throws
 * NotImplementedException, so only the getters can be used.
 */
using System;
using Lift.Infrastructure.XboxLive;
using Assets.Code.Framework.Social;

using SocialAccount = Lift.Infrastructure.SocialAccount;

class XBoxLiveLogin : IXboxLive
{
    private ulong _xuid;
    private string _securityToken;
    private UserProfile _userProfile;
    
    public XBoxLiveLogin()
    {
    }

    public XBoxLiveLogin(Person me)
    {
        // For any other network the fields keep their defaults: Xuid is 0, and SecurityToken and
        // UserProfile are null.
        if (me.Network == SocialAccount.XBoxLive)
        {
            // Throws if the stored xuid value is not a valid unsigned 64-bit number.
            _xuid = UInt64.Parse(me.GetData("xuid"));
            // Each double quote becomes two backslashes followed by a quote, so a"b is stored as
            // a\\"b.
            _securityToken = me.GetData("token").Replace("\"","\\\\\"");
            _userProfile = new UserProfile { GamerTag = me.Name };
        }
    }
    
    #region "For Requests"
    public void StartAsyncLogIn()
    {
        throw new NotImplementedException();
    }

    public bool IsAsyncLogInComplete()
    {
        throw new NotImplementedException();
    }

    public LogInStatus EndAsyncLogin()
    {
        throw new NotImplementedException();
    }

    public void StartAsyncLogOut()
    {
        throw new NotImplementedException();
    }

    public LogOutStatus EndAsyncLogOut()
    {
        throw new NotImplementedException();
    }
    public bool IsAsyncLogOutComplete()
    {
        throw new NotImplementedException();
    }

    public void RegisterLogOutCallback(IXboxLiveLogOut o)
    {
        throw new NotImplementedException();
    }
    #endregion
    #region "For Getters"

    public UInt32 TitleId { get { return 0; } }
    public UInt64 Xuid { get { return _xuid; } }
    public string SecurityToken { get { return _securityToken; } }
    public UserProfile UserProfile { get { return _userProfile; }}
    #endregion
}

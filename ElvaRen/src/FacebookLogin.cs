/*
 * Presents a person who already signed in through Facebook as an IFaceBook session. The
 * constructor copies the token, email, id and name from the Person only when its network is
 * Facebook; any other network leaves the adapter logged out, with null token and user info. Each
 * Do coroutine runs its Start step, hands the End result straight to the callback when one is
 * given, and then ends without yielding a frame. Logout clears all three state fields, so a later
 * login reports failure.
 */
using System.Collections;
using System.Runtime.CompilerServices;

using Assets.Code.Framework.Social;
using Lift.Infrastructure;
using Lift.Infrastructure.FaceBook;

class FacebookLogin : IFaceBook
{
    #region Implementation of IFaceBook


    private string _accessToken;
    private UserInfo _userInfo;
    private bool _isLoggedIn;

    public FacebookLogin(Person me)
    {
        if(me.Network == SocialAccount.Facebook)
        {
            _accessToken = me.GetData("token");
            _userInfo = new UserInfo { email = me.GetData("email"), id = me.Id, name = me.Name};
            _isLoggedIn = true;
        }

    }

    private string _faceBookAppId = "YOUR_FACEBOOK_APP_ID";

    public string FaceBookAppId
    {
        get
        {
            return _faceBookAppId;
        }
        set { _faceBookAppId = value; }
    }

    public string FaceBookRedirectUri { get; set; }

    public string FaceBookAuth { get; set; }

    public string AccessToken
    {
        get { return _accessToken; }
    }

    public UserInfo UserInfo
    {
        get { return _userInfo; }
    }

    public bool IsLoggedIn
    {
        get { return _isLoggedIn; }
    }

    // The login itself was made by the phone's social layer before this adapter was built, so a
    // login completes at once with the state held here, and a logout only forgets it.

    public IEnumerator DoLogin(LoginCallback callback)
    {
        StartLogin();
        if (callback != null)
        {
            callback(EndLoginComplete());
        }
        yield break;
    }

    public void StartLogin()
    {
    }

    public bool IsLoginComplete()
    {
        return true;
    }

    public OperationResult EndLoginComplete()
    {
        // Success follows _isLoggedIn, and a failed result carries the error text together with a
        // null token, whether the person was never a Facebook account or logout has already run.
        return new OperationResult { Success = _isLoggedIn, ErrorMessage = _isLoggedIn ? string.Empty : "Not logged in to Facebook", Token = _accessToken };
    }

    public IEnumerator DoLogout(LogoutCallback callback)
    {
        StartLogout();
        if (callback != null)
        {
            callback(EndLogoutComplete());
        }
        yield break;
    }

    public void StartLogout()
    {
        _accessToken = null;
        _userInfo = null;
        _isLoggedIn = false;
    }

    public bool IsLogoutComplete()
    {
        return true;
    }

    public OperationResult EndLogoutComplete()
    {
        // Logout reports success every time, even when no session was held.
        return new OperationResult { Success = true };
    }

    #endregion
}

using System.Runtime.CompilerServices;

using Assets.Code.Framework.Social;
using Lift.Infrastructure.FaceBook;

class FacebookLogin : IFaceBook
{
    #region Implementation of IFaceBook


    private string _accessToken;
    private UserInfo _userInfo;
    private bool _isLoggedIn;

    public FacebookLogin(Person me)
    {
        // For any other network every field stays at its default: AccessToken and UserInfo null,
        // IsLoggedIn false.
        if(me.Network == Network.Facebook)
        {
            _accessToken = me.GetData("token");
            _userInfo = new UserInfo { email = me.GetData("email"), id = me.Id, name = me.Name};
            // Logged-in state comes from the stored profile alone; the token is not checked here.
            _isLoggedIn = true;
        }

    }

    public string FaceBookAppId
    {
        get
        {
            return "YOUR_FACEBOOK_APP_ID";
        }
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

    #endregion
}

/// <summary>
/// Login state: not logged in, logged in, or logged in through Facebook.
/// </summary>
public enum LoginState { NotLoggedIn, LoggedIn, LoggedInFacebook }

// Stand-in for the LoginPro asset: the session of the signed-in user (no network).
//
// The host's part: in the real asset the user signs in through LoginPro's own window. Here that is
// one call made by the host or a test: Session.SignIn(username) signs the user in and
// Session.SignOut() signs out. Neither is called by the game.
namespace LoginPro
{
    public static class Session
    {
        /// <summary>The signed-in user's name; empty when nobody is signed in.</summary>
        public static string Username { get; private set; } = string.Empty;

        public static bool LoggedIn { get; private set; }

        static Session()
        {
            UnityEngine.StandInPlayer.Resetting += SignOut;
        }

        /// <summary>Host's part: signs `username` in (the real asset's login window does this).</summary>
        public static void SignIn(string username)
        {
            Username = username;
            LoggedIn = true;
        }

        /// <summary>Host's part: signs the current user out.</summary>
        public static void SignOut()
        {
            Username = string.Empty;
            LoggedIn = false;
        }
    }
}

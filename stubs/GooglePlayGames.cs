// Stands in for the Google Play Games plug-in (GooglePlayGames): activating it changes nothing; sign-in goes through
// UnityEngine.Social, which answers that no account is signed in.
namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        static readonly PlayGamesPlatform instance = new PlayGamesPlatform();
        public static PlayGamesPlatform Activate() { return instance; }
    }
}

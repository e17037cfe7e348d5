// Stand-in for the Play Games plugin's PlayGamesUserProfile (only AvatarURL is read).
namespace GooglePlayGames
{
    public class PlayGamesUserProfile
    {
        public string AvatarURL { get; }
    }
}

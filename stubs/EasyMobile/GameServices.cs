// Stand-in for EasyMobile's GameServices: one local player signs in; the leaderboard and achievement screens print what was reported.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace EasyMobile
{
    public static class GameServices
    {
        static LocalPlayer localUser;

        public static readonly ISavedGameClient SavedGames = new SavedGameClient();
        public static readonly IRealTimeMultiplayerClient RealTime = new RealTimeClient();

        // The local player's sign-in does not fail here.
        public static event Action UserLoginFailed;

        // Signs in the player of this machine, named by the system account.
        public static void Init()
        {
            if (localUser != null)
                return;
            localUser = new LocalPlayer { userName = Environment.UserName };
            Debug.Log("GameServices: signed in as " + localUser.userName);
        }

        public static bool IsInitialized()
        {
            return localUser != null;
        }

        public static void SignOut()
        {
            if (localUser != null)
                Debug.Log("GameServices: " + localUser.userName + " signed out");
            localUser = null;
        }

        public static ILocalUser LocalUser
        {
            get { return localUser; }
        }

        // The game reports no score and unlocks no achievement.
        public static void ShowLeaderboardUI()
        {
            Debug.Log("Leaderboards: no score reported");
        }

        public static void ShowAchievementsUI()
        {
            Debug.Log("Achievements: none unlocked");
        }

        class LocalPlayer : ILocalUser
        {
            public string userName { get; set; }
            public string id { get { return userName; } }
            public Texture2D image { get { return null; } }
        }
    }
}

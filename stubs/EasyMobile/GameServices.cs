// Stand-in for EasyMobile's GameServices: one local player signs in; the leaderboard and achievement screens print what was reported.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace EasyMobile
{
    public static class GameServices
    {
        static LocalPlayer localUser;
        static readonly SavedGameClient savedGames = new SavedGameClient();
        static readonly RealTimeClient realTime = new RealTimeClient();

        /// <summary>
        /// Signs in the player of this machine, named by the system account.
        /// </summary>
        public static void Init()
        {
            if (localUser != null)
                return;
            localUser = new LocalPlayer(Environment.UserName);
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

        /// <summary>
        /// Null while nobody is signed in.
        /// </summary>
        public static ILocalUser LocalUser
        {
            get { return localUser; }
        }

        public static ISavedGameClient SavedGames
        {
            get { return savedGames; }
        }

        public static IRealTimeMultiplayerClient RealTime
        {
            get { return realTime; }
        }

        /// <summary>
        /// The game reports no score and unlocks no achievement, so the screens list nothing.
        /// </summary>
        public static void ShowLeaderboardUI()
        {
            Debug.Log(IsInitialized() ? "Leaderboards: no score reported" : "Leaderboards: not signed in");
        }

        public static void ShowAchievementsUI()
        {
            Debug.Log(IsInitialized() ? "Achievements: none unlocked" : "Achievements: not signed in");
        }

        class LocalPlayer : ILocalUser
        {
            public LocalPlayer(string name)
            {
                userName = name;
                id = name;
            }

            public string userName { get; private set; }
            public string id { get; private set; }
            public Texture2D image { get { return null; } }
        }
    }
}

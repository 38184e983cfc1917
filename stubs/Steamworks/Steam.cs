// Stands in for the Steamworks.NET client API: records the calls instead of talking to Steam.
using System.Collections.Generic;

namespace Steamworks
{
    public static class SteamAPI
    {
        public static bool Running { get; private set; }

        /// <summary>
        /// Always succeeds here, unlike Steamworks, where Init returns false when the Steam client
        /// isn't running.
        /// </summary>
        public static bool Init()
        {
            return Running = true;
        }

        public static void Shutdown()
        {
            Running = false;
        }
    }

    public static class SteamUserStats
    {
        public static readonly List<string> Achievements = new List<string>();
        public static int StoreCount { get; private set; }

        public static bool SetAchievement(string name)
        {
            if (Running) Achievements.Add(name);
            return Running;
        }

        public static bool StoreStats()
        {
            if (Running) StoreCount++;
            return Running;
        }

        private static bool Running => SteamAPI.Running;
    }
}

// Stand-in for the Steamworks API: the Steam service can't be had here, so the achievements set are
// kept in memory for this run (a new run of the host's side starts without them).
using System.Collections.Generic;

namespace Steamworks
{
    public static class SteamUserStats
    {
        static HashSet<string> achieved = new HashSet<string>();

        internal static void Forget() { achieved.Clear(); }

        public static bool SetAchievement(string pchName)
        {
            achieved.Add(pchName);
            return true;
        }

        public static bool StoreStats() { return true; }

        public static bool GetAchievement(string pchName, out bool pbAchieved)
        {
            pbAchieved = achieved.Contains(pchName);
            return true;
        }
    }
}

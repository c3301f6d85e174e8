// Stand-in for the Unity Ads service (no ad network here): it keeps the game id, is ready once
// initialised, and counts each ad shown.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static string gameId { get; private set; }
        public static int showCount { get; private set; }

        public static void Initialize(string gameId) => Advertisement.gameId = gameId;

        public static bool IsReady() => gameId != null;

        public static void Show() => showCount++;

        internal static void Reset() => gameId = null;
    }
}

// Stand-in for the GameAnalytics SDK (an analytics service): prints its calls.
namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static void Initialize() => System.Console.WriteLine("GameAnalytics: initialized");
    }
}

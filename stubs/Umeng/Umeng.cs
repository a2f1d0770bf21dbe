// Stand-in for the Umeng analytics kit, a plain service stand-in: nothing is sent anywhere, each
// call is logged.
using UnityEngine;

namespace Umeng
{
    public static class Analytics
    {
        public static void StartWithAppKeyAndChannelId(string appKey, string channelId) =>
            Debug.Log("Umeng: start, channel " + channelId);

        public static void SetLogEnabled(bool value) => Debug.Log("Umeng: log " + (value ? "on" : "off"));
    }

    public static class GA
    {
        public static void StartLevel(string level) => Debug.Log("Umeng: start level " + level);
        public static void FinishLevel(string level) => Debug.Log("Umeng: finish level " + level);
        public static void FailLevel(string level) => Debug.Log("Umeng: fail level " + level);
    }
}

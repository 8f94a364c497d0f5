// Stand-in for the GameAnalytics SDK: each event the game sends is printed as one line instead of
// being queued for the analytics server.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace GameAnalyticsSDK
{
    public enum GAResourceFlowType { Source = 1, Sink = 2 }

    public enum GAProgressionStatus { Start = 1, Complete = 2, Fail = 3 }

    /// <summary>The SDK's settings asset: the values allowed for custom dimension 01.</summary>
    public class Settings
    {
        public List<string> CustomDimensions01 = new List<string>();
    }

    public static class GameAnalytics
    {
        static readonly Settings settings = new Settings();

        public static Settings SettingsGA => settings;

        public static void NewDesignEvent(string eventName)
        {
            Send("design " + eventName);
        }

        public static void NewResourceEvent(GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId)
        {
            Send("resource " + flowType + " " + currency + " " + amount.ToString(CultureInfo.InvariantCulture) + " " + itemType + ":" + itemId);
        }

        public static void NewProgressionEvent(GAProgressionStatus status, string progression01)
        {
            Send("progression " + status + " " + progression01);
        }

        public static void NewProgressionEvent(GAProgressionStatus status, string progression01, int score)
        {
            Send("progression " + status + " " + progression01 + " score " + score);
        }

        public static void NewProgressionEvent(GAProgressionStatus status, string progression01, string progression02, int score)
        {
            Send("progression " + status + " " + progression01 + ":" + progression02 + " score " + score);
        }

        public static void NewProgressionEvent(GAProgressionStatus status, string progression01, string progression02, string progression03)
        {
            Send("progression " + status + " " + progression01 + ":" + progression02 + ":" + progression03);
        }

        public static void NewProgressionEvent(GAProgressionStatus status, string progression01, string progression02, string progression03, int score)
        {
            Send("progression " + status + " " + progression01 + ":" + progression02 + ":" + progression03 + " score " + score);
        }

        public static void NewBusinessEvent(string currency, int amount, string itemType, string itemId, string cartType)
        {
            Send("business " + currency + " " + amount + " " + itemType + ":" + itemId + " cart " + cartType);
        }

        /// <summary>Only a value listed in SettingsGA.CustomDimensions01 is taken; another is refused.</summary>
        public static void SetCustomDimension01(string dimension)
        {
            if (!settings.CustomDimensions01.Contains(dimension))
            {
                Send("custom dimension 01 \"" + dimension + "\" refused: not in CustomDimensions01");
                return;
            }
            Send("custom dimension 01 = " + dimension);
        }

        static void Send(string text)
        {
            Device.Show("analytics", text);
        }
    }
}

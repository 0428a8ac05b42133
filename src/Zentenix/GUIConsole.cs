/*
 * Translates Unity log severities into the console's filter categories, and those categories into
 * display colors, so a log entry's LogType can be turned into a filter and then a text tint by
 * chaining GetFilter and GetContentColor. It also holds two fixed lists of text keys used by the
 * game's text loading.
 */
using System;
using UnityEngine;

namespace Zentenix
{
    internal static class LogTypeExtension
    {
        /// <summary>
        /// Folds Unity's log types into three filter buckets: Exception and Assert join Error in
        /// the Error bucket, so filtering by errors also shows those entries.
        /// </summary>
        internal static GUIConsole.LogFilter GetFilter(this LogType self)
        {
            switch (self)
            {
                case LogType.Error:
                case LogType.Exception:
                case LogType.Assert:
                    return GUIConsole.LogFilter.Error;
                case LogType.Warning:
                    return GUIConsole.LogFilter.Warning;
                case LogType.Log:
                    return GUIConsole.LogFilter.Log;
                // Reached only by values outside the listed cases, which fall back to All instead
                // of throwing.
                default:
                    return GUIConsole.LogFilter.All;
            }
        }
    }

    internal static class LogFilterExtension
    {
        /// <summary>
        /// Log and any unlisted filter, including All, draw in white; for example,
        /// LogType.Exception goes through GetFilter to Error and then to red.
        /// </summary>
        internal static Color GetContentColor(this GUIConsole.LogFilter self)
        {
            switch (self)
            {
                case GUIConsole.LogFilter.Log: return Color.white;
                case GUIConsole.LogFilter.Warning: return Color.yellow;
                case GUIConsole.LogFilter.Error: return Color.red;
                default: return Color.white;
            }
        }
    }

    /// <summary>
    /// Holds only static key arrays and no instance state, so its members are used without creating
    /// an instance.
    /// </summary>
    public class DefaultLoadText
    {
        // Boot時に必ずロードされる運営・アドオン表示用テキスト.
        public static readonly string[] FirstText =
        {
       "TEXT_SYSTEM",
       "TEXT_CLIENT_INNER_ERROR",
       "TEXT_TITLE",
     };
    // 各ページで随時ロードされる運営・アドオン表示用テキスト.
    public static readonly string[] AddOnText =
    {
        "TEXT_ERROR",
        "TEXT_SECRETARY",
        "TEXT_INNING_DETAIL",
        "TEXT_EVENT_LOG",
        "TEXT_EVENTDATA",
        "TEXT_COMM",
        "TEXT_NPB_NAME",
        "TEXT_ABROAD",
        "TEXT_PRESENT",
        "TEXT_QUEST",
        "TEXT_HOMETOWN",
        "TEXT_SCOUT",
        "TEXT_ORGANIZATION",
        "TEXT_MANAGER",
        "TEXT_COLOR",
        "TEXT_PENNANT",
        "TEXT_SKILL",
        "TEXT_MAIN",
        "TEXT_CONTRACT",
        "TEXT_TRAINING",
        "TEXT_REWARD",
        "TEXT_SUPPORT",
        "TEXT_ORIGINAL",
        "TEXT_OWNER",
        "TEXT_SHOP",
        "TEXT_TUKUBALL",
        "TEXT_FANCLUB",
        "TEXT_FRIEND",
        "TEXT_EXCITE",
        "TEXT_EVENT",
        "TEXT_LOGINBONUS",
        "TEXT_TOURNAMENT",
        "TEXT_TICKET",
        "TEXT_BIG_CARD",
        "TEXT_TUTORIAL",
        "TEXT_OPTION",
        "TEXT_EVENT_FIGHTING",
        "TEXT_NPBTEAMDATA",
        "TEXT_TRAININGDATA",
        "TEXT_EVENT_TRAINING",
        "TEXT_EVENT_DREAMSCOUT",
        "TEXT_ITEMDATA",
        "TEXT_GUILD",
        "TEXT_EVENT_GVG",
        "TEXT_BEGINNER",
        "TEXT_POTENTIAL",
        };
    }

}

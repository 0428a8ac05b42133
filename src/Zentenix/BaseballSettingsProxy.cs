/*
 * Static properties give the match playback settings. Each one takes its value from
 * UIBaseballHelper.sceneInfo when that is set, and otherwise from a settings asset loaded lazily
 * from Resources. StadiumLevel and MaxGallery are derived from StadiumType, so they follow
 * whichever source StadiumType used. The Settings property keeps the asset in a static field
 * shared by every caller. Assigning it replaces the asset for all later reads, and setting it to
 * null makes the next read load from Resources again.
 */
using UnityEngine;

using Zentenix.Baseball;

namespace Zentenix
{
    /*-------------------------------------*/
    /// <summary>
    /// ゲーム再生設定proxy.
    /// </summary>
    /*-------------------------------------*/
    internal static class BaseballSettingsProxy
    {
        /// <summary>
        /// Cache behind Settings; it stays null until the first read or an explicit assignment.
        /// </summary>
        private static BaseballSettingsScriptableObject _settings;

        /*-------------------------------------*/
        /// <summary>
        /// スタジアム種別
        /// </summary>
        /*-------------------------------------*/
        public static int StadiumType
        {
            get
            {
                if (UIBaseballHelper.sceneInfo != null)
                {
                    return UIBaseballHelper.sceneInfo.param.data.staduimType;
                }

                // The fallback maps the asset's stadium level 1 to 6 onto stadium types 1, 3, 5,
                // 7, 9 and 10. Any other level, including 0, gives type 1.
                switch (Settings.stadiumLevel)
                {
                case 1:
                    return 1;

                case 2:
                    return 3;

                case 3:
                    return 5;

                case 4:
                    return 7;

                case 5:
                    return 9;

                case 6:
                    return 10;

                default:
                    return 1;
                }
            }
        }

        /*-------------------------------------*/
        /// <summary>
        /// スタジアムレベル(Playbackセットアップ用)
        /// </summary>
        /*-------------------------------------*/
        public static int StadiumLevel
        {
            get
            {
                // Types are turned back into levels in pairs: 1 and 2 give 1, 3 and 4 give 2, and
                // so on up to 9 giving 5 and 10 giving 6. From the asset fallback, level 4 becomes
                // type 7 and then level 4 again. Types 2, 4, 6 and 8 can only come from scene
                // info.
                switch (StadiumType)
                {
                case 1:
                case 2:
                    return 1;

                case 3:
                case 4:
                    return 2;

                case 5:
                case 6:
                    return 3;

                case 7:
                case 8:
                    return 4;

                case 9:
                    return 5;

                case 10:
                    return 6;

                default:
                    return 1;
                }
            }
        }

        /*--------------------------------------*/
        /// <summary>
        /// 観客数取得.
        /// </summary>
        /*--------------------------------------*/
        public static int NumGallery
        {
            get
            {
                if (UIBaseballHelper.sceneInfo != null)
                {
                    return UIBaseballHelper.sceneInfo.param.data.spectator;
                }

                return Settings.numGallery;
            }
        }

        /*--------------------------------------*/
        /// <summary>
        /// 観客数最大値取得.
        /// </summary>
        /*--------------------------------------*/
        public static int MaxGallery
        {
            get
            {
                int stadium = StadiumType;
                // Each stadium type has a fixed ceiling, from 15000 for type 1 up to 65000 for
                // type 10. Unknown types use the type 1 value.
                switch (stadium)
                {
                case 1:
                    return 15000;

                case 2:
                    return 17000;

                case 3:
                    return 21000;

                case 4:
                    return 23500;

                case 5:
                    return 29000;

                case 6:
                    return 33000;

                case 7:
                    return 40000;

                case 8:
                    return 45000;

                case 9:
                    return 55000;

                case 10:
                    return 65000;

                default:
                    return 15000;
                }
            }
        }

        /*-------------------------------------*/
        /// <summary>
        /// 試合時間帯(デーorナイター)取得.
        /// </summary>
        /*-------------------------------------*/
        public static bool IsNightGame
        {
            get
            {
                if (UIBaseballHelper.sceneInfo != null)
                {
                    // Scene info stores the time zone as an integer, and only the value 1 counts
                    // as night.
                    return UIBaseballHelper.sceneInfo.param.data.timeZone == 1;
                }

                return Settings.isNightGame;
            }
        }

        /*-------------------------------------*/
        /// <summary>
        /// アンパイアボイス.
        /// </summary>
        /*-------------------------------------*/
        public static string umpireCueSheetName
        {
            get
            {
                if (UIBaseballHelper.sceneInfo != null)
                {
                    // Voice 1 or 2 is chosen by the parity of the game id: an id of 7 gives 7 % 2
                    // + 1 = 2, so game_umpire_02. If gameId is a signed type holding a negative
                    // odd value, the remainder is -1 and the sum is 0, which the clamp raises to
                    // 1.
                    int randomId = (int)(UIBaseballHelper.sceneInfo.param.gameId % 2) + 1;
                    return string.Format("game_umpire_0{0}", Mathf.Clamp(randomId, 1, 2));
                }
                else
                {
                    // The asset's umpireVoiceType is used without clamping; its Range attribute
                    // only limits the inspector slider.
                    return string.Format("game_umpire_0{0}", Settings.umpireVoiceType);
                }
            }
        }

        /*-------------------------------------*/
        /// <summary>
        /// アンパイアあクセスファイル.
        /// </summary>
        /*-------------------------------------*/
        public static string umpireAcbFilePath
        {
            get
            {
                if (UIBaseballHelper.sceneInfo != null)
                {
                    // Uses the same parity rule as umpireCueSheetName, so for the same scene info
                    // the .acb file name pairs with the cue sheet name.
                    int randomId = (int)(UIBaseballHelper.sceneInfo.param.gameId % 2) + 1;
                    return string.Format("game_umpire_0{0}.acb", Mathf.Clamp(randomId, 1, 2));
                }
                else
                {
                    return string.Format("game_umpire_0{0}.acb", Settings.umpireVoiceType);
                }
            }
        }

        /*-------------------------------------*/
        /// <summary>
        /// オーナーレベル取得.
        /// </summary>
        /*-------------------------------------*/
        public static int OwnerLevel
        {
            get
            {
                if (UIBaseballHelper.sceneInfo != null)
                {
                    return UIBaseballHelper.sceneInfo.param.data.homeOwnerLevel;
                }

                // Only the asset fallback is floored at 1, so a level of 0 or below there reads as
                // 1. The scene info value is returned unchanged.
                return Mathf.Max(1, Settings.ownerLevel);
            }
        }

        /*-------------------------------------*/
        /// <summary>
        /// 優勝したか.
        /// </summary>
        /*-------------------------------------*/
        public static bool WinChampionShip
        {
            get
            {
                if (UIBaseballHelper.sceneInfo != null)
                {
                    // As with the time zone, only the integer 1 counts as a win.
                    return UIBaseballHelper.sceneInfo.param.data.winChampionShip == 1;
                }

                return Settings.championShip;
            }
        }

        /*-------------------------------------*/
        /// <summary>
        /// 試合種別取得.
        /// </summary>
        /*-------------------------------------*/
        public static UIBaseballHelper.GameType GameType
        {
            get
            {
                if (UIBaseballHelper.sceneInfo != null)
                {
                    return UIBaseballHelper.sceneInfo.param.GameType;
                }

                return Settings.gameType;
            }
        }

        /*--------------------------------------*/
        /// <summary>
        /// 設定値を取得.
        /// </summary>
        /*--------------------------------------*/
        public static BaseballSettingsScriptableObject Settings
        {
            get
            {
                if (_settings == null)
                {
                    // Resources.Load returns null when no asset is at this path. The cache then
                    // stays null, so the load is tried again on the next read.
                    _settings = Resources.Load<BaseballSettingsScriptableObject>("TestData/BaseballPlaySettings");
                }
                return _settings;
            }
            set
            {
                _settings = value;
            }
        }
    }
}

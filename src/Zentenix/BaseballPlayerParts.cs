/*
 * Maps appearance choices (wristbands, elbow pads, shin guards, helmets, caps, hair, beards and
 * glasses) to the names of model objects inside the player prefab, and maps glasses to a material
 * file name. Some getters index the static name lists directly. Others look up two-key tables
 * keyed by equipment type and side, which are built on first access from those same lists by
 * position. Reordering a list therefore changes what every getter built on it returns. Glasses
 * material names also depend on BaseballPlatform.IsMobile.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zentenix
{
    /// <summary>
    /// プレハブに入っているモデルの名前で、特定の装備に関するもの.
    /// </summary>
    public class BaseballPlayerParts
    {
        #region static constants.

        /// <summary>
        /// Order matters: ElbowPadList takes indices 0 and 2 for the WRIST pad and 1 and 3 for
        /// BRG1, so left entries must stay before right ones.
        /// </summary>
        public static readonly List<string> ArmGuardName = new List<string>(){
            "Parts_ArmGuard_L_a",
            "Parts_ArmGuard_L_b",
            "Parts_ArmGuard_R_a",
            "Parts_ArmGuard_R_b",
        };

        public static readonly List<string> LegGuardName = new List<string>(){
            "Parts_LegGuard_L",
            "Parts_LegGuard_R",
        };

        /// <summary>
        /// Indices 0 to 2 are the left a, b, c bands and 3 to 5 the right ones. WristBandList pairs
        /// BRG1 with 0/3, BRG2 with 1/4 and WRIST with 2/5.
        /// </summary>
        public static readonly List<string> WristName = new List<string>(){
            "Parts_Wrist_L_a",
            "Parts_Wrist_L_b",
            "Parts_Wrist_L_c",
            "Parts_Wrist_R_a",
            "Parts_Wrist_R_b",
            "Parts_Wrist_R_c",
        };

        public static readonly List<string> UmpireEquipment = new List<string>(){
            "Parts_ballBag",
            "Parts_mask",
        };

        /// <summary>
        /// GetHelmet reads index 0 for LEFT and index 1 for every other side value.
        /// </summary>
        public static readonly List<string> HelmetName = new List<string>(){
            "Parts_Helmet_L",
            "Parts_Helmet_R",
        };

        public static readonly List<string> CapName = new List<string>(){
            "Parts_Cap01",
        };

        public static readonly List<string> CatcherHelmetName = new List<string>(){
            "Parts_Helmet",
        };

        public static readonly List<string> CatcherMaskName = new List<string>(){
            "Parts_ProtectorMask",
        };

        public static readonly List<string> ManagerGlassName = new List<string>(){
            "Parts_sunglass",
        };

        /// <summary>
        /// GetHair indexes this list with the HairModel integer value as is, so that value must
        /// fall in 0 to 4 or the List indexer throws.
        /// </summary>
        public static readonly List<string> HairName = new List<string>(){
            "Parts_Hair01",
            "Parts_Hair02",
            "Parts_Hair03",
            "Parts_Hair04",
            "Parts_Hair05",
        };

        /// <summary>
        /// GetBeard indexes this list with the BeardModel value minus one, so beard values 1 to 4
        /// map to indices 0 to 3.
        /// </summary>
        public static readonly List<string> BeardName = new List<string>(){
            "Parts_Beards01",
            "Parts_Beards02",
            "Parts_Beards03",
            "Parts_Beards04",
        };

        /// <summary>
        /// Indices 0 to 2 hold the model for variants 1 to 3 of every glasses family in
        /// GetEyeGlasses.
        /// </summary>
        public static readonly List<string> GlassesName = new List<string>(){
            "Parts_Glasses01",
            "Parts_Glasses02",
            "Parts_Glasses03",
        };

        #endregion


        #region Public static methods.

        /// <summary>
        /// The ContainsKey check turns any type and side pair missing from WristBandList into an
        /// empty string instead of a lookup failure.
        /// </summary>
        public static string GetWristBand(Define.Player.WristbandType t, Define.Player.RightAndLeft r)
        {
            if (WristBandList.ContainsKey(t, r) == true) {
                return WristBandList[t, r];
            }
            return string.Empty;
        }
        
        /// <summary>
        /// Returns two names for BRG1, one for WRIST and an empty list for any other type. For
        /// example, BRG1 with RIGHT gives ArmGuardName[3] then ArmGuardName[2], which is
        /// Parts_ArmGuard_R_b followed by Parts_ArmGuard_R_a.
        /// </summary>
        public static List<string> GetElbowPad(Define.Player.ElbowPadType t, Define.Player.RightAndLeft r)
        {
            List<string> list = new List<string>();
            var dic = ElbowPadList;
            if (t == Define.Player.ElbowPadType.BRG1) { // ElbowPadType が 1 の時は、右[左]のエルボ＆リストがセットになる.
                list.Add(dic[Define.Player.ElbowPadType.BRG1, r]);
                list.Add(dic[Define.Player.ElbowPadType.WRIST, r]);
            } else if (t == Define.Player.ElbowPadType.WRIST) { // ElbowPadType が 2 の時は、腕右[左]のエルボのみ.
                list.Add(dic[Define.Player.ElbowPadType.WRIST, r]);
            }
            return list;
        }

        /// <summary>
        /// Same lookup pattern as GetWristBand: only SHIN with LEFT or RIGHT has an entry, and
        /// anything else yields an empty string.
        /// </summary>
        public static string GetShinGuard(Define.Player.ShinGuardType t, Define.Player.RightAndLeft r)
        {
            if (ShinGuardList.ContainsKey(t, r) == true) {
                return ShinGuardList[t, r];
            }
            return string.Empty;
        }

        /// <summary>
        /// Any side other than LEFT, including values beyond the two sides, falls through to the
        /// right-hand helmet.
        /// </summary>
        public static string GetHelmet(Define.Player.RightAndLeft r)
        {
            if (r == Define.Player.RightAndLeft.LEFT) {
                return HelmetName[0];
            }
            return HelmetName[1];
        }

        /// <summary>
        /// Catchers have a single helmet model, so no side argument is taken.
        /// </summary>
        public static string GetCatcherHelmet()
        {
            return CatcherHelmetName[0];
        }

        public static string GetCap()
        {
            return CapName[0];
        }

        /// <summary>
        /// No range check here: the enum value is used directly as the list index.
        /// </summary>
        public static string GetHair(Define.Player.HairModel model)
        {
            int index = (int)model;
            return HairName[index];
        }
        public static string GetBeard(Define.Player.BeardModel model)
        {
            // A value of 0 gives index -1, which is clamped to 0. It therefore returns
            // Parts_Beards01 just like value 1, so callers must handle the no-beard case
            // themselves.
            int index = (int)model - 1;  //ひげなしはなし
            if (index < 0){
                index = 0;
            }
            return BeardName[index];
        }
        /// <summary>
        /// Selects the model by the variant number only: every family with suffix 1 shares the
        /// first model, suffix 2 the second and suffix 3 the third. Any other value, such as a
        /// no-glasses value, yields an empty string.
        /// </summary>
        public static string GetEyeGlasses(Define.Player.GlassType model)
        {
            switch (model) {
                case Define.Player.GlassType.GLASS1:
                case Define.Player.GlassType.SUNGLASS1:
                case Define.Player.GlassType.GLOSSY1:
                case Define.Player.GlassType.PINK1:
                case Define.Player.GlassType.RIMLESS1:
                case Define.Player.GlassType.TRANSPARENT1:
                    return GlassesName[0];
                case Define.Player.GlassType.GLASS2:
                case Define.Player.GlassType.SUNGLASS2:
                case Define.Player.GlassType.GLOSSY2:
                case Define.Player.GlassType.PINK2:
                case Define.Player.GlassType.RIMLESS2:
                case Define.Player.GlassType.TRANSPARENT2:
                    return GlassesName[1];
                case Define.Player.GlassType.GLASS3:
                case Define.Player.GlassType.SUNGLASS3:
                case Define.Player.GlassType.GLOSSY3:
                case Define.Player.GlassType.PINK3:
                case Define.Player.GlassType.RIMLESS3:
                case Define.Player.GlassType.TRANSPARENT3:
                    return GlassesName[2];
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Unlike GetEyeGlasses, this selects by family and ignores the variant number. For
        /// example, PINK2 returns GlassesMat04, or GlassesMat04_mobile when IsMobile is true.
        /// Unlisted values yield an empty string.
        /// </summary>
        public static string GetEyeGlassesMaterialFileName(Define.Player.GlassType model)
        {
            switch (model) {
                case Define.Player.GlassType.GLASS1:
                case Define.Player.GlassType.GLASS2:
                case Define.Player.GlassType.GLASS3:
                    return  Zentenix.BaseballPlatform.IsMobile ? "GlassesMat01_mobile" : "GlassesMat01";
                case Define.Player.GlassType.SUNGLASS1:
                case Define.Player.GlassType.SUNGLASS2:
                case Define.Player.GlassType.SUNGLASS3:
                    return  Zentenix.BaseballPlatform.IsMobile ? "GlassesMat02_mobile" : "GlassesMat02";
                case Define.Player.GlassType.GLOSSY1:
                case Define.Player.GlassType.GLOSSY2:
                case Define.Player.GlassType.GLOSSY3:
                    return  Zentenix.BaseballPlatform.IsMobile ? "GlassesMat03_mobile" : "GlassesMat03";
                case Define.Player.GlassType.PINK1:
                case Define.Player.GlassType.PINK2:
                case Define.Player.GlassType.PINK3:
                    return  Zentenix.BaseballPlatform.IsMobile ? "GlassesMat04_mobile" : "GlassesMat04";
                case Define.Player.GlassType.RIMLESS1:
                case Define.Player.GlassType.RIMLESS2:
                case Define.Player.GlassType.RIMLESS3:
                    return  Zentenix.BaseballPlatform.IsMobile ? "GlassesMat05_mobile" : "GlassesMat05";
                case Define.Player.GlassType.TRANSPARENT1:
                case Define.Player.GlassType.TRANSPARENT2:
                case Define.Player.GlassType.TRANSPARENT3:
                    return  Zentenix.BaseballPlatform.IsMobile ? "GlassesMat06_mobile" : "GlassesMat06";
                default:
                    return string.Empty;
            }
        }


        #endregion


        #region Private static methods/properties.

        /// <summary>
        /// リストバンド表示位置ごとのプレハブ内のオブジェクト名リスト.
        /// </summary>
        private static MultiDictionary<Define.Player.WristbandType, Define.Player.RightAndLeft, string> _WristBandList = null;
        /// <summary>
        /// Built once on the first access and then reused; the six entries take their strings from
        /// WristName by position.
        /// </summary>
        private static MultiDictionary<Define.Player.WristbandType, Define.Player.RightAndLeft, string> WristBandList {
            get {
                if (_WristBandList == null) {
                     _WristBandList = new MultiDictionary<Define.Player.WristbandType, Define.Player.RightAndLeft, string>();
                     _WristBandList.Add(Define.Player.WristbandType.BRG1, Define.Player.RightAndLeft.LEFT, WristName[0]);
                     _WristBandList.Add(Define.Player.WristbandType.BRG1, Define.Player.RightAndLeft.RIGHT, WristName[3]);
                     _WristBandList.Add(Define.Player.WristbandType.BRG2, Define.Player.RightAndLeft.LEFT, WristName[1]);
                     _WristBandList.Add(Define.Player.WristbandType.BRG2, Define.Player.RightAndLeft.RIGHT, WristName[4]);
                     _WristBandList.Add(Define.Player.WristbandType.WRIST, Define.Player.RightAndLeft.LEFT, WristName[2]);
                     _WristBandList.Add(Define.Player.WristbandType.WRIST, Define.Player.RightAndLeft.RIGHT, WristName[5]);
                }
                return _WristBandList;
            }
        }

        /// <summary>
        /// エルボパッドの表示位置ごとのプレハブ内のオブジェクト名リスト.
        /// </summary>
        private static MultiDictionary<Define.Player.ElbowPadType, Define.Player.RightAndLeft, string> _ElbowPadList = null;

        /// <summary>
        /// Holds only WRIST and BRG1 entries, so GetElbowPad must not ask for any other type from
        /// this table.
        /// </summary>
        private static MultiDictionary<Define.Player.ElbowPadType, Define.Player.RightAndLeft, string> ElbowPadList {
            get {
                if (_ElbowPadList == null) {
                    _ElbowPadList = new MultiDictionary<Define.Player.ElbowPadType, Define.Player.RightAndLeft, string>();
                    _ElbowPadList.Add(Define.Player.ElbowPadType.WRIST, Define.Player.RightAndLeft.LEFT, ArmGuardName[0]);
                    _ElbowPadList.Add(Define.Player.ElbowPadType.WRIST, Define.Player.RightAndLeft.RIGHT, ArmGuardName[2]);
                    _ElbowPadList.Add(Define.Player.ElbowPadType.BRG1, Define.Player.RightAndLeft.LEFT, ArmGuardName[1]);
                    _ElbowPadList.Add(Define.Player.ElbowPadType.BRG1, Define.Player.RightAndLeft.RIGHT, ArmGuardName[3]);
                }
                return _ElbowPadList;
            }
        }

        /// <summary>
        /// シンガードの表示位置ごとのプレハブ内のオブジェクト名リスト.
        /// </summary>
        private static MultiDictionary<Define.Player.ShinGuardType, Define.Player.RightAndLeft, string> _ShinGuardList = null;

        /// <summary>
        /// Built on first access, with only the SHIN type and both sides mapped to LegGuardName 0
        /// and 1.
        /// </summary>
        private static MultiDictionary<Define.Player.ShinGuardType, Define.Player.RightAndLeft, string> ShinGuardList
        {
            get
            {
                if (_ShinGuardList == null)
                {
                    _ShinGuardList = new MultiDictionary<Define.Player.ShinGuardType, Define.Player.RightAndLeft, string>();
                    _ShinGuardList.Add(Define.Player.ShinGuardType.SHIN, Define.Player.RightAndLeft.LEFT, LegGuardName[0]);
                    _ShinGuardList.Add(Define.Player.ShinGuardType.SHIN, Define.Player.RightAndLeft.RIGHT, LegGuardName[1]);
                }
                return _ShinGuardList;
            }
        }

        #endregion
    }
}

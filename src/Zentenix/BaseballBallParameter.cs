/*
 * Holds pitching and ball-flight tuning values as a Unity ScriptableObject and computes pitch
 * target points from them. A target comes from one of two sources: the zone arrays indexed by
 * clamped course coordinates, or, in the Top scene, a course table chosen by the batter's hand
 * plus a body-height offset. Both paths then add a pitch-type offset chosen by the pitcher's hand
 * and scaled by a blend factor. Nested data classes also give release times by pitching form, and
 * interpolate one-dimensional swing and impact positions by speed with a per-pitch-type
 * correction. The remaining members are plain serialized values with no logic here.
 */
using UnityEngine;

namespace Zentenix
{
    /* ================================
     * ボールのオフセットパラメータをまとめたScriptableObject
     * ================================
     */
    public class BaseballBallParameter : ScriptableObject
    {
        /*==========================================
        コースのオフセットデータ
         */
        [System.Serializable]
        public class PitchingZoneData
        {
            /// <summary>
            /// GetPitchingTarget indexes these arrays from 0 to 8, so each needs at least nine
            /// entries. horizon supplies x and vertical supplies y.
            /// </summary>
            public float[]  horizon;
            public float[]  vertical;
            public float    yoffset = 0.0f;
            public bool     visualize = false;
        }

        /*==========================================
        コースのオフセットデータ
         */
        [System.Serializable]
        public class PitchingTargetPositionData
        {
            /// <summary>
            /// The position and height-offset sets are chosen by the batter's
            /// GetConcreteStrikesType, while the breaking-offset sets are chosen by the pitcher's
            /// ThrowsType.
            /// </summary>
            public PitchingTargetPosition rightBatterPos;
            public PitchingTargetOffset rightBatterOffset;
            public PitchingTargetBreakingOffset rightBreakingOffset;

            public PitchingTargetPosition leftBatterPos;
            public PitchingTargetOffset leftBatterOffset;
            public PitchingTargetBreakingOffset leftBreakingOffset;
        }

        /* Course */
        [System.Serializable]
        public class PitchingTargetPosition
        {
            /// <summary>
            /// GetTargetPosition reads the nine course points. GetBuntTargetPosition uses Bunt when
            /// the batter is bunting.
            /// </summary>
            public Vector2 IH;
            public Vector2 IM;
            public Vector2 IL;
            public Vector2 MH;
            public Vector2 MM;
            public Vector2 ML;
            public Vector2 OH;
            public Vector2 OM;
            public Vector2 OL;
            public Vector2 Bunt;
        }

        /* 平均身長の人の目標値＋身長による値の補正値 */
        [System.Serializable]
        public class PitchingTargetOffset
        {
            /// <summary>
            /// Added to the course or bunt point. GetTargetOffset picks one field from the avatar
            /// height type derived from the batter's BodyHeight.
            /// </summary>
            public Vector2 Height200;
            public Vector2 Height195;
            public Vector2 Height190;
            public Vector2 Height185;
            public Vector2 Height180;
            public Vector2 Height175;
            public Vector2 Height170;
            public Vector2 Height165;
        }

        /* ブレーキングタイプによる値の補正値 */
        [System.Serializable]
        public class PitchingTargetBreakingOffset
        {
            /// <summary>
            /// GetBreakingTargetOffset picks the field matching the pitch type, and the caller
            /// scales it by blend before adding it to the target.
            /// </summary>
            public Vector2 Straight;
            public Vector2 Changeup;
            public Vector2 Slider;
            public Vector2 Shoot;
            public Vector2 Curve;
            public Vector2 Slowcurve;
            public Vector2 Sinker;
            public Vector2 Screw;
            public Vector2 Fork;
            public Vector2 Sff;
            public Vector2 Vslider;
            public Vector2 Palm;
            public Vector2 Knuckle;
            public Vector2 Cutball;
            public Vector2 HighShoot;
            public Vector2 TwoSeam;
            public Vector2 CircleChange;
            public Vector2 Drop;
            //2016/11/27 MLB19フェーズ3対応
            public Vector2 HighSlider;
        }

        /*==========================================
        リリースポイントのオフセットデータ
         */
        [System.Serializable]
        public class PitchingReleasePointData
        {
            public float    animatorLength;
        }

        /*==========================================
        リリースポイントのオフセットデータ
         */
        [System.Serializable]
        public class PitchingReleaseTimeData
        {
            /// <summary>
            /// Release times for four arm-slot groups. The asset holds one instance for the windup
            /// and another in pitchingSetupTimeData.
            /// </summary>
            public float over;
            public float threeQuarter;
            public float side;
            public float under;

            /// <summary>
            /// The ORIGINAL_ and plain variants of each arm slot share one value. An unlisted form
            /// logs an error and falls back to the over value instead of throwing.
            /// </summary>
            public float GetTime(Define.Player.PitchingFormType form)
            {
                switch (form)
                {
                    case Define.Player.PitchingFormType.ORIGINAL_OVER_THROW_01:
                    case Define.Player.PitchingFormType.ORIGINAL_OVER_THROW_02:
                    case Define.Player.PitchingFormType.OVER_THROW_01:
                    case Define.Player.PitchingFormType.OVER_THROW_02:
                        return over;
                    case Define.Player.PitchingFormType.ORIGINAL_THREE_QUARTER_01:
                    case Define.Player.PitchingFormType.ORIGINAL_THREE_QUARTER_02:
                    case Define.Player.PitchingFormType.THREE_QUARTER_01:
                    case Define.Player.PitchingFormType.THREE_QUARTER_02:
                        return threeQuarter;
                    case Define.Player.PitchingFormType.ORIGINAL_SIDE_THROW_01:
                    case Define.Player.PitchingFormType.ORIGINAL_SIDE_THROW_02:
                    case Define.Player.PitchingFormType.SIDE_THROW_01:
                    case Define.Player.PitchingFormType.SIDE_THROW_02:
                        return side;
                    case Define.Player.PitchingFormType.ORIGINAL_UNDER_THROW_01:
                    case Define.Player.PitchingFormType.ORIGINAL_UNDER_THROW_02:
                    case Define.Player.PitchingFormType.UNDER_THROW_01:
                    case Define.Player.PitchingFormType.UNDER_THROW_02:
                        return under;
                    default:
                        Debug.LogError("not found pitching form[ " + form + " ].");
                        return over;
                }
            }
        }

        /*==========================================
        1d位置情報
        */
        [System.Serializable]
        public class Position1d
        {
            /// <summary>
            /// Endpoints interpolated by speed in SwingPos1d and ImpactPos1d: near is the result at
            /// speed 0 and far at speed 1, before any pitch-type offset.
            /// </summary>
            public float       nearPos1d;
            public float       farPos1d;
            public float       magnitude; // 1d座標の「ユニットサイズ」
        }

        [System.Serializable]
        public class Position1dOffset
        {
            public float       nearPos1d;
            public float       farPos1d;

            /// <summary>
            /// Starts at zero so that a default offset leaves positions unchanged.
            /// </summary>
            public Position1dOffset()
            {
                nearPos1d = 0f;
                farPos1d = 0f;
            }
        }

        [System.Serializable]
        public class Position1dBreakingOffset
        {
            public Position1dOffset Straight;
            public Position1dOffset Changeup;
            public Position1dOffset Slider;
            public Position1dOffset Shoot;
            public Position1dOffset Curve;
            public Position1dOffset Slowcurve;
            public Position1dOffset Sinker;
            public Position1dOffset Screw;
            public Position1dOffset Fork;
            public Position1dOffset Sff;
            public Position1dOffset Vslider;
            public Position1dOffset Palm;
            public Position1dOffset Knuckle;
            public Position1dOffset Cutball;
            public Position1dOffset HighShoot;
            public Position1dOffset TwoSeam;
            public Position1dOffset CircleChange;
            public Position1dOffset Drop;

            //2016/11/27 MLB19フェーズ3対応
            public Position1dOffset HighSlider;

        /// <summary>
        /// Unknown pitch types get a newly built zero offset, so they shift neither endpoint.
        /// </summary>
        public Position1dOffset GetBreakingOffset(ConstBaseballCommon.BreakingBallType breakingBallType)
            {
                switch (breakingBallType)
                {
                    case ConstBaseballCommon.BreakingBallType.Straight: return Straight;
                    case ConstBaseballCommon.BreakingBallType.Changeup: return Changeup;
                    case ConstBaseballCommon.BreakingBallType.Slider: return Slider;
                    case ConstBaseballCommon.BreakingBallType.Shoot: return Shoot;
                    case ConstBaseballCommon.BreakingBallType.Curve: return Curve;
                    case ConstBaseballCommon.BreakingBallType.Slowcurve: return Slowcurve;
                    case ConstBaseballCommon.BreakingBallType.Sinker: return Sinker;
                    case ConstBaseballCommon.BreakingBallType.Screw: return Screw;
                    case ConstBaseballCommon.BreakingBallType.Fork: return Fork;
                    case ConstBaseballCommon.BreakingBallType.Sff: return Sff;
                    case ConstBaseballCommon.BreakingBallType.Vslider: return Vslider;
                    case ConstBaseballCommon.BreakingBallType.Palm: return Palm;
                    case ConstBaseballCommon.BreakingBallType.Knuckle: return Knuckle;
                    case ConstBaseballCommon.BreakingBallType.Cutball: return Cutball;
                    case ConstBaseballCommon.BreakingBallType.HighShoot: return HighShoot;
                    case ConstBaseballCommon.BreakingBallType.TwoSeam: return TwoSeam;
                    case ConstBaseballCommon.BreakingBallType.CircleChange: return CircleChange;
                    case ConstBaseballCommon.BreakingBallType.Drop: return Drop;

                    //2016/11/27 MLB19フェーズ3対応
                    case ConstBaseballCommon.BreakingBallType.HighSlider: return HighSlider;

                    default: return new Position1dOffset();
                }
            }
        }

        /*==========================================
        1dデータ(1d位置情報)
        */
        [System.Serializable]
        public class Position1dData
        {
            public Position1d    catching;
            public Position1d    irregular;
            public Position1d    swing;
            public Position1d    prepare;
            public Position1d    impact;
            public Position1d    hitByPitch;
            public Position1d    squeeze;
            /// <summary>
            /// Per-pitch-type corrections added to the swing and impact endpoints respectively; the
            /// impaceOffset name is read as it stands by ImpactPos1d.
            /// </summary>
            public Position1dBreakingOffset  swingOffset;
            public Position1dBreakingOffset  impaceOffset;

            // 引数に変化球タイプを取ることで補正を入れる
            public float SwingPos1d(float speed, ConstBaseballCommon.BreakingBallType breakingBallType)
            {
                // Adds the pitch-type offset to both endpoints, then interpolates by speed;
                // Mathf.Lerp clamps speed to 0..1. Example: near 1, far 3, both offsets 0.5 and
                // speed 0.5 give Lerp(1.5, 3.5, 0.5) = 2.5.
                var offset = swingOffset.GetBreakingOffset(breakingBallType);
                return Mathf.Lerp(swing.nearPos1d + offset.nearPos1d, swing.farPos1d + offset.farPos1d, speed);
            }

            public float ImpactPos1d(float speed, ConstBaseballCommon.BreakingBallType breakingBallType)
            {
                // Same scheme as SwingPos1d, but over impact and impaceOffset.
                var offset = impaceOffset.GetBreakingOffset(breakingBallType);
                return Mathf.Lerp(impact.nearPos1d + offset.nearPos1d, impact.farPos1d + offset.farPos1d, speed);
            }
        }

        /*==========================================
        射撃力データ
         */
        [System.Serializable]
        public class MovementForce
        {
            /// <summary>
            /// Horizontal and vertical force components. PhysicalMovementForceData keeps one pair
            /// each for hitByPitch, wildPitch, passBall and uncaughtThirdStrike.
            /// </summary>
            public float    horizon;
            public float    vertical;
        }

        [System.Serializable]
        public class PhysicalMovementForceData
        {
            public MovementForce hitByPitch;
            public MovementForce wildPitch;
            public MovementForce passBall;
            public MovementForce uncaughtThirdStrike;
        }

        /*==========================================
        申告敬遠のターゲットデータ
         */
        [System.Serializable]
        public class IntentionalData
        {
            /// <summary>
            /// Target points for the L and R sides plus an integer speed. The same shape is reused
            /// for several fields of the asset below.
            /// </summary>
            public Vector2 pitchingCourseL;
            public Vector2 pitchingCourseR;
            public int speed;
        }
    
        /// <summary>
        /// pitchingZoneData feeds both GetPitchingTarget overloads, and pitchingTargetPositionData
        /// feeds the Top-scene path of the four-argument overload.
        /// </summary>
        public PitchingZoneData         pitchingZoneData;
        public PitchingZoneData         pitchingZoneBattedData;
        public PitchingTargetPositionData pitchingTargetPositionData;
        public PitchingReleasePointData pitchingReleasePointData;
        public PitchingReleaseTimeData  pitchingWindupTimeData;
        public PitchingReleaseTimeData  pitchingSetupTimeData;
        public Position1dData           position1dData;
        public PhysicalMovementForceData physicalMovementForceData;
        public IntentionalData          intentionalData;
        public IntentionalData          wildpitData;
        public IntentionalData          squeezeData;
        public IntentionalData          wastedSqueezeDataF;
        public IntentionalData          wastedSqueezeDataH;
        public IntentionalData          passBallData;

        /*==========================================
        public methods
         */

        // 指定したコースのオフセットの座標を取る＝ゾーンくじ用
        public Vector3 GetPitchingTarget(float x, float y)
        {
            // The float cast truncates toward zero and the clamp keeps the index within 0..8. For
            // example, x = 3.7 reads horizon[3], x = -0.5 reads horizon[0] and x = 12 reads
            // horizon[8].
            int   hIndex = Mathf.Clamp((int)x, 0, 8);
            int   vIndex = Mathf.Clamp((int)y, 0, 8);
            Vector3 target = Vector3.zero;
            target.x = pitchingZoneData.horizon[hIndex];
            target.y = pitchingZoneData.vertical[vIndex];
            target.z = 0.0f;    // z座標は不要なので 0
            return target;
        }

        // 指定したコースのオフセットの座標を取る＝変化球用
        public Vector3 GetPitchingTarget(float x, float y, float blend, BaseballSceneAtBatData data)
        {
            // In the Top scene the x and y arguments are ignored, and the point comes from the
            // per-hand course table instead of the zone arrays.
            if (data.SceneType == Baseball.ConstBaseballScene.SceneType.Top)
            {
                /* 基本のコース座標、身長によるオフセット、変化球の補正値を算出 */
                PlayerSpec spec = BaseballPlayerSpecProxy.GetPlayerSpec(data.Batter.PersonalInfo);
                
                /* バットの構えによって配列を切り替える */
                Vector2 targetBasePosition = data.IsBatterBunt() ? GetBuntTargetPosition(spec) : GetTargetPosition(spec, data.GetPitchingCourse());
                // The height offset is added at full weight, while only the pitch-type offset is
                // scaled by blend. Example: base (0.1, 0.5), height offset (0, 0.02), breaking
                // offset (0.05, -0.1) and blend 0.5 give (0.125, 0.47).
                Vector2 targetOffset = GetTargetOffset(spec);
                targetBasePosition += targetOffset;
                
                Vector2 targetBreakingBallOffset = GetBreakingTargetOffset(data);
                targetBasePosition += targetBreakingBallOffset * blend;

                return new Vector3(targetBasePosition.x, targetBasePosition.y, 0.0f);
            }
            else
            {
                // Uses the same truncation and 0..8 clamp as the two-argument overload; no height
                // offset is applied on this path.
                int hIndex = Mathf.Clamp((int)x, 0, 8);
                int vIndex = Mathf.Clamp((int)y, 0, 8);
                Vector2 target = new Vector2(pitchingZoneData.horizon[hIndex], pitchingZoneData.vertical[vIndex]);
                // blend is not clamped here, so a value above 1 pushes the target past the stored
                // offset and a negative value reverses it.
                Vector2 targetBreakingBallOffset = GetBreakingTargetOffset(data);
                target += targetBreakingBallOffset * blend;  // blend分だけ補正値の割合を増やす
                return new Vector3(target.x, target.y, 0.0f);
            }
        }

        // 指定したコースのオフセットの座標を取る＝コース配列から座標を取るトップチーム用
        private Vector2 GetTargetPosition(PlayerSpec spec, Baseball.ConstBaseballScene.PitchingCourse course)
        {
            // Any strikes type other than RIGHT uses the left-batter table.
            PitchingTargetPosition target 
                = spec.GetConcreteStrikesType() == Define.Player.RightAndLeft.RIGHT ? pitchingTargetPositionData.rightBatterPos 
                : pitchingTargetPositionData.leftBatterPos;

            // Bunt is not among these cases, and any course outside the nine maps to the origin.
            switch (course)
            {
                case Baseball.ConstBaseballScene.PitchingCourse.IH: return target.IH;
                case Baseball.ConstBaseballScene.PitchingCourse.IM: return target.IM;
                case Baseball.ConstBaseballScene.PitchingCourse.IL: return target.IL;
                case Baseball.ConstBaseballScene.PitchingCourse.MH: return target.MH;
                case Baseball.ConstBaseballScene.PitchingCourse.MM: return target.MM;
                case Baseball.ConstBaseballScene.PitchingCourse.ML: return target.ML;
                case Baseball.ConstBaseballScene.PitchingCourse.OH: return target.OH;
                case Baseball.ConstBaseballScene.PitchingCourse.OM: return target.OM;
                case Baseball.ConstBaseballScene.PitchingCourse.OL: return target.OL;
                default: return Vector2.zero;
            }
        }

        // バント時の座標
        private Vector2 GetBuntTargetPosition(PlayerSpec spec)
        {
            PitchingTargetPosition target
                = spec.GetConcreteStrikesType() == Define.Player.RightAndLeft.RIGHT ? pitchingTargetPositionData.rightBatterPos
                : pitchingTargetPositionData.leftBatterPos;

            // The bunt point ignores the pitching course but still receives the height and
            // pitch-type offsets in the caller.
            return target.Bunt;
        }

        // 指定した身長タイプのオフセットの座標を取る
        private Vector2 GetTargetOffset(PlayerSpec spec)
        {
            PitchingTargetOffset offset
                = (spec.GetConcreteStrikesType() == Define.Player.RightAndLeft.RIGHT) ? pitchingTargetPositionData.rightBatterOffset
                : pitchingTargetPositionData.leftBatterOffset;

            // Height types outside the eight listed fall to a zero offset.
            BaseballPlayerAvatar.AvatarHeightType heightType = BaseballPlayerAvatar.GetAvaterHeightType(spec.BodyHeight);

            switch (heightType)
            {
                case BaseballPlayerAvatar.AvatarHeightType.Height200: return offset.Height200;
                case BaseballPlayerAvatar.AvatarHeightType.Height195: return offset.Height195;
                case BaseballPlayerAvatar.AvatarHeightType.Height190: return offset.Height190;
                case BaseballPlayerAvatar.AvatarHeightType.Height185: return offset.Height185;
                case BaseballPlayerAvatar.AvatarHeightType.Height180: return offset.Height180;
                case BaseballPlayerAvatar.AvatarHeightType.Height175: return offset.Height175;
                case BaseballPlayerAvatar.AvatarHeightType.Height170: return offset.Height170;
                case BaseballPlayerAvatar.AvatarHeightType.Height165: return offset.Height165;
                default: return Vector2.zero;
            }
        }

        // 指定した球種のオフセットの座標を取る
        private Vector2 GetBreakingTargetOffset(BaseballSceneAtBatData atbatData)
        {
            // Unlike the batter-side lookups, this one reads the pitcher's spec, so the offset set
            // follows the pitcher's throwing hand; any ThrowsType other than RIGHT uses the left
            // set.
            var spec = BaseballPlayerSpecProxy.GetPlayerSpec(atbatData.Pitcher.PersonalInfo);
            PitchingTargetBreakingOffset offset 
                = spec.ThrowsType == Define.Player.RightAndLeft.RIGHT ? pitchingTargetPositionData.rightBreakingOffset 
                : pitchingTargetPositionData.leftBreakingOffset;
            
            switch (atbatData.BreakingBallType)
            {
                case ConstBaseballCommon.BreakingBallType.Straight: return offset.Straight;
                case ConstBaseballCommon.BreakingBallType.Changeup: return offset.Changeup;
                case ConstBaseballCommon.BreakingBallType.Slider: return offset.Slider;
                case ConstBaseballCommon.BreakingBallType.Shoot: return offset.Shoot;
                case ConstBaseballCommon.BreakingBallType.Curve: return offset.Curve;
                case ConstBaseballCommon.BreakingBallType.Slowcurve: return offset.Slowcurve;
                case ConstBaseballCommon.BreakingBallType.Sinker: return offset.Sinker;
                case ConstBaseballCommon.BreakingBallType.Screw: return offset.Screw;
                case ConstBaseballCommon.BreakingBallType.Fork: return offset.Fork;
                case ConstBaseballCommon.BreakingBallType.Sff: return offset.Sff;
                case ConstBaseballCommon.BreakingBallType.Vslider: return offset.Vslider;
                case ConstBaseballCommon.BreakingBallType.Palm: return offset.Palm;
                case ConstBaseballCommon.BreakingBallType.Knuckle: return offset.Knuckle;
                case ConstBaseballCommon.BreakingBallType.Cutball: return offset.Cutball;
                case ConstBaseballCommon.BreakingBallType.HighShoot: return offset.HighShoot;
                case ConstBaseballCommon.BreakingBallType.TwoSeam: return offset.TwoSeam;
                case ConstBaseballCommon.BreakingBallType.CircleChange: return offset.CircleChange;
                case ConstBaseballCommon.BreakingBallType.Drop: return offset.Drop;

                //2016/11/27 MLB19フェーズ3対応
                case ConstBaseballCommon.BreakingBallType.HighSlider: return offset.HighSlider;

                // Unlisted pitch types add no offset to the target.
                default: return Vector2.zero;
            }
        }
    }
}

/*
 * Holds per-character tuning data as a Unity asset. It stores joint offsets for the bat, ball,
 * glove, hair and mask, pitcher position offsets for each avatar height type, and batting position
 * offsets for each stance. GetBattingPositionOffset picks the right- or left-side table by batting
 * side and returns the vector for the given form.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Zentenix
{
    /// <summary>
    /// キャラクターデータ
    /// </summary>
    public class BaseballCharacterParameter : ScriptableObject
    {
        /// <summary>
        /// Local position and rotation of an item relative to the body part it attaches to.
        /// </summary>
        [Serializable]
        public class EquipmentJointData
        {
            public Vector3 localPosition;
            public Quaternion localRotation;
        }

        [Serializable]
        public class BatJoint
        {
            public EquipmentJointData LeftHand;
            public EquipmentJointData RightHand;
        }

        /// <summary>
        /// Bat hand joints for one avatar height type, split by the side the batter hits from.
        /// </summary>
        [Serializable]
        public class BatJointStriker
        {
            public BaseballPlayerAvatar.AvatarHeightType avatarType;
            public BatJoint LeftBatter;
            public BatJoint RightBatter;
        }

        [Serializable]
        public class PitcherPositionOffset
        {
            public BaseballPlayerAvatar.AvatarHeightType avatarType;
            public Vector3 position;
        }

        /// <summary>
        /// Twelve offsets, one for each of the four square, open and close batting forms.
        /// </summary>
        [Serializable]
        public class BattingPositionOffsetData
        {
            public Vector3 Sq1;
            public Vector3 Sq2;
            public Vector3 Sq3;
            public Vector3 Sq4;

            public Vector3 Op1;
            public Vector3 Op2;
            public Vector3 Op3;
            public Vector3 Op4;

            public Vector3 Cl1;
            public Vector3 Cl2;
            public Vector3 Cl3;
            public Vector3 Cl4;



            /// <summary>
            /// Returns the matching field, or zero for any form not listed.
            /// </summary>
            public Vector3 GetPositionOffset(Define.Player.BattingFormType form)
            {
                switch (form)
                {
                    case Define.Player.BattingFormType.Square1: return Sq1;
                    case Define.Player.BattingFormType.Square2: return Sq2;
                    case Define.Player.BattingFormType.Square3: return Sq3;
                    case Define.Player.BattingFormType.Square4: return Sq4;

                    case Define.Player.BattingFormType.Open1: return Op1;
                    case Define.Player.BattingFormType.Open2: return Op2;
                    case Define.Player.BattingFormType.Open3: return Op3;
                    case Define.Player.BattingFormType.Open4: return Op4;

                    case Define.Player.BattingFormType.Close1: return Cl1;
                    case Define.Player.BattingFormType.Close2: return Cl2;
                    case Define.Player.BattingFormType.Close3: return Cl3;
                    case Define.Player.BattingFormType.Close4: return Cl4;
                }

                return Vector3.zero;
            }
        }

        public EquipmentJointData batJointRDataStrikeRight;
        public EquipmentJointData batJointLDataStrikeRight;
        public EquipmentJointData batJointRDataStrikeLeft;
        public EquipmentJointData batJointLDataStrikeLeft;

        public List<BatJointStriker> batJointDataList;

        /// <summary>
        /// Offsets per avatar height type for the wind-up and set positions.
        /// </summary>
        public List<PitcherPositionOffset> pitcherPositionOffsetWindUp;
        public List<PitcherPositionOffset> pitcherPositionOffsetSetUp;

        public EquipmentJointData ballJointData;
        /// <summary>
        /// Ball placement when it sits in the glove hand rather than the bare hand.
        /// </summary>
        public EquipmentJointData ballGroveJointData;

        public EquipmentJointData hairJointData;

        public EquipmentJointData catcherMaskData;

        public BattingPositionOffsetData rightBattingPositionOffsetData;
        public BattingPositionOffsetData leftBattingPositionOffsetData;

        /// <summary>
        /// Only Right uses the right-side table; any other value falls through to the left-side
        /// one.
        /// </summary>
        public Vector3 GetBattingPositionOffset(Define.Player.RightAndLeft strikesType, Define.Player.BattingFormType battingForm)
        {
            if (strikesType == Define.Player.RightAndLeft.Right)
            {
                return rightBattingPositionOffsetData.GetPositionOffset(battingForm);
            }

            return leftBattingPositionOffsetData.GetPositionOffset(battingForm);
        }
    }
}

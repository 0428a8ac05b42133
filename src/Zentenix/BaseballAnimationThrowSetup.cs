/*
 * Holds designer-edited fielding animation tables as a Unity ScriptableObject and answers queries
 * over them by linear search. Catch rows are matched by move, height, result, wall and toss codes,
 * or by id, extra condition or clip name. Each catch clip name maps to a throw table id through
 * tableIdList. GetThrowAnimationParameter chains the lookups: catch clip name to table id, then
 * table id plus distance and direction to a throw clip chosen by the thrower's hand, then that
 * clip name to its normalized time and rotation angle in animationParameterList. Every lookup
 * takes the first matching row in list order, so row order decides between duplicates.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Zentenix;
using System.Linq;

namespace Zentenix {
    /* ================================
     * Animation Table Asset
     * ================================
     */
    public class BaseballAnimationThrowSetup : ScriptableObject {
        /// <summary>
        /// One row of the catch table. Its int fields hold codes that the lookups below compare by
        /// plain equality. Rows whose exCondition is nonzero are never returned by the five-code
        /// lookup and can only be reached through the id, extra-condition or clip-name lookups.
        /// </summary>
        [Serializable]
        public class CatchAnimationParameter
        {
            /// <summary>
            /// The ints in moveType hold these values. Stand is 0, Jog 1 through LeftBackDash 6,
            /// and All is 7; JogLeftOrRight is an alias that shares Jog's value 1.
            /// </summary>
            public enum MoveType
            {
                None = -1,
                Stand = 0,
                Jog,
                Dash,
                RightDash,
                LeftDash,
                RightBackDash,
                LeftBackDash,
                All,
                JogLeftOrRight = Jog,
            }
            /// <summary>
            /// Low through Jamp run from 0 to 3 and All is 4, matching the ints stored in
            /// catchHeightType.
            /// </summary>
            public enum HeightType
            {
                None = -1,
                Low = 0,
                Middle,
                Hi,
                Jamp,
                All,
            }

            public int id;
            public int moveType;
            public int catchHeightType;
            public int catchResult;
            public int wallPlay;
            public int tossPlay;
            public int exCondition;
            public string catchAnimationNameRight;
            public string catchAnimationNameLeft;
        }

        /// <summary>
        /// Maps a catch clip name to the throw table id that GetTableID returns.
        /// </summary>
        [Serializable]
        public class TableId
        {
            public int id;
            public string animationName;
            public int tableId;
        }

        /// <summary>
        /// One throw row. Rows that share a tableId form one table; within it, distanceType and
        /// directionType pick a row and the thrower's hand picks the right or left clip name.
        /// </summary>
        [Serializable]
        public class ThrowAnimationTable
        {
            public int id;
            public int tableId;
            public int distanceType;
            public int directionType;
            public string rightAnimationName;
            public string leftAnimationName;
        }

        /// <summary>
        /// Per-clip timing and angle, keyed by animationName and read for throw clips by
        /// GetThrowAnimationNormalizeSeconds and GetThrowAnimationAngle.
        /// </summary>
        [Serializable]
        public class AnimationParameter
        {
            public int id;
            public string animationName;
            public float normalizeSeconds;
            public float rotationAngle;
        }

        /// <summary>
        /// Result bundle built by GetThrowAnimationParameter; it is not stored in any table here.
        /// </summary>
        [Serializable]
        public class ThrowAnimationParameter
        {
            /// <summary>
            /// Short to Long are 0 to 2, matching the ints stored in distanceType.
            /// </summary>
            public enum DistanceType
            {
                None = -1,
                Short = 0,
                Middle,
                Long,
            }
            /// <summary>
            /// Eight directions numbered 0 to 7, running from Front round through the right side
            /// and Back to FrontLeft, matching the ints stored in directionType.
            /// </summary>
            public enum DirectionType
            {
                None = -1,
                Front =0,
                FrontRight,
                Right,
                BackRight,
                Back,
                BackLeft,
                Left,
                FrontLeft,
            }
            public int tableId;
            public string catchAnimationName;
            public int distanceType;
            public int directionType;
            public string throwAnimationName;
            public float normalizeTime;
            public float angle;
        }

        /// <summary>
        /// Serialized tables filled in the asset. The queries below scan them on every call and
        /// never modify them.
        /// </summary>
        public List<CatchAnimationParameter> catchAnimationParameterList = new List<CatchAnimationParameter>();
        public List<TableId> tableIdList = new List<TableId>();
        public List<ThrowAnimationTable> throwAnimationTableList = new List<ThrowAnimationTable>();
        public List<AnimationParameter> animationParameterList = new List<AnimationParameter>();

        public CatchAnimationParameter GetCatchAnimationParameter(
            int move, 
            int hight, 
            int catchResult, 
            int wall, 
            int toss)
        {
            // Only rows with exCondition 0 qualify. The first match in list order wins, and null
            // comes back when no row matches all five codes.
            var parameter = catchAnimationParameterList.FirstOrDefault(item =>
                item.moveType.Equals(move) &&
                item.catchHeightType.Equals(hight) &&
                item.catchResult.Equals(catchResult) &&
                item.wallPlay.Equals(wall) &&
                item.tossPlay.Equals(toss) &&
                item.exCondition.Equals(0));
            return parameter;
        }

        public CatchAnimationParameter GetCatchAnimationParameterById(int id)
        {
            return catchAnimationParameterList.FirstOrDefault(item => item.id == id);
        }

        public CatchAnimationParameter GetCatchAnimationParameterByExtraCondition(int exCondition)
        {
            // Returns the first row whose exCondition equals the argument, whatever its other
            // codes are; passing 0 returns the first ordinary row in the list.
            return catchAnimationParameterList.FirstOrDefault(item => item.exCondition.Equals(exCondition));
        }

        public CatchAnimationParameter GetCatchAnimationParameter(string animationName, Define.Player.RightAndLeft lr)
        {
            // Any value other than RIGHT searches the left-hand clip names.
            if (lr == Define.Player.RightAndLeft.RIGHT)
            {
                return catchAnimationParameterList.FirstOrDefault(item => item.catchAnimationNameRight.Equals(animationName));
            }
            else
            {
                return catchAnimationParameterList.FirstOrDefault(item => item.catchAnimationNameLeft.Equals(animationName));
            }
        }

        public string[] GetAnimationNameArray()
        {
            var list = new List<string>();
            // Collects only right-hand clip names, dropping repeats while keeping first-seen
            // order; List.Contains makes this quadratic in the row count.
            for (int i = 0; i < catchAnimationParameterList.Count; ++i)
            {
                if (!list.Contains(catchAnimationParameterList[i].catchAnimationNameRight))
                {
                    list.Add(catchAnimationParameterList[i].catchAnimationNameRight);
                }
            }
            return list.ToArray();
        }

        public int GetTableID(string catchAnimationName)
        {
            var tableIdData = tableIdList.FirstOrDefault(obj => { return obj.animationName.Equals(catchAnimationName); });
            // An unknown clip name falls back to table id 0 instead of returning null.
            if (tableIdData == null)
            {
                tableIdData = new TableId();
                tableIdData.id = 0;
                tableIdData.tableId = 0;
            }
            return tableIdData.tableId;
        }

        public string GetThrowAnimationName(
            int tableId,
            int distance,
            int direction,
            IBaseballPersonalAppearanceData data)
        {
            var throwAnimationTableData = GetThrowAnimationTable(tableId);
            // A row with the requested distance and direction must exist in the table; otherwise
            // FirstOrDefault yields null and the name access below throws.
            var throwAnimationParam = throwAnimationTableData.FirstOrDefault(item =>
                item.distanceType.Equals(distance) &&
                item.directionType.Equals(direction));
            // Any ThrowsType other than RIGHT picks the left-hand clip.
            return (data.ThrowsType == Define.Player.RightAndLeft.RIGHT) ?
                throwAnimationParam.rightAnimationName : throwAnimationParam.leftAnimationName;
        }

        public List<ThrowAnimationTable> GetThrowAnimationTable(int tableId)
        {
            // Builds a new list on each call, keeping source order; an unknown tableId gives an
            // empty list.
            var table = new List<ThrowAnimationTable>();
            foreach (var item in throwAnimationTableList)
            {
                if (item.tableId == tableId) {
                    table.Add(item);
                }
            }
            return table;
        }

        public float GetThrowAnimationNormalizeSeconds(string throwAnimationName) {
            // The clip must have a row in animationParameterList, and the first row with that name
            // supplies the value.
            var param = animationParameterList.FirstOrDefault(item => { return item.animationName.Equals(throwAnimationName); });
            return param.normalizeSeconds;
        }

        public float GetThrowAnimationAngle(
            string throwAnimationName,
            IBaseballPersonalAppearanceData data) {
            var animationParam = animationParameterList.FirstOrDefault(item =>
            {
                return item.animationName.Equals(throwAnimationName);
            });
            // Throwers other than RIGHT get the mirrored angle. For example, a stored 30 returns
            // 30 for RIGHT and -30 otherwise.
            if (data.ThrowsType == Define.Player.RightAndLeft.RIGHT) {
                return animationParam.rotationAngle;
            }
            return -animationParam.rotationAngle;
        }

        public List<string> GetThrowAnimationNameList()
        {
            // Unlike GetAnimationNameArray, this keeps duplicates, giving one entry per row.
            var list = new List<string>();
            foreach (var item in animationParameterList)
            {
                list.Add(item.animationName);
            }
            return list;
        }

        public ThrowAnimationParameter GetThrowAnimationParameter(
            string catchName, 
            int distance,
            int direction,
            IBaseballPersonalAppearanceData appearance,
            ConstBaseballCommon.PosId posId)
        {
            // The steps run in dependency order: the table id feeds the throw clip name, and that
            // name then keys the time and angle lookups.
            var param = new ThrowAnimationParameter();
            param.catchAnimationName = catchName;
            param.distanceType = distance;
            param.directionType = direction;
            param.tableId = GetTableID(catchName);
            param.throwAnimationName = GetThrowAnimationName(param.tableId, distance, direction, appearance);
            param.normalizeTime = GetThrowAnimationNormalizeSeconds(param.throwAnimationName);
            param.angle = GetThrowAnimationAngle(param.throwAnimationName, appearance);
            return param; 
        }
    }
}

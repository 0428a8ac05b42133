/*
 * Builds and reads the throwing-parameter panel of the scene debug window. On construction it
 * looks up named child objects under the given panel object, wraps each one in a DebugPopup and
 * seeds it with a default text. Up to three throw rows (ThrowParam1 to ThrowParam3) are appended
 * to throwParamList in that order, and every indexed getter and setter addresses a row by its
 * position in that list. Values live only as each popup's string value: enum getters turn that
 * text back into an enum with Enum.Parse, and most enum setters write the enum's ToString() name.
 * BaseballSceneDebugWindow fills these popups from playback data and reads them back when its
 * apply button is pressed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Zentenix
{
    /**
     * 投球パラメータデバッグクラス
     */
    public class BaseballSceneDebugThrowParameter : AppUIWindow
    {
        /**
         * 送球パラメータクラス
         */
        public class ThrowParam
        {
            /// <summary>
            /// Each popup stays null when the row has no child with the matching name, and the
            /// accessors for that field require it to be non-null.
            /// </summary>
            public BaseballSceneDebugManager.DebugPopup throwTarget;           // 送球対象ベース
            public BaseballSceneDebugManager.DebugPopup throwAnimation;   // 送球アニメーション
            public BaseballSceneDebugManager.DebugPopup throwResult;          // 送球結果
            public BaseballSceneDebugManager.DebugPopup catchPlayer;          // 捕球プレイヤー
            public BaseballSceneDebugManager.DebugPopup catchResult;          // 捕球結果
        }

        //シーンデバッグウィンドウ
		private BaseballSceneDebugWindow sceneDebugWindow = null;

        // 捕球アニメーション選択ポップアップ
        public BaseballSceneDebugManager.DebugPopup catchAnimation;

        /// <summary>
        /// Infield and outfield shift popups, both listing the ConstBaseballCommon.FielderShift
        /// names; they stay null when their child objects are absent, and the shift getters and
        /// setters require them to be non-null.
        /// </summary>
        public BaseballSceneDebugManager.DebugPopup fieldingShiftInSide;
        public BaseballSceneDebugManager.DebugPopup fieldingShiftOutSide;

        // 送球パラメータリスト
        public List<ThrowParam> throwParamList = new List<ThrowParam>();

        /**
		 * コンストラクタ
		 * @param root 親
		 * @param gameObject ゲームオブジェクト
		 * @param type 種類
		 */
        public BaseballSceneDebugThrowParameter(AppUIControl parent, GameObject go, Type type = 0)
            : base(parent, go, AppUIWindow.Type.None, true, true)
        {
            // The parent must be a BaseballSceneDebugWindow, otherwise this cast throws
            // InvalidCastException before any popup is built.
            sceneDebugWindow = (BaseballSceneDebugWindow)parent;

            // All popups and throwParamList are built once here; Initialize is private and is
            // called from nowhere else, so nothing rebuilds them later.
            Initialize(go);
        }

        /**
         * 初期化
         */
        private void Initialize(GameObject go)
        {
            //シーンに必要な永続データ
            BaseballScenePersistentData persistentData = BaseballPlaybackEngine.Instance.persistentData;

            //キャッチアニメーション選択肢
            GameObject catchAnimationPopup = UnityExtention.FindChild(go, "ThrowingAnimation");
            if (catchAnimationPopup != null)
            {
                // A one-item array holding an empty string gives the popup at least one entry when
                // no throw setup data is loaded.
                string[] animationNameArray = {string.Empty};
                if (persistentData.ThrowSetupData != null)
                {
                    // The catch popup lists GetAnimationNameArray(), while the throw rows use
                    // GetThrowAnimationNameList(); the two lists come from different calls on the
                    // same setup data.
                    animationNameArray = persistentData.ThrowSetupData.GetAnimationNameArray ();
                }

                catchAnimation = new BaseballSceneDebugManager.DebugPopup(catchAnimationPopup, animationNameArray);
                // Starts on the text None no matter which names were loaded.
                catchAnimation.popupList.value = "None";
            }
            // 送球パラメータ１
            GameObject paramObject = UnityExtention.FindChild(go, "ThrowParam1");
            // A missing row object is simply skipped, so later rows move down in the list; for
            // example, without ThrowParam1 the ThrowParam2 row becomes index 0.
            if(paramObject != null) InitThrowParamObject(paramObject);

            // 送球パラメータ２
            paramObject = UnityExtention.FindChild(go, "ThrowParam2");
            if (paramObject != null) InitThrowParamObject(paramObject);

            // 送球パラメータ３
            paramObject = UnityExtention.FindChild(go, "ThrowParam3");
            if (paramObject != null) InitThrowParamObject(paramObject);

            // 内野シフト
            GameObject fieldingShiftInSideObject = UnityExtention.FindChild(go, "FieldingShiftInSide");
            if(fieldingShiftInSideObject != null)
            {
                fieldingShiftInSide = new BaseballSceneDebugManager.DebugPopup(fieldingShiftInSideObject, typeof(ConstBaseballCommon.FielderShift));
                // Seeded with the name of FielderShift.None so that GetFieldingShiftInSide can
                // parse it back even before any data has been set.
                fieldingShiftInSide.popupList.value = ConstBaseballCommon.FielderShift.None.ToString();
            }

            // 外野シフト
            GameObject fieldingShiftOutSideObject = UnityExtention.FindChild(go, "FieldingShiftOutSide");
            if(fieldingShiftOutSideObject != null)
            {
                fieldingShiftOutSide = new BaseballSceneDebugManager.DebugPopup(fieldingShiftOutSideObject, typeof(ConstBaseballCommon.FielderShift));
                fieldingShiftOutSide.popupList.value = ConstBaseballCommon.FielderShift.None.ToString();
            }

        }
        /**
         * 送球パラメータの初期化
         */
        private void InitThrowParamObject(GameObject paramObject)
        {
            //シーンに必要な永続データ
            BaseballScenePersistentData persistentData = BaseballPlaybackEngine.Instance.persistentData;
            // A fresh ThrowParam per row; any field whose child object is not found stays null in
            // it.
            ThrowParam newParam = new ThrowParam();
            GameObject throwObject;

            // 送球対象ベース
            throwObject = UnityExtention.FindChild(paramObject, "ThrowingTarget");
            if (throwObject != null)
            {
                newParam.throwTarget = new BaseballSceneDebugManager.DebugPopup(throwObject, typeof(ConstBaseballCommon.TargetBaseId));
                // TargetBaseId.Invalid is the default, and BaseballSceneDebugWindow skips every
                // row whose target parses back to Invalid when it applies the parameters.
                newParam.throwTarget.popupList.value = ConstBaseballCommon.TargetBaseId.Invalid.ToString();
            }

            // 送球アニメーション
            throwObject = UnityExtention.FindChild(paramObject, "ThrowingAnimation");
            if (throwObject != null)
            {
                string[] animationNameArray = {string.Empty};
                if (persistentData.ThrowSetupData != null)
                {
                    animationNameArray = persistentData.ThrowSetupData.GetThrowAnimationNameList().ToArray();
                }

                newParam.throwAnimation = new BaseballSceneDebugManager.DebugPopup(throwObject, animationNameArray);
                newParam.throwAnimation.popupList.value = "None";
            }

            //送球判定
            throwObject = UnityExtention.FindChild(paramObject, "ThrowingResult");
            if (throwObject != null)
            {
                newParam.throwResult = new BaseballSceneDebugManager.DebugPopup(throwObject, typeof(ConstBaseballCommon.ThrowingResult));
                newParam.throwResult.popupList.value = ConstBaseballCommon.ThrowingResult.None.ToString();
            }

            // 捕球プレイヤー
            throwObject = UnityExtention.FindChild(paramObject, "CatchPlayer");
            if (throwObject != null)
            {
                newParam.catchPlayer = new BaseballSceneDebugManager.DebugPopup(throwObject, typeof(ConstBaseballCommon.PosId));
                newParam.catchPlayer.popupList.value = ConstBaseballCommon.PosId.None.ToString();
            }

            // 捕球結果
            throwObject = UnityExtention.FindChild(paramObject, "CatchResult");
            if (throwObject != null)
            {
                newParam.catchResult = new BaseballSceneDebugManager.DebugPopup(throwObject, typeof(ConstBaseballCommon.CatchingResult));
                newParam.catchResult.popupList.value = ConstBaseballCommon.CatchingResult.None.ToString();
            }
            // The row is appended even when none of its five children were found, so the list
            // count equals the number of ThrowParam objects present, from zero to three.
            throwParamList.Add(newParam);
        }
        /**
         * 捕球アニメーション取得
         */
        public string GetCatchAnimationName()
        {
            // Requires catchAnimation to exist, that is, a ThrowingAnimation child directly under
            // the panel; returns the popup text as is, which may still be the seeded None.
            return catchAnimation.popupList.value;
        }

        /**
         * 捕球アニメーション設定
         */
        public void SetCatchAnimationName(string animatinoName)
        {
            catchAnimation.popupList.value = animatinoName;
        }

        /**
         * 送球パラメータ取得(送球対象ベース）
         */
        public ConstBaseballCommon.TargetBaseId GetThrowTargetBaseId(int index)
        {
            // Only the upper bound is checked: an index at or past Count falls through to Invalid,
            // so index 2 with two rows returns Invalid.
            if (throwParamList != null && throwParamList.Count > index)
            {
                string baseStr = throwParamList[index].throwTarget.popupList.value;
                // The popup text must parse as a TargetBaseId, otherwise Enum.Parse throws
                // ArgumentException.
                return (ConstBaseballCommon.TargetBaseId)Enum.Parse(typeof(ConstBaseballCommon.TargetBaseId), baseStr);
            }
            return ConstBaseballCommon.TargetBaseId.Invalid;
        }

        /**
         * 送球パラメータ設定（送球対象ベース）
         */
        public void SetThrowTargetBaseId(int index, ConstBaseballCommon.TargetBaseId baseId)
        {
            if (throwParamList != null && throwParamList.Count > index)
            {
                // Indexes at or past the row count are ignored, so callers may pass more entries
                // than there are rows.
                throwParamList[index].throwTarget.popupList.value = baseId.ToString();
            }
        }

        /**
         * 送球パラメータ設定（送球対象ベース）
         */
        public void SetThrowTargetBaseId(int index, string baseId)
        {
            if (throwParamList != null && throwParamList.Count > index)
            {
                // The string overload stores the text unchecked; a value that is not a
                // TargetBaseId name makes a later GetThrowTargetBaseId call throw.
                throwParamList[index].throwTarget.popupList.value = baseId;
            }
        }

        /**
         * 送球パラメータ取得（送球結果）
         */
        public ConstBaseballCommon.ThrowingResult GetThrowResult(int index)
        {
            if (throwParamList != null && throwParamList.Count > index)
            {
                string resultStr = throwParamList[index].throwResult.popupList.value;
                // The text must parse as a ThrowingResult, which holds as long as the setters were
                // given ThrowingResult names.
                return (ConstBaseballCommon.ThrowingResult)Enum.Parse(typeof(ConstBaseballCommon.ThrowingResult), resultStr);
            }
            return ConstBaseballCommon.ThrowingResult.None;
        }

        /**
         * 送球パラメータ設定（送球結果）
         */
        public void SetThrowResult(int index, ConstBaseballCommon.ThrowingResult throwResult)
        {
            if (throwParamList != null && throwParamList.Count > index)
            {
                throwParamList[index].throwResult.popupList.value = throwResult.ToString();
            }
        }

        /**
         * 送球パラメータ設定（送球結果）
         */
        public void SetThrowResult(int index, string throwResult)
        {
            if (throwParamList != null && throwParamList.Count > index)
            {
                throwParamList[index].throwResult.popupList.value = throwResult;
            }
        }

        /**
         * 送球パラメータ取得（送球アニメーション名）
         */
        public string GetThrowAnimationName(int index)
        {
            if (throwParamList != null && throwParamList.Count > index)
            {
                // Returns the popup text unparsed, because animation names are free strings rather
                // than enum members.
                return throwParamList[index].throwAnimation.popupList.value;
            }
            return string.Empty;
        }

        /// <summary>
        /// Sets the throw animation text for one row; indexes at or past the row count are ignored.
        /// </summary>
        public void SetThrowAnimationName(int index, string name)
        {
            if (throwParamList != null && throwParamList.Count > index)
            {
                throwParamList[index].throwAnimation.popupList.value = name;
            }
        }

        /**
         * 送球パラメータ取得（捕球プレイヤー）
         */
        public ConstBaseballCommon.PosId GetCatchPlayerPosId(int index)
        {
            if (throwParamList != null && throwParamList.Count > index)
            {
                string posStr = throwParamList[index].catchPlayer.popupList.value;
                // Parsed with Enum.Parse against PosId, so the stored text must be a PosId member
                // name.
                return (ConstBaseballCommon.PosId)Enum.Parse(typeof(ConstBaseballCommon.PosId), posStr);
            }
            return ConstBaseballCommon.PosId.None;
        }

        /**
         * 送球パラメータ設定（捕球プレイヤー）
         */
        public void SetCatchPlaeyrPosId(int index, ConstBaseballCommon.PosId posId)
        {
            if (throwParamList != null && throwParamList.Count > index)
            {
                // Stores the text returned by ToPositionName() rather than ToString(), unlike the
                // other enum setters in this class.
                throwParamList[index].catchPlayer.popupList.value = posId.ToPositionName ();
            }
        }
        /// <summary>
        /// String overload used by LoadSetupData; it stores the given text unchanged, behind the
        /// same index check.
        /// </summary>
        public void SetCatchPlaeyrPosId(int index, string posId)
        {
            if (throwParamList != null && throwParamList.Count > index)
            {
                throwParamList[index].catchPlayer.popupList.value = posId;
            }
        }

        /**
         * 送球パラメータ取得（捕球結果）
         */
        public ConstBaseballCommon.CatchingResult GetCatchResult(int index)
        {
            if (throwParamList != null && throwParamList.Count > index)
            {
                string resultStr = throwParamList[index].catchResult.popupList.value;
                // The text must parse as a CatchingResult member name, otherwise Enum.Parse
                // throws.
                return (ConstBaseballCommon.CatchingResult)Enum.Parse(typeof(ConstBaseballCommon.CatchingResult), resultStr);
            }
            return ConstBaseballCommon.CatchingResult.None;
        }

        /**
         * 送球パラメータ設定（捕球結果）
         */
        public void SetCatchResult(int index, ConstBaseballCommon.CatchingResult catchResult)
        {
            if (throwParamList != null && throwParamList.Count > index)
            {
                throwParamList[index].catchResult.popupList.value = catchResult.ToString();
            }
        }

        /**
         * 送球パラメータ設定（捕球結果）
         */
        public void SetCatchResult(int index, string catchResult)
        {
            if (throwParamList != null && throwParamList.Count > index)
            {
                throwParamList[index].catchResult.popupList.value = catchResult;
            }
        }

        /**
        * 内野シフト取得
        */
        public ConstBaseballCommon.FielderShift GetFieldingShiftInSide()
        {
            string shiftStr = fieldingShiftInSide.popupList.value;
            // No null or range check: fieldingShiftInSide must have been created in Initialize,
            // and its text must be a FielderShift name.
            return (ConstBaseballCommon.FielderShift)Enum.Parse(typeof(ConstBaseballCommon.FielderShift), shiftStr);
        }

        /**
        * 内野シフト設定
        */
        public void SetFieldingShiftInSide(ConstBaseballCommon.FielderShift shift)
        {
            fieldingShiftInSide.popupList.value = shift.ToString();
        }

        /**
         * 外野シフト取得
         */
        public ConstBaseballCommon.FielderShift GetFieldingShiftOutSide()
        {
            string shiftStr = fieldingShiftOutSide.popupList.value;
            // Same rules as the infield getter, applied to fieldingShiftOutSide.
            return (ConstBaseballCommon.FielderShift)Enum.Parse(typeof(ConstBaseballCommon.FielderShift), shiftStr);
        }

        /**
         * 外野シフト設定
         */
        public void SetFieldingShiftOutSide(ConstBaseballCommon.FielderShift shift)
        {
            fieldingShiftOutSide.popupList.value = shift.ToString();
        }
    }
}

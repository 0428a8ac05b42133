using UnityEngine;
using System.Linq;
using System.Collections.Generic;

using Zentenix.Baseball;
using Area = Zentenix.Baseball.ConstBaseballScene.Area;
using Role = Zentenix.Baseball.ConstBaseballScene.Role;

#if UNITY_EDITOR
using UnityEditor;
#endif

namespace Zentenix
{
	/// <summary>
	/// 野手向けアニメーション置き換え制御
	/// </summary>
    public class BaseballAnimationOverrideFielder : IBaseballAnimationOverride
    {
		/// <summary>
		/// 投げる際のボールの場所のタイプ
		/// </summary>
        private int throwDistanceType = 0;

		/// <summary>
		/// 投げる際の方向タイプ
		/// </summary>
        private int throwDirectionType = 0;

		/// <summary>
		/// 進塁エリア
		/// </summary>
        private Area throwTarggetArea = Area.Invalid;

		/// <summary>
		/// 現在の投球セットアップデータリスト
		/// </summary>
        public List<BaseballAnimationThrowSetup.ThrowAnimationParameter> currentThrowSetupParameterList { get; private set; }

		/// <summary>
		/// 投げる際の進塁の地点
		/// </summary>
        private Vector3 throwTargetBasePosition = Vector3.zero;

		/// <summary>
		/// 置き換え用アニメーションリソース
		/// </summary>
        public BaseballAnimationOverrideClip animationOverrideClip = null;


		/// <summary>
		/// 置き換え用にされたアニメーション名（プレーヤプレファブの差し替えで使用）
		/// </summary>
		public Dictionary<string, string> overrideAnimationNameDictionary = new Dictionary<string, string>();


		/// <summary>
		/// 送球ミスのクリップインデックスディクショナリー
		/// </summary>
		private MultiDictionary<ConstBaseballCommon.PosId, ConstBaseballCommon.TargetBaseId, int> throwMissDict;



		/// <summary>
		/// コンストラクタ
		/// </summary>
        public BaseballAnimationOverrideFielder()
        {
			throwMissDict = new MultiDictionary<ConstBaseballCommon.PosId, ConstBaseballCommon.TargetBaseId, int>();
			throwMissDict.Add(ConstBaseballCommon.PosId.First, ConstBaseballCommon.TargetBaseId.Second, 6);
			throwMissDict.Add(ConstBaseballCommon.PosId.First, ConstBaseballCommon.TargetBaseId.Third, 11);
			throwMissDict.Add(ConstBaseballCommon.PosId.Second, ConstBaseballCommon.TargetBaseId.First, 11);
			throwMissDict.Add(ConstBaseballCommon.PosId.Second, ConstBaseballCommon.TargetBaseId.Second, 11);
			throwMissDict.Add(ConstBaseballCommon.PosId.Second, ConstBaseballCommon.TargetBaseId.Third, 11);
			throwMissDict.Add(ConstBaseballCommon.PosId.Shortstop, ConstBaseballCommon.TargetBaseId.First, 11);
			throwMissDict.Add(ConstBaseballCommon.PosId.Shortstop, ConstBaseballCommon.TargetBaseId.Second, 3);
			throwMissDict.Add(ConstBaseballCommon.PosId.Shortstop, ConstBaseballCommon.TargetBaseId.Third, 4);
			throwMissDict.Add(ConstBaseballCommon.PosId.Third, ConstBaseballCommon.TargetBaseId.First, 11);
			throwMissDict.Add(ConstBaseballCommon.PosId.Third, ConstBaseballCommon.TargetBaseId.Second, 11);
			throwMissDict.Add(ConstBaseballCommon.PosId.Pitcher, ConstBaseballCommon.TargetBaseId.First, 11);
			throwMissDict.Add(ConstBaseballCommon.PosId.Pitcher, ConstBaseballCommon.TargetBaseId.Second, 11);
			throwMissDict.Add(ConstBaseballCommon.PosId.Pitcher, ConstBaseballCommon.TargetBaseId.Third, 11);
        }


		/// <summary>
		/// 置き換えアニメーションの設定（リストを使用して設定先を変更）
		/// </summary>
		/// <param name="dict"></param>
		/// <param name="originalClipName"></param>
		/// <param name="overrideClipIndex"></param>
		private void SetOverrideAnimation(Dictionary<string, string> dict, string originalClipName, int overrideClipIndex)
		{
			BaseballAnimationOverrideClip.ClipInfo targetClipInfo = animationOverrideClip[originalClipName];
			if (dict.ContainsKey(originalClipName) == false)
			{
				dict.Add(targetClipInfo.originalClipName, targetClipInfo.GetAssetPath(overrideClipIndex));
			}

			if (overrideAnimationNameDictionary.ContainsKey(originalClipName) == false)
			{
				overrideAnimationNameDictionary.Add(originalClipName, animationOverrideClip[originalClipName].overrideClipName[overrideClipIndex]);
			}
		}

		/// <summary>
		/// 置き換えアニメーションの設定（ファイルパスの文字列で設定先を指定、リストを使用しない）
		/// </summary>
		/// <param name="dict"></param>
		/// <param name="originalClipName"></param>
		/// <param name="overrideClipName"></param>
		private void SetOverrideAnimation(Dictionary<string, string> dict, string originalClipName, string overrideClipName)
		{
			BaseballAnimationOverrideClip.ClipInfo targetClipInfo = animationOverrideClip[originalClipName];
			if (dict.ContainsKey(originalClipName) == false)
			{
				dict.Add(targetClipInfo.originalClipName, overrideClipName);
			}

			if (overrideAnimationNameDictionary.ContainsKey(originalClipName) == false)
			{
				overrideAnimationNameDictionary.Add(originalClipName, overrideClipName);
			}
		}

		/// <summary>
		/// ペアを取得
		/// </summary>
		/// <param name="atbatData"></param>
		/// <param name="precompiledData"></param>
		/// <returns></returns>
        public Dictionary<string, string> GetPair(BaseballSceneAtBatData atbatData, BaseballScenePrecompiledData precompiledData)
        {
            Dictionary<string, string> ret = new Dictionary<string, string>();
            BaseballBattedBallParameter.BattedDetail detail = precompiledData.battedDetail;
            overrideAnimationNameDictionary = new Dictionary<string, string>();

            // 打球到達位置
            Vector3 battedBallPosition = precompiledData.battedBallPosition;
            float fFieldingToThrowAngle = -1.0f;

			if (atbatData.fielderThrowingInfoList != null && atbatData.fielderThrowingInfoList.Count > 0)
			{
				BaseballSceneFielderThrowingInfoRawData fielderThrowingInfoRawData = atbatData.fielderThrowingInfoList[0];
				if (fielderThrowingInfoRawData != null)
				{
					Role throwRole = fielderThrowingInfoRawData.m_throwPlayerPosId.ToRole();
					BaseballBehavior specificBehavior = BaseballPlaybackEngine.Instance.objectRepository.GetBehavior(throwRole);
					if (specificBehavior != null) 
					{
						Role catchRole = fielderThrowingInfoRawData.m_catchPlayerPosId.ToRole();
						BaseballBehavior specificCatchBehavior = BaseballPlaybackEngine.Instance.objectRepository.GetBehavior(catchRole);
						
						Vector3 throwFromPosition = Vector3.zero;
						Vector3 throwSetoffPosition = Vector3.zero;
						Quaternion throwFromRotation = Quaternion.identity;
						Quaternion throwToRotation = Quaternion.identity;
						BaseballPlaybackEngine.Instance.locations.TryGetFielderShiftLocation(out throwFromPosition, out throwFromRotation, fielderThrowingInfoRawData.m_throwPlayerPosId, atbatData);

						Vector3 flattenDirection = Vector3Utility.FlattenDirection(throwFromPosition, BaseballPlaybackEngine.Instance.persistentData.CurrentBattedBallPosition);
						Vector3 flattenDirection2 = Vector3Utility.FlattenDirection(throwFromPosition, BaseballSceneQuery.GetAreaPosition(Area.Home));
						throwDistanceType = 0;
						throwDirectionType = 0;

						throwTarggetArea = fielderThrowingInfoRawData.m_targetBaseId.ToArea();
						if (fielderThrowingInfoRawData.m_targetBaseId == ConstBaseballCommon.TargetBaseId.Relay || throwTarggetArea != Area.Invalid)
						{
							if (fielderThrowingInfoRawData.m_targetBaseId == ConstBaseballCommon.TargetBaseId.Relay)
							{
								throwTargetBasePosition = BaseballPlaybackEngine.Instance.persistentData.CurrentRelayPosition;
							}
							else
							{
								throwTargetBasePosition = BaseballPlaybackEngine.Instance.locations[throwTarggetArea].position;
							}

							float throwDistance = Vector3Utility.FlattenMagnitude(BaseballPlaybackEngine.Instance.persistentData.CurrentBattedBallPosition, throwTargetBasePosition);
							if (throwDistance > BaseballPlaybackEngine.Instance.fieldingParameter.throwData.MiddleRange)
							{
								throwDistanceType = 2;
							}
							else if (throwDistance > BaseballPlaybackEngine.Instance.fieldingParameter.throwData.CloseRange)
							{
								throwDistanceType = 1;
							}

							Vector3	flattenDirection3 = Vector3Utility.FlattenDirection(BaseballPlaybackEngine.Instance.persistentData.CurrentBattedBallPosition, throwTargetBasePosition);
							fFieldingToThrowAngle = Vector3.Dot(flattenDirection, flattenDirection3);
							float throwAngle = Vector3Utility.GetSignedAngle(flattenDirection2, flattenDirection3);
							if (BaseballPlaybackEngine.Instance.persistentData.fieldingInformation.moveType != BaseballAnimationThrowSetup.CatchAnimationParameter.MoveType.Stand)
							{
								throwAngle = Vector3Utility.GetSignedAngle(flattenDirection, flattenDirection3);
							}

							throwDirectionType = (int)GetDirectionType(throwAngle);
						}
					}
				}
			}

			currentThrowSetupParameterList = new List<BaseballAnimationThrowSetup.ThrowAnimationParameter>();

			// 盗塁のチェック
			if (BaseballSceneQuery.IsSteal(atbatData))
			{
				StealPlay(ret, atbatData, detail);

				// 送球エラー（オーバー）かどうか
				if (atbatData.IsErrorThrowOver == true)
				{
					var targetClipInfo = animationOverrideClip[ConstAnimationClipName.F_SHARED_CATCH];
					if (atbatData.getThrowingInfo(ConstBaseballCommon.ThrowingResult.ErrorOver).m_targetBaseId == ConstBaseballCommon.TargetBaseId.Second)
					{
						ret.Add(targetClipInfo.originalClipName, targetClipInfo.GetAssetPath(27));
					}
					else
					{
						ret.Add(targetClipInfo.originalClipName, targetClipInfo.GetAssetPath(34));
					}
				}
			}

			// ダブルプレイ
			if (BaseballSceneQuery.IsDoublePlaySecondOrShort(atbatData))
			{
				DoublePlay(ret, atbatData, detail);
			}

			
			
			if (detail != null && string.IsNullOrEmpty(detail.stateName) == false)
            {
                if (detail.stateName.Equals(BaseballActionState.FieldingCatchStart))
                {
					FieldingCatchStart(ret, atbatData, detail, fFieldingToThrowAngle);
				}
				else if (detail.stateName.Equals(BaseballActionState.FieldingCatchBegin))
				{
					FieldingCatchStart(ret, atbatData, detail, fFieldingToThrowAngle);
				}
				else if(detail.stateName.Equals(BaseballActionState.FieldingFlyCatchBegin))
				{
					FieldingCatchStart(ret, atbatData, detail, fFieldingToThrowAngle);
				}
				else if (detail.stateName.Equals(BaseballActionState.FieldingFixedCatchBegin))
                {
					FieldingFixedCatchBegin(ret, atbatData, detail);
				}
				else if (detail.stateName.Equals(BaseballActionState.FieldingErrorIn))
				{
					FieldingErrorIn(ret, atbatData, detail, fFieldingToThrowAngle);
				}
				else if (detail.stateName.Equals(BaseballActionState.FieldingFlyErrCatchBegin))
                {
					FieldingFlyCatchBegin(ret, atbatData, detail);
				}
				else if (detail.stateName.Equals(BaseballActionState.FieldingFlyFixedCatchBegin))
				{
					FieldingFlyCatchBegin(ret, atbatData, detail);
				}
				else if (detail.stateName.Equals(BaseballActionState.FieldingHitBegin))
                {
					FieldingHitBegin(ret, atbatData, detail);
				}

				if (detail.stateName.Equals(BaseballActionState.BaseTouch) || BaseballSceneQuery.isBaseTouch(atbatData, ConstBaseballCommon.TargetBaseId.First))
				{
					FieldingBaseTouch(ret, atbatData, detail);
				}
			}

            // キャッチアクションアニメーションの追加
			FieldingCatchAct(ret, atbatData);

            // タッチアニメーションの追加
            FieldingTouch(ret, atbatData);

			// 送球アニメーションの選択(潰しアニメーションがあった場合にアニメーションを変更する)
			SelectThrowAnimation(ret, atbatData, battedBallPosition, fFieldingToThrowAngle);

            return ret;
        }

		/// <summary>
		/// 追い付き計算
		/// </summary>
		/// <param name="info"></param>
		/// <param name="fieldingInfo"></param>
		/// <param name="fBattedBallSeconds"></param>
		/// <param name="fDistance"></param>
		/// <param name="fAngle"></param>
		/// <param name="bForceStand"></param>
		/// <param name="bForceDash"></param>
        public void CalculateFielderAnimation(BaseballSceneBattedResultInfo info, BaseballScenePersistentData.FieldingInfomation fieldingInfo, float fBattedBallSeconds, float fDistance, float fAngle, bool bForceStand, bool bForceDash)
        {
            BaseballAnimationThrowSetup.CatchAnimationParameter.MoveType moveType = BaseballAnimationThrowSetup.CatchAnimationParameter.MoveType.Stand;
            string strClipName = string.Empty;
            float fAnimationSpeed = 1.0f;

            bool bIsError = info.BattedResultType == ConstBaseballCommon.BattedResultType.Error;

            float fDashSeconds = fDistance / BaseballPlaybackEngine.Instance.persistentData.FielderStandardDashSpeed;

            // ダッシュの最後にはブレーキがくっつく
            BaseballAnimationParameter.AnimationInfo animationInfo = BaseballAnimationParameter.GetAnimationInfo(BaseballPlaybackEngine.Instance.animationParameter.animationInfoListFielder, "F_STOP_F000");
            if (animationInfo != null)
            {
                fDashSeconds += animationInfo.length;
            }

            if (bForceStand == false)
            {
                if (fDashSeconds >= fBattedBallSeconds || bForceDash == true)
                {
                    if (fAngle > 108)
                    {
                        moveType = BaseballAnimationThrowSetup.CatchAnimationParameter.MoveType.RightBackDash;
                    }
                    else if (fAngle > 36)
                    {
                        moveType = BaseballAnimationThrowSetup.CatchAnimationParameter.MoveType.RightDash;
						if (bIsError == true)
						{
							if (info.BattedBallPosId == ConstBaseballCommon.PosId.First || info.BattedBallPosId == ConstBaseballCommon.PosId.Second)
							{
								moveType = BaseballAnimationThrowSetup.CatchAnimationParameter.MoveType.RightBackDash;
							}
						}
                    }
                    else if (fAngle > -36)
                    {
                        moveType = BaseballAnimationThrowSetup.CatchAnimationParameter.MoveType.Dash;
                    }
                    else if (fAngle > -108)
                    {
                        moveType = BaseballAnimationThrowSetup.CatchAnimationParameter.MoveType.LeftDash;
						if (bIsError == true)
						{
							if (info.BattedBallPosId == ConstBaseballCommon.PosId.First || info.BattedBallPosId == ConstBaseballCommon.PosId.Second)
							{
								moveType = BaseballAnimationThrowSetup.CatchAnimationParameter.MoveType.LeftBackDash;
							}
						}
                    }
                    else
                    {
                        moveType = BaseballAnimationThrowSetup.CatchAnimationParameter.MoveType.LeftBackDash;
                    }
                }
            }

            switch (moveType)
            {
                case BaseballAnimationThrowSetup.CatchAnimationParameter.MoveType.Jog:
                    strClipName = string.Empty;
                    break;
                case BaseballAnimationThrowSetup.CatchAnimationParameter.MoveType.Dash:
                    strClipName = "F_DASH_LP_F";
                    break;
                case BaseballAnimationThrowSetup.CatchAnimationParameter.MoveType.LeftDash:
                    strClipName = "F_DASH_LP_F";
                    break;
                case BaseballAnimationThrowSetup.CatchAnimationParameter.MoveType.LeftBackDash:
                    strClipName = "F_DASH_LP_LB";
                    break;
                case BaseballAnimationThrowSetup.CatchAnimationParameter.MoveType.RightDash:
                    strClipName = "F_DASH_LP_F";
                    break;
                case BaseballAnimationThrowSetup.CatchAnimationParameter.MoveType.RightBackDash:
                    strClipName = "F_DASH_LP_RB";
                    break;
				default:
					strClipName = "F_DASH_LP_F";
					break;
            }

            foreach (BaseballAnimationParameter.AnimationInfo animationInfoTemp in BaseballPlaybackEngine.Instance.animationParameter.animationInfoListFielder)
            {
                if (animationInfoTemp.animationName.Equals(strClipName))
                {
                    fAnimationSpeed = animationInfoTemp.animationSpeedParSeconds;
                    break;
                }
            }

            fieldingInfo.moveType = moveType;
            fieldingInfo.moveAnimationName = strClipName;
            fieldingInfo.moveAnimationSpeed = fAnimationSpeed;
        }

		/// <summary>
		/// ダブルプレイの場合
		/// </summary>
		/// <param name="dict"></param>
		/// <param name="atbatData"></param>
		/// <param name="detail"></param>
		private void DoublePlay(Dictionary<string, string> dict, BaseballSceneAtBatData atbatData, BaseballBattedBallParameter.BattedDetail detail)
		{
			if (detail == null)
			{
				return;
			}

			if (detail.PosId == ConstBaseballCommon.PosId.Third)
			{
				return;
			}
			
			// 送球者・捕球者のアニメーション設定
			BaseballSceneFielderThrowingInfoRawData fielderThrowingInfoRawData = atbatData.fielderThrowingInfoList[0];
			if (fielderThrowingInfoRawData != null)
			{
				
				int clipIndex = 0;
				
				// 捕球者情報の取得
				BaseballBehavior catchBehavior = BaseballPlaybackEngine.Instance.objectRepository.GetBehavior(fielderThrowingInfoRawData.m_catchPlayerPosId.ToRole());
				if (catchBehavior != null)
				{
					clipIndex = detail.GetInteger(ConstBattedBallCommon.IntegerParam.FlyCatchIndex);

					// アニメーション指定オーバーライド
					BaseballAnimationOverrideClip.ClipInfo targetClipInfo = animationOverrideClip[ConstAnimationClipName.F_DP_TRW];

					if (catchBehavior.appearanceData.ThrowsType == Define.Player.RightAndLeft.LEFT)
					{
						clipIndex += targetClipInfo.overrideClipName.Count / 2;
					}
					
					SetOverrideAnimation(dict, targetClipInfo.originalClipName, clipIndex);
				}

				// 送球者のキャッチアクションアニメーション設定
				BaseballBehavior throwBehavior = BaseballPlaybackEngine.Instance.objectRepository.GetBehavior(fielderThrowingInfoRawData.m_throwPlayerPosId.ToRole());
				if (throwBehavior != null)
				{
					clipIndex = detail.GetInteger(ConstBattedBallCommon.IntegerParam.FlyCatchIndex);

					// アニメーション指定オーバーライド
					BaseballAnimationOverrideClip.ClipInfo targetClipInfo = animationOverrideClip[ConstAnimationClipName.F_DP_CAT];

					if (throwBehavior.appearanceData.ThrowsType == Define.Player.RightAndLeft.LEFT)
					{
						clipIndex += targetClipInfo.overrideClipName.Count / 2;
					}

					SetOverrideAnimation(dict, targetClipInfo.originalClipName, clipIndex);
				}
			}
			
			// 三重殺のチェック
			if (atbatData.IsInningChange == true && atbatData.fielderThrowingInfoList.Count == 2)
			{
				// 送球者のキャッチアクションアニメーション設定
				BaseballSceneFielderThrowingInfoRawData thirdFielderThrowingInfoRawData = atbatData.fielderThrowingInfoList[1];

				if (thirdFielderThrowingInfoRawData != null)
				{
					if (thirdFielderThrowingInfoRawData.m_targetBaseId == ConstBaseballCommon.TargetBaseId.First)
					{
						int clipIndex = 0;
						
						Define.Player.RightAndLeft throwsType = GetThrowsType(thirdFielderThrowingInfoRawData.m_catchPlayerPosId);
						if (throwsType == Define.Player.RightAndLeft.RIGHT)
						{
							int addValue = 0;

							if (atbatData.TeamSide == ConstBaseballCommon.TeamSide.Visitor)
							{
								addValue = 1;
							}
							else
							{
								addValue = 0;
							}

							if (fielderThrowingInfoRawData.m_targetBaseId == ConstBaseballCommon.TargetBaseId.Second)
							{
								clipIndex = 21 + addValue;
							}
							else if (fielderThrowingInfoRawData.m_targetBaseId == ConstBaseballCommon.TargetBaseId.Third)
							{
								clipIndex = 19 + addValue;
							}
							else if (fielderThrowingInfoRawData.m_targetBaseId == ConstBaseballCommon.TargetBaseId.Home)
							{
								clipIndex = 17 + addValue;
							}

							if (clipIndex != 0)
							{
								SetOverrideAnimation(dict, ConstAnimationClipName.F_SHARED_CATCH_ACT, clipIndex);
							}
						}
					}
				}
			}
		}

        /// <summary>
		/// 盗塁の場合
        /// </summary>
        private void StealPlay(Dictionary<string, string> dict, BaseballSceneAtBatData atbatData, BaseballBattedBallParameter.BattedDetail detail)
        {
			// スクイズの場合は不要
			if (atbatData.IsSqueezePlay == true)
			{
				return;
			}

			BaseballAnimationOverrideClip.ClipInfo targetClipInfo = animationOverrideClip[ConstAnimationClipName.F_SHARED_STEAL];
			BaseballAnimationOverrideClip.ClipInfo targetClipInfoCover = animationOverrideClip[ConstAnimationClipName.F_SHARED_STEAL_COVER];

            // 送球者のキャッチアクションアニメーション設定
			BaseballSceneFielderThrowingInfoRawData fielderThrowingInfoRawData = atbatData.fielderThrowingInfoList[0];
			if (fielderThrowingInfoRawData != null)
			{
				bool isThrowError = fielderThrowingInfoRawData.m_throwingResult == ConstBaseballCommon.ThrowingResult.ErrorOver;

				BaseballBehavior behavior = BaseballPlaybackEngine.Instance.objectRepository.GetBehavior(fielderThrowingInfoRawData.m_catchPlayerPosId.ToRole());
				if (behavior != null)
				{
					if (fielderThrowingInfoRawData.m_catchPlayerPosId == ConstBaseballCommon.PosId.Second)
					{
						if (isThrowError == true)
						{
							SetOverrideAnimation(dict, ConstAnimationClipName.F_SHARED_STEAL, 5);
							dict.Add(targetClipInfoCover.originalClipName, targetClipInfoCover.GetAssetPath(5));
						}
						else
						{
							if (behavior.appearanceData.ThrowsType == Define.Player.RightAndLeft.RIGHT)
							{
								SetOverrideAnimation(dict, ConstAnimationClipName.F_SHARED_STEAL, 1);
								dict.Add(targetClipInfoCover.originalClipName, targetClipInfoCover.GetAssetPath(1));
							}
							else
							{
								SetOverrideAnimation(dict, ConstAnimationClipName.F_SHARED_STEAL, 3);
								dict.Add(targetClipInfoCover.originalClipName, targetClipInfoCover.GetAssetPath(3));
							}
						}
					}
					else if (fielderThrowingInfoRawData.m_catchPlayerPosId == ConstBaseballCommon.PosId.Shortstop)
					{
						if (isThrowError == true)
						{
							SetOverrideAnimation(dict, ConstAnimationClipName.F_SHARED_STEAL, 6);
							dict.Add(targetClipInfoCover.originalClipName, targetClipInfoCover.GetAssetPath(6));
						}
						else
						{
							if (behavior.appearanceData.ThrowsType == Define.Player.RightAndLeft.RIGHT)
							{
								SetOverrideAnimation(dict, ConstAnimationClipName.F_SHARED_STEAL, 2);
								dict.Add(targetClipInfoCover.originalClipName, targetClipInfoCover.GetAssetPath(2));
							}
							else
							{
								SetOverrideAnimation(dict, ConstAnimationClipName.F_SHARED_STEAL, 4);
								dict.Add(targetClipInfoCover.originalClipName, targetClipInfoCover.GetAssetPath(4));
							}
						}
					}
					else if (fielderThrowingInfoRawData.m_catchPlayerPosId == ConstBaseballCommon.PosId.Third)
					{
						if (isThrowError == true)
						{
							if (behavior.appearanceData.ThrowsType == Define.Player.RightAndLeft.LEFT)
							{
								SetOverrideAnimation(dict, ConstAnimationClipName.F_SHARED_STEAL, 9);
							}
							else
							{
								SetOverrideAnimation(dict, ConstAnimationClipName.F_SHARED_STEAL, 10);
							}
						}
						else
						{
							if (behavior.appearanceData.ThrowsType == Define.Player.RightAndLeft.LEFT)
							{
								SetOverrideAnimation(dict, ConstAnimationClipName.F_SHARED_STEAL, 7);
							}
							else
							{
								SetOverrideAnimation(dict, ConstAnimationClipName.F_SHARED_STEAL, 8);
							}
						}
					}
				}
			}
        }

		/// <summary>
		/// 捕球開始アニメーション
		/// </summary>
		/// <param name="dict"></param>
		/// <param name="atbatData"></param>
		/// <param name="detail"></param>
		/// <param name="fFieldingToThrowAngle"></param>
        private void FieldingCatchStart(Dictionary<string, string> dict, BaseballSceneAtBatData atbatData, BaseballBattedBallParameter.BattedDetail detail, float fFieldingToThrowAngle)
        {
			BaseballAnimationOverrideClip.ClipInfo targetClipInfo = animationOverrideClip[ConstAnimationClipName.F_SHARED_CATCH];

			int clipIndex = 0;
			
			if (atbatData.fielderThrowingInfoList != null && atbatData.fielderThrowingInfoList.Count > 0)
			{
				BaseballSceneFielderThrowingInfoRawData fielderThrowingInfoRawData = atbatData.fielderThrowingInfoList[0];
				if (fielderThrowingInfoRawData != null)
				{
					Role role = fielderThrowingInfoRawData.m_throwPlayerPosId.ToRole();
					BaseballBehavior specificBehavior = BaseballPlaybackEngine.Instance.objectRepository.GetBehavior(role);
					
					if (specificBehavior != null)
					{
						clipIndex = GetCatchAnimatinoClipIndex(atbatData, detail, specificBehavior, fFieldingToThrowAngle);
						if (clipIndex >= 0 && clipIndex <= targetClipInfo.overrideClipName.Count - 1)
						{
							SetOverrideAnimation(dict, ConstAnimationClipName.F_SHARED_CATCH, clipIndex);

							// 送球パラメータのセットアップ
							SetupCurrentThrowParameter(atbatData, targetClipInfo.overrideClipName[clipIndex], specificBehavior);
							
							if(atbatData.isError() == true)
							{
								BaseballAnimationOverrideClip.ClipInfo temp = animationOverrideClip[ConstAnimationClipName.F_SHARED_ERR_TRW];
								if (clipIndex == 5 || clipIndex == 31 || clipIndex == 33)
								{
									dict.Add(temp.originalClipName, temp.GetAssetPath(10));
								}
								else
								{
									dict.Add(temp.originalClipName, temp.GetAssetPath(12));
								}
							}
						}
						else
						{
							Debug.LogError("not found animationClip[ FieldingCatchBegin ]. clipIndex[ " + clipIndex + " ].");
						}
					}
				}
			}
		}

		/// <summary>
		/// キャッチアニメーション状態遷移インデックスを取得
		/// </summary>
		/// <param name="atbatData"></param>
		/// <param name="detail"></param>
		/// <param name="behavior"></param>
		/// <param name="fFieldingToThrowAngle"></param>
		/// <returns></returns>
		private int GetCatchAnimatinoClipIndex(BaseballSceneAtBatData atbatData, BaseballBattedBallParameter.BattedDetail detail, BaseballBehavior behavior, float fFieldingToThrowAngle)
        {
			BaseballScenePersistentData persistentData = BaseballPlaybackEngine.Instance.persistentData;
			
			int clipIndex = 1;

			if (persistentData.ThrowSetupData != null)
			{
				ConstBaseballCommon.PosId throwFielderPosId = ConstBaseballCommon.PosId.None;
				ConstBaseballCommon.PosId catchFielderPosId = ConstBaseballCommon.PosId.None;
				ConstBaseballCommon.TargetBaseId targetBaseId = ConstBaseballCommon.TargetBaseId.Invalid;

				if (atbatData.fielderThrowingInfoList.Count > 0)
				{
					throwFielderPosId = atbatData.fielderThrowingInfoList[0].m_throwPlayerPosId;
					catchFielderPosId = atbatData.fielderThrowingInfoList[0].m_catchPlayerPosId;
					targetBaseId = atbatData.fielderThrowingInfoList[0].m_targetBaseId;
				}

				// 捕球者の移動状態
				int moveType = (int)persistentData.fieldingInformation.moveType;

				// 捕球高さ
				int heightType = (int)GetHeightType(persistentData, detail);

				// 捕球区分
				ConstBaseballCommon.BattedFieldingResultType fieldingType = atbatData.BattedResultInfo.BattedFieldingResultType;

				int fencePlay = 0;

				int extraConditionId = 0;

				// フェンスプレイかどうか
				if (BaseballSceneQuery.IsFencePlay(atbatData))
				{
					fencePlay = 1;
				}

				// 捕球区分をちょっと補正
				if (fieldingType != ConstBaseballCommon.BattedFieldingResultType.FinePlay &&  fieldingType != ConstBaseballCommon.BattedFieldingResultType.ErrorCatch)
				{
					fieldingType = ConstBaseballCommon.BattedFieldingResultType.Normal;
				}

				// トスかどうか
				int tossType = 0;
				if (fFieldingToThrowAngle >= 0.5f)
				{
					if (IsTossThrow(BaseballPlaybackEngine.Instance.persistentData.CurrentBattedBallPosition, throwTargetBasePosition, throwTarggetArea, fFieldingToThrowAngle) == true)
					{
						tossType = 1;
					}
				}

				// ピッチャー返しフライである場合にはアニメーションを変更する
				if (BaseballSceneQuery.IsPitcherLiner(atbatData))
				{
					heightType = 2;		// 高い捕球

					extraConditionId = 110;
				}
				else if (BaseballSceneQuery.GetPositionAreaType(detail.PosId) == ConstBaseballCommon.PositionAreaType.Infield)
				{
					// 内野エリアの場合にはダッシュアニメーションの場合は外野エリアと同じになる
					if (fieldingType == ConstBaseballCommon.BattedFieldingResultType.ErrorCatch)
					{
						// グラウンダーのエラーの場合、追い付きを走りにするアニメと捕球区分うまいの場合、追い付きを走りにするアニメ
						if (atbatData.BattedResultInfo.BattedBallType == ConstBaseballCommon.BattedBallType.Grounder)
						{
							heightType = 0;
						}
					}
					else if (fieldingType == ConstBaseballCommon.BattedFieldingResultType.FinePlay)
					{
						if (persistentData.fieldingInformation.moveType == BaseballAnimationThrowSetup.CatchAnimationParameter.MoveType.RightDash ||
							persistentData.fieldingInformation.moveType == BaseballAnimationThrowSetup.CatchAnimationParameter.MoveType.LeftDash)
						{
							heightType = 0;
						}
					}

					// キャッチャーの場合
					if (atbatData.BattedResultInfo.BattedBallPosId == ConstBaseballCommon.PosId.Catcher)
					{
						// 正面ダッシュの場合
						if (persistentData.fieldingInformation.moveType == BaseballAnimationThrowSetup.CatchAnimationParameter.MoveType.Dash)
						{
							// グラウンダー高さ捕球の場合
							if (heightType == 0)
							{
								float direction = atbatData.BattedResultInfo.BattedBallDirection * Mathf.Rad2Deg;

								// 投げる方向を見る
								if (direction < 75)
								{
									if (targetBaseId == ConstBaseballCommon.TargetBaseId.Third)
									{
										extraConditionId = 142;
										BaseballScenePersistentData.situationFlag |= BaseballScenePersistentData.SITUATION_FLAG_BARED_CATCH_TO_THROW;
										BaseballScenePersistentData.situationFlag |= BaseballScenePersistentData.SITUATION_FLAG_IGNORE_ROTATION_TO_THROW;
									}
								}
								else if (direction > 105)
								{
									if (targetBaseId == ConstBaseballCommon.TargetBaseId.First)
									{
										extraConditionId = 141;
										BaseballScenePersistentData.situationFlag |= BaseballScenePersistentData.SITUATION_FLAG_BARED_CATCH_TO_THROW;
										BaseballScenePersistentData.situationFlag |= BaseballScenePersistentData.SITUATION_FLAG_IGNORE_ROTATION_TO_THROW;
									}
								}
							}
						}
					}
				}
				else if (BaseballSceneQuery.GetPositionAreaType(atbatData.BattedResultInfo.BattedBallPosId) == ConstBaseballCommon.PositionAreaType.Outfield)
				{
					// 長打の場合
					if (atbatData.BattedResultInfo.BattedTotalBases > 1)
					{
						// アニメーションを上書きする(抜けた場合)
						moveType = 0;
						heightType = 0;
						fieldingType = ConstBaseballCommon.BattedFieldingResultType.Normal;
						fencePlay = 0;
						tossType = 0;
					}
					else if (persistentData.fieldingInformation.moveType == BaseballAnimationThrowSetup.CatchAnimationParameter.MoveType.Stand
						&& fieldingType == ConstBaseballCommon.BattedFieldingResultType.Normal
						&& fencePlay == 0
						&& tossType == 0)
					{
						if (heightType == 0 && fFieldingToThrowAngle > 0.8f)
						{
							// 目の前に打ち上げてキャッチャーが捕球したときの専用アニメーション
							if (catchFielderPosId == ConstBaseballCommon.PosId.Catcher)
							{
								extraConditionId = 100;
							}
						}
						else if (atbatData.IsTagUpPlay)
						{
							// 犠牲フライ
							extraConditionId = 120;
						}
					}
					else if (fieldingType == ConstBaseballCommon.BattedFieldingResultType.FinePlay
							&& heightType < 3)
					{
						if ((atbatData.SceneHash % 100) < 50)
						{
							// ダイビング
							extraConditionId = 130;
							BaseballScenePersistentData.situationFlag |= BaseballScenePersistentData.SITUATION_FLAG_CATCH_APPEAL_DIVING;
						}
						else
						{
							// スライディング
							extraConditionId = 131;
							BaseballScenePersistentData.situationFlag |= BaseballScenePersistentData.SITUATION_FLAG_CATCH_APPEAL_SLIDING;
						}
					}
				}

				// 基本となるアニメーションを取得
				if (extraConditionId != 0)
				{
					// 特殊処理が実行可能かどうかはGetCatchAnimationParameterByExtraCondition内で判定する
					persistentData.fieldingInformation.catchAnimatinoParameter = persistentData.ThrowSetupData.GetCatchAnimationParameterByExtraCondition(extraConditionId);
				}
				else
				{
					persistentData.fieldingInformation.catchAnimatinoParameter = persistentData.ThrowSetupData.GetCatchAnimationParameter(moveType, heightType, (int)fieldingType, fencePlay, tossType);
				}

				// 何らかの理由でデータがない場合にはジョグ高さ普通を入れる
				if (persistentData.fieldingInformation.catchAnimatinoParameter == null)
				{
					persistentData.fieldingInformation.catchAnimatinoParameter = persistentData.ThrowSetupData.GetCatchAnimationParameter(0, 0, 0, 0, 0);
				}

				if (persistentData.fieldingInformation.catchAnimatinoParameter != null)
				{
					persistentData.fieldingInformation.catchAnimationName = persistentData.fieldingInformation.catchAnimatinoParameter.catchAnimationNameRight;

					if (behavior.appearanceData.ThrowsType == Define.Player.RightAndLeft.LEFT)
					{
						persistentData.fieldingInformation.catchAnimationName = persistentData.fieldingInformation.catchAnimatinoParameter.catchAnimationNameLeft;
					}

					// キャッチトゥースロー専用アニメーションイベント検索
					persistentData.fieldingInformation.isCatchToThrow = false;

					BaseballAnimationParameter.AnimationInfo animationInfo = BaseballAnimationParameter.GetAnimationInfo(BaseballPlaybackEngine.Instance.animationParameter.animationInfoListFielder, persistentData.fieldingInformation.catchAnimationName);
					if (animationInfo != null)
					{
						BaseballAnimationParameter.EventInfo eventInfo = BaseballAnimationParameter.GetEventInfo(animationInfo, BaseballEventMessage.MessageType.ThrowBall.ToString());
						if (eventInfo != null)
						{
							persistentData.fieldingInformation.isCatchToThrow = true;
						}
					}

					System.Type t = typeof(ConstAnimationClipIndex);
					System.Reflection.FieldInfo fi = t.GetField(persistentData.fieldingInformation.catchAnimationName);
					int value = (int)fi.GetValue(null);

					clipIndex = value;
				}
			}

			return clipIndex;
		}

		/// <summary>
		/// 捕球位置タイプを取得
		/// </summary>
		/// <param name="persistentData"></param>
		/// <param name="detail"></param>
		/// <returns></returns>
		private BaseballAnimationThrowSetup.CatchAnimationParameter.HeightType GetHeightType(BaseballScenePersistentData persistentData, BaseballBattedBallParameter.BattedDetail detail)
		{
			float fCatchHeight = persistentData.CurrentBattedBallPosition.y;
			if (detail.bounds.Count > 0)
			{
				fCatchHeight = persistentData.currentPrecompiledData.battedRealCatchPosition.y;
			}

			if (fCatchHeight > 2.5f)
			{
				return BaseballAnimationThrowSetup.CatchAnimationParameter.HeightType.Jamp;
			}
			else if (fCatchHeight > 1.5f)
			{
				return BaseballAnimationThrowSetup.CatchAnimationParameter.HeightType.Hi;
			}
			else if (fCatchHeight > 0.6f)
			{
				return BaseballAnimationThrowSetup.CatchAnimationParameter.HeightType.Middle;
			}
			else
			{
				return BaseballAnimationThrowSetup.CatchAnimationParameter.HeightType.Low;
			}
		}

		/// <summary>
		/// 投球方向タイプを取得
		/// </summary>
		/// <param name="throwAngle"></param>
		/// <returns></returns>
		public BaseballAnimationThrowSetup.ThrowAnimationParameter.DirectionType GetDirectionType(float throwAngle)
		{
			if (throwAngle > 157.5f)
			{
				return BaseballAnimationThrowSetup.ThrowAnimationParameter.DirectionType.Back;
			}
			else if (throwAngle > 112.5f)
			{
				return BaseballAnimationThrowSetup.ThrowAnimationParameter.DirectionType.BackRight;
			}
			else if (throwAngle > 67.5f)
			{
				return BaseballAnimationThrowSetup.ThrowAnimationParameter.DirectionType.Right;
			}
			else if (throwAngle > 22.5f)
			{
				return BaseballAnimationThrowSetup.ThrowAnimationParameter.DirectionType.FrontRight;
			}
			else if (throwAngle > -22.5f)
			{
				return BaseballAnimationThrowSetup.ThrowAnimationParameter.DirectionType.Front;
			}
			else if (throwAngle > -67.5f)
			{
				return BaseballAnimationThrowSetup.ThrowAnimationParameter.DirectionType.FrontLeft;
			}
			else if (throwAngle > -112.5f)
			{
				return BaseballAnimationThrowSetup.ThrowAnimationParameter.DirectionType.Left;
			}
			else if (throwAngle > -157.5f)
			{
				return BaseballAnimationThrowSetup.ThrowAnimationParameter.DirectionType.BackLeft;
			}
			else
			{
				return BaseballAnimationThrowSetup.ThrowAnimationParameter.DirectionType.Back;
			}
		}

		/// <summary>
		/// 現在の投球アニメーションパラメーターをセットアップ
		/// </summary>
		/// <param name="atbatData"></param>
		/// <param name="catchAnimationName"></param>
		/// <param name="behavior"></param>
		private void SetupCurrentThrowParameter(BaseballSceneAtBatData atbatData, string catchAnimationName, BaseballBehavior behavior)
		{
			BaseballScenePersistentData persistentData = BaseballPlaybackEngine.Instance.persistentData;
			if (persistentData.ThrowSetupData != null)
			{
				if (currentThrowSetupParameterList != null)
				{
					BaseballAnimationThrowSetup.ThrowAnimationParameter throwAnimationParameter = persistentData.ThrowSetupData.GetThrowAnimationParameter(catchAnimationName, throwDistanceType, throwDirectionType, behavior.appearanceData, atbatData.BattedResultInfo.BattedBallPosId);
					if (throwAnimationParameter != null)
					{
						currentThrowSetupParameterList.Add(throwAnimationParameter);
					}
				}
			}
		}

		/// <summary>
		/// フライ捕球開始アニメーション
		/// </summary>
        private void FieldingFlyCatchBegin(Dictionary<string, string> dict, BaseballSceneAtBatData atbatData, BaseballBattedBallParameter.BattedDetail detail)
        {
            int clipIndex = detail.GetInteger(ConstBattedBallCommon.IntegerParam.FlyCatchIndex);
			BaseballAnimationOverrideClip.ClipInfo targetClipInfo = animationOverrideClip[ConstAnimationClipName.F_SHARED_CATCH];

			if (atbatData.IsTagUpPlay)
			{
				dict.Add(targetClipInfo.originalClipName, targetClipInfo.GetAssetPath(20));
			}
			else if (0 <= clipIndex && clipIndex <= targetClipInfo.overrideClipName.Count - 1)
			{
				dict.Add(targetClipInfo.originalClipName, targetClipInfo.GetAssetPath(clipIndex));
            }
			else
            {
                Debug.LogError("not found animationClip[ FieldingFlyCatchBegin ]. clipIndex[ " + clipIndex + " ].");
            }
        }

		/// <summary>
		/// 固定捕球開始アニメーション
		/// </summary>
		/// <param name="dict"></param>
		/// <param name="atbatData"></param>
		/// <param name="detail"></param>
        private void FieldingFixedCatchBegin(Dictionary<string, string> dict, BaseballSceneAtBatData atbatData, BaseballBattedBallParameter.BattedDetail detail)
        {
            int clipIndex = detail.GetInteger(ConstBattedBallCommon.IntegerParam.FlyCatchIndex);
			BaseballAnimationOverrideClip.ClipInfo targetClipInfo = animationOverrideClip[ConstAnimationClipName.F_SHARED_CATCH];

			if (0 <= clipIndex && clipIndex <= targetClipInfo.overrideClipName.Count - 1)
			{
				dict.Add(targetClipInfo.originalClipName, targetClipInfo.GetAssetPath(clipIndex));
            }
			else
            {
                Debug.LogError("not found animationClip[ FieldingFixedCatchBegin ]. clipIndex[ " + clipIndex + " ].");
            }
        }

		/// <summary>
		/// 塁タッチ専用アニメーション
		/// </summary>
		/// <param name="dict"></param>
		/// <param name="atbatData"></param>
		/// <param name="detail"></param>
        private void FieldingBaseTouch(Dictionary<string, string> dict, BaseballSceneAtBatData atbatData, BaseballBattedBallParameter.BattedDetail detail)
        {
			if (atbatData.fielderThrowingInfoList.Count > 0)
			{
				BaseballSceneFielderThrowingInfoRawData fielderThrowingInfoRawData = atbatData.fielderThrowingInfoList[0];
				BaseballAnimationOverrideClip.ClipInfo targetClipInfo = animationOverrideClip[ConstAnimationClipName.F_SHARED_BASETOUCH];
				BaseballAnimationOverrideClip.ClipInfo targetClipInfoLp = animationOverrideClip[ConstAnimationClipName.F_SHARED_BASETOUCH_LP];
				BaseballAnimationOverrideClip.ClipInfo targetClipInfoErrTrw = animationOverrideClip[ConstAnimationClipName.F_SHARED_ERR_TRW];

				BaseballBehavior behavior = BaseballPlaybackEngine.Instance.objectRepository.GetBehavior(fielderThrowingInfoRawData.m_throwPlayerPosId.ToRole());
				if (detail.PosId == ConstBaseballCommon.PosId.First && atbatData.PreOutCount <= 1 && (atbatData.PreBaseSituation[2] >= 0 || atbatData.PreBaseSituation[3] >= 0))
				{
					dict.Add(targetClipInfoLp.originalClipName, "F_DASH_LP_F");
					dict.Add(targetClipInfo.originalClipName, targetClipInfo.GetAssetPath(3));

					if (behavior == null || behavior.appearanceData.ThrowsType == Define.Player.RightAndLeft.RIGHT)
					{
						dict[targetClipInfoErrTrw.originalClipName] = targetClipInfoErrTrw.GetAssetPath(12);
					}
					else
					{
						dict[targetClipInfoErrTrw.originalClipName] = targetClipInfoErrTrw.GetAssetPath(2);
					}
				}
				else
				{
					if (behavior == null || behavior.appearanceData.ThrowsType == Define.Player.RightAndLeft.RIGHT)
					{
						dict.Add(targetClipInfo.originalClipName, targetClipInfo.GetAssetPath(1));
						dict.Add(targetClipInfoLp.originalClipName, targetClipInfoLp.GetAssetPath(1));
					}
					else
					{
						dict.Add(targetClipInfo.originalClipName, targetClipInfo.GetAssetPath(2));
						dict.Add(targetClipInfoLp.originalClipName, targetClipInfoLp.GetAssetPath(2));
					}
				}
			}
        }

		/// <summary>
		/// エラー後の捕球
		/// </summary>
		/// <param name="dict"></param>
		/// <param name="atbatData"></param>
		/// <param name="detail"></param>
		/// <param name="fFieldingToThrowAngle"></param>
        private void FieldingErrorIn(Dictionary<string, string> dict, BaseballSceneAtBatData atbatData, BaseballBattedBallParameter.BattedDetail detail, float fFieldingToThrowAngle)
        {
			BaseballAnimationOverrideClip.ClipInfo targetClipInfo = animationOverrideClip[ConstAnimationClipName.F_SHARED_CATCH];

			int clipIndex = 5;

			if (atbatData.fielderThrowingInfoList != null && atbatData.fielderThrowingInfoList.Count > 0)
			{
				BaseballSceneFielderThrowingInfoRawData fielderThrowingInfoRawData = atbatData.fielderThrowingInfoList[0];
				if (fielderThrowingInfoRawData != null)
				{
					Role role = fielderThrowingInfoRawData.m_throwPlayerPosId.ToRole();
					BaseballBehavior specificBehavior = BaseballPlaybackEngine.Instance.objectRepository.GetBehavior(role);
					if (specificBehavior != null)
					{
						clipIndex = GetCatchAnimatinoClipIndex(atbatData, detail, specificBehavior, fFieldingToThrowAngle);
						if (clipIndex >= 0 && clipIndex <= targetClipInfo.overrideClipName.Count - 1)
						{
							SetOverrideAnimation(dict, ConstAnimationClipName.F_SHARED_CATCH, clipIndex);

							BaseballAnimationOverrideClip.ClipInfo targetClipInfoErrTrw = animationOverrideClip[ConstAnimationClipName.F_SHARED_ERR_TRW];
							if (fielderThrowingInfoRawData.m_targetBaseId == ConstBaseballCommon.TargetBaseId.Invalid && fielderThrowingInfoRawData.m_throwPlayerPosId != ConstBaseballCommon.PosId.None)
							{
								if (clipIndex == 6)
								{
									dict.Add(targetClipInfoErrTrw.originalClipName, targetClipInfoErrTrw.GetAssetPath(12));
								}
								else
								{
									dict.Add(targetClipInfoErrTrw.originalClipName, targetClipInfoErrTrw.GetAssetPath(10));
								}
							}
							else
							{
								int errorClipIndex = GetThrowMissClipIndex(fielderThrowingInfoRawData.m_throwPlayerPosId, fielderThrowingInfoRawData.m_targetBaseId);
								dict.Add(targetClipInfoErrTrw.originalClipName, targetClipInfoErrTrw.GetAssetPath(errorClipIndex));
							}
						}
						else
						{
							Debug.LogError("not found animationClip[ FieldingCatchBegin ]. clipIndex[ " + clipIndex + " ].");
						}
					}
				}
			}
        }

		/// <summary>
		/// スローミスクリップインデックスを取得する
		/// </summary>
		/// <param name="posId"></param>
		/// <param name="targetBaseId"></param>
		/// <returns></returns>
		private int GetThrowMissClipIndex(ConstBaseballCommon.PosId posId, ConstBaseballCommon.TargetBaseId targetBaseId)
        {
			if (throwMissDict.ContainsKey(posId, targetBaseId))
			{
				return throwMissDict[posId, targetBaseId];
			}

			return 2;
        }

		/// <summary>
		/// キャッチアクションアニメーションの追加
		/// </summary>
		/// <param name="dict"></param>
		/// <param name="atbatData"></param>
        private void FieldingCatchAct(Dictionary<string, string> dict, BaseballSceneAtBatData atbatData)
        {
			if (atbatData.fielderThrowingInfoList != null && atbatData.fielderThrowingInfoList.Count > 0)
			{
				BaseballSceneFielderThrowingInfoRawData fielderThrowingInfoRawData = atbatData.fielderThrowingInfoList[0];
				BaseballBehavior behavior = BaseballPlaybackEngine.Instance.objectRepository.GetBehavior(fielderThrowingInfoRawData.m_catchPlayerPosId.ToRole());
				if (behavior != null)
				{
					int animClipIndex = 1;
					if (behavior.appearanceData.ThrowsType == Define.Player.RightAndLeft.RIGHT)
					{
						if (BaseballPlaybackEngine.Instance.persistentData.scenePlayingType == BaseballScenePersistentData.ScenePlayingType.LoosePlay)
						{
							//ルーズプレイの場合：捕ったボールをそのまま送球できないので、一歩動かす必要あり。
							animClipIndex = 4;
						}
					}
					else
					{
						animClipIndex = 2;
					}

					if (BaseballSceneQuery.IsForceRunner(atbatData, fielderThrowingInfoRawData.m_targetBaseId))
					{
						animClipIndex = 10;
						if (behavior.role == Role.First)
						{
							int durability = atbatData.SceneHash % 100;
							if (atbatData.HasRunner == false && atbatData.SceneHash / 1000 % 10 < 5000)
							{
								animClipIndex = 11;
							}

							bool isAssistThrower = fielderThrowingInfoRawData.m_throwPlayerPosId == ConstBaseballCommon.PosId.Third ||
													fielderThrowingInfoRawData.m_throwPlayerPosId == ConstBaseballCommon.PosId.Shortstop;
							if (isAssistThrower == true || BaseballSceneQuery.IsDoublePlay(atbatData))
							{
								if (durability < 15)
								{
									animClipIndex = 6;
								}
								else if (durability < 30)
								{
									animClipIndex = 8;
								}
								else if (durability < 45)
								{
									animClipIndex = 7;
								}
							}

							if (behavior.appearanceData.ThrowsType == Define.Player.RightAndLeft.RIGHT)
							{
								if (atbatData.IsBunt == true)
								{
									if (atbatData.PostBaseSituation[2] > 0 || atbatData.PostBaseSituation[3] > 0)
									{
										/* 21ケース(送りバント) */
										if (durability % 10 < 7)
										{
											animClipIndex = 5;
										}
									}
									else
									{
										if (durability % 10 < 3)
										{
											animClipIndex = 9;
										}
									}
								}
								else
								{
									if (durability % 10 < 3)
									{
										animClipIndex = 9;
									}
								}
							}
							else
							{
								if (durability % 10 < 3)
								{
									animClipIndex = 9;
								}
							}
							
							if (animClipIndex == 6 ||
								animClipIndex == 7)
							{
								BaseballScenePersistentData.situationFlag |= BaseballScenePersistentData.SITUATION_FLAG_THROWING_SHORT_BOUND;
							}
							else if (atbatData.IsInningChange == true && behavior.appearanceData.ThrowsType == Define.Player.RightAndLeft.RIGHT)
							{
								int addValue = 0;
								if (atbatData.TeamSide == ConstBaseballCommon.TeamSide.Visitor)
								{
									addValue = 1;
								}
								else 
								{
									addValue = 0;
								}

								switch (fielderThrowingInfoRawData.m_throwPlayerPosId)
								{
									case ConstBaseballCommon.PosId.Catcher:
										animClipIndex = 17 + addValue;
										break;
									case ConstBaseballCommon.PosId.Pitcher:
										animClipIndex = 17 + addValue;
										break;
									case ConstBaseballCommon.PosId.Second:
										animClipIndex = 21 + addValue;
										break;
									case ConstBaseballCommon.PosId.Third:
										animClipIndex = 19 + addValue;
										break;
									case ConstBaseballCommon.PosId.Shortstop:
										animClipIndex = 19 + addValue;
										break;
								}
							}
						}
						else if (behavior.role == Role.Pitcher && atbatData.fielderThrowingInfoList.Count == 1 && fielderThrowingInfoRawData.m_targetBaseId == ConstBaseballCommon.TargetBaseId.First &&
									atbatData.BattedResultInfo.BattedResultType != ConstBaseballCommon.BattedResultType.Out)
						{
							if (behavior.appearanceData.ThrowsType == Define.Player.RightAndLeft.RIGHT)
							{
								animClipIndex = 14;
								BaseballScenePersistentData.situationFlag |= BaseballScenePersistentData.SITUATION_FLAG_RUNNING_CATCH_ON_BASE;
							}
						}
						else if (behavior.role == Role.Second && atbatData.fielderThrowingInfoList.Count == 1 && fielderThrowingInfoRawData.m_targetBaseId == ConstBaseballCommon.TargetBaseId.Second &&
									atbatData.BattedResultInfo.BattedResultType == ConstBaseballCommon.BattedResultType.Out)
						{
							float direction = atbatData.BattedResultInfo.BattedBallDirection * Mathf.Rad2Deg;
							if (direction < 105 && behavior.appearanceData.ThrowsType == Define.Player.RightAndLeft.RIGHT)
							{
								animClipIndex = 15;
								BaseballScenePersistentData.situationFlag |= BaseballScenePersistentData.SITUATION_FLAG_RUNNING_CATCH_ON_BASE;
							}
						}
					}

					if (fielderThrowingInfoRawData.m_throwingResult == ConstBaseballCommon.ThrowingResult.ErrorSide)
					{
						animClipIndex = 12;
					}

					SetOverrideAnimation(dict, ConstAnimationClipName.F_SHARED_CATCH_ACT, animClipIndex);

					BaseballAnimationOverrideClip.ClipInfo targetClipInfoCatchAct = animationOverrideClip[ConstAnimationClipName.F_SHARED_CATCH_ACT];
					string catcActClipName = targetClipInfoCatchAct.GetAssetPath(animClipIndex);
					BaseballAnimationParameter.AnimationInfo animationInfo = BaseballAnimationParameter.GetAnimationInfo(BaseballPlaybackEngine.Instance.animationParameter.animationInfoListFielder, catcActClipName);
					if (animationInfo != null)
					{
						BaseballAnimationParameter.EventInfo eventInfo = BaseballAnimationParameter.GetEventInfo(animationInfo, BaseballEventMessage.MessageType.GrabBall.ToString());
						if (eventInfo != null)
						{
							BaseballPlaybackEngine.Instance.persistentData.throwCatchOffset = eventInfo.moveOffset;
							BaseballPlaybackEngine.Instance.persistentData.throwCatchGrabOffset = eventInfo.globeOffset;

							BaseballAnimationParameter.EventInfo eventInfoTouchBase = BaseballAnimationParameter.GetEventInfo(animationInfo, BaseballEventMessage.MessageType.TouchBase.ToString());
							if (eventInfoTouchBase != null)
							{
								BaseballPlaybackEngine.Instance.persistentData.runningCatchOnBaseDelay = eventInfoTouchBase.time - eventInfo.time;
							}
						}
					}
				}
			}
        }

		/// <summary>
		/// タッチアクションアニメーションの追加
		/// </summary>
		/// <param name="dict"></param>
		/// <param name="atbatData"></param>
        private void FieldingTouch(Dictionary<string, string> dict, BaseballSceneAtBatData atbatData)
        {
			if (atbatData.fielderThrowingInfoList != null && atbatData.fielderThrowingInfoList.Count > 0)
			{
				BaseballSceneFielderThrowingInfoRawData fielderThrowingInfoRawData = atbatData.fielderThrowingInfoList[0];
				if (fielderThrowingInfoRawData != null)
				{
					BaseballBehavior throwBehavior = BaseballPlaybackEngine.Instance.objectRepository.GetBehavior(fielderThrowingInfoRawData.m_throwPlayerPosId.ToRole());
					BaseballBehavior catchBehavior = BaseballPlaybackEngine.Instance.objectRepository.GetBehavior(fielderThrowingInfoRawData.m_catchPlayerPosId.ToRole());
					if(throwBehavior != null && catchBehavior != null)
					{
						SetOverrideAnimation(dict, ConstAnimationClipName.F_SHARED_TOUCH, 2);
					}
				}
			}
        }

		/// <summary>
		/// 送球者のアニメーションを切り替える
		/// </summary>
		/// <param name="dict"></param>
		/// <param name="atbatData"></param>
		/// <param name="catchBallPosition"></param>
		/// <param name="fFieldingToThrowAngle"></param>
		private void SelectThrowAnimation(Dictionary<string, string> dict, BaseballSceneAtBatData atbatData, Vector3 catchBallPosition, float fFieldingToThrowAngle)
		{
			BaseballScenePersistentData persistentData = BaseballPlaybackEngine.Instance.persistentData;

			if (atbatData.fielderThrowingInfoList != null && atbatData.fielderThrowingInfoList.Count > 0)
			{
				for (int loop = 0; loop < atbatData.fielderThrowingInfoList.Count; loop++)
				{
					string throwAnimationClipKey;
					switch (loop)
					{
						case 0:
							throwAnimationClipKey = ConstAnimationClipName.F_SHARED_THROW_FIRST;
							break;
						case 1:
							throwAnimationClipKey = ConstAnimationClipName.F_SHARED_THROW_SECOND;
							break;
						default:
							throwAnimationClipKey = ConstAnimationClipName.F_SHARED_THROW_THIRD;
							break;
					}

					BaseballSceneFielderThrowingInfoRawData fielderThrowingInfoRawData = atbatData.fielderThrowingInfoList[loop];
					if (fielderThrowingInfoRawData != null)
					{
						BaseballBehavior throwBehavior = BaseballPlaybackEngine.Instance.objectRepository.GetBehavior(fielderThrowingInfoRawData.m_throwPlayerPosId.ToRole());
						BaseballBehavior catchBehavior = BaseballPlaybackEngine.Instance.objectRepository.GetBehavior(fielderThrowingInfoRawData.m_catchPlayerPosId.ToRole());

						if (throwBehavior != null)
						{
							if (catchBehavior != null)
							{
								if (loop == 0 && IsTossThrow(BaseballPlaybackEngine.Instance.persistentData.CurrentBattedBallPosition, throwTargetBasePosition, throwTarggetArea, fFieldingToThrowAngle) == true)
								{
									// トス
									SetOverrideAnimation(dict, throwAnimationClipKey, 10);
									BaseballPlaybackEngine.Instance.persistentData.isTossThrow = true;
								}
								else if (currentThrowSetupParameterList != null && loop < currentThrowSetupParameterList.Count)
								{
									string throwAnimatioName = currentThrowSetupParameterList[loop].throwAnimationName;
									if (string.IsNullOrEmpty(throwAnimatioName) == false)
									{
										SetOverrideAnimation(dict, throwAnimationClipKey, throwAnimatioName);
									}
									else
									{
										SetOverrideAnimation(dict, throwAnimationClipKey, 13);
									}
								}
								else
								{
									SetOverrideAnimation(dict, throwAnimationClipKey, 13);
								}

								if (fielderThrowingInfoRawData.m_targetBaseId == ConstBaseballCommon.TargetBaseId.Relay)
								{
									switch (loop)
									{
										default:
										case 0:
											throwAnimationClipKey = ConstAnimationClipName.F_SHARED_THROW_SECOND;
											break;
										case 1:
											throwAnimationClipKey = ConstAnimationClipName.F_SHARED_THROW_THIRD;
											break;
									}
									SetOverrideAnimation(dict, throwAnimationClipKey, 17);

									if (atbatData.SceneHash % 2 == 0)
									{
										SetOverrideAnimation(dict, ConstAnimationClipName.F_SHARED_CUT_NO_THROW, 0);
									}
									else
									{
										SetOverrideAnimation(dict, ConstAnimationClipName.F_SHARED_CUT_NO_THROW, 1);
									}

									loop++;
								}

								if (fielderThrowingInfoRawData.m_throwingResult == ConstBaseballCommon.ThrowingResult.ErrorOver)
								{
									SetOverrideAnimation(dict, ConstAnimationClipName.F_SHARED_ERR_TRW, 1);
									loop++;
								}
							}
							else
							{
								if (atbatData.BattedResultInfo.BattedBallType == ConstBaseballCommon.BattedBallType.Fly)
								{
									if (atbatData.HasRunner == true)
									{
										throwAnimationClipKey = ConstAnimationClipName.F_SHARED_ERR_TRW;
										SetOverrideAnimation(dict, throwAnimationClipKey, 1);
									}
									else
									{
										// 外野のリレー
										throwAnimationClipKey = ConstAnimationClipName.F_SHARED_FLY_RELAY;
										if (BaseballSceneQuery.GetPositionAreaType(atbatData.BattedResultInfo.BattedBallPosId) == ConstBaseballCommon.PositionAreaType.Outfield)
										{
											SetOverrideAnimation(dict, throwAnimationClipKey, 1);
										}
										else if (atbatData.BattedResultInfo.IsFoulZone)
										{
											//ファール打球の場合はライト側・レフト側関係なく、ファウルポールまで投げつける
											if (throwBehavior.appearanceData.ThrowsType == Define.Player.RightAndLeft.RIGHT && atbatData.BattedResultInfo.BattedBallPosId == ConstBaseballCommon.PosId.First ||
												throwBehavior.appearanceData.ThrowsType == Define.Player.RightAndLeft.LEFT && atbatData.BattedResultInfo.BattedBallPosId == ConstBaseballCommon.PosId.Third)
											{
												SetOverrideAnimation(dict, throwAnimationClipKey, 3);
											}
											else if (throwBehavior.appearanceData.ThrowsType == Define.Player.RightAndLeft.LEFT && atbatData.BattedResultInfo.BattedBallPosId == ConstBaseballCommon.PosId.First ||
													throwBehavior.appearanceData.ThrowsType == Define.Player.RightAndLeft.RIGHT && atbatData.BattedResultInfo.BattedBallPosId == ConstBaseballCommon.PosId.Third)
											{
												SetOverrideAnimation(dict, throwAnimationClipKey, 2);
											}
										}
										else
										{
											SetOverrideAnimation(dict, throwAnimationClipKey, 1);
										}
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// トススローかどうかを判定する
		/// </summary>
		/// <param name="throwFromPosition"></param>
		/// <param name="throwToPosition"></param>
		/// <param name="area"></param>
		/// <param name="fFieldingToThrowAngle"></param>
		/// <returns></returns>
		private bool IsTossThrow(Vector3 throwFromPosition, Vector3 throwToPosition, Area area, float fFieldingToThrowAngle)
		{
			// 打った打球がGrounderかどうか
			if (BaseballPlaybackEngine.Instance.baseballSceneData.CurrentAtBatData.BattedResultInfo.BattedBallType == ConstBaseballCommon.BattedBallType.Grounder)
			{
				float throwDistance = Vector3Utility.FlattenMagnitude(throwFromPosition, throwToPosition);

				// 距離を少し短くする
				throwDistance -= 1.0f;

				if (area == Area.FirstBase)
				{
					throwDistance -= 1.3f;
				}

				float fRange = BaseballPlaybackEngine.Instance.fieldingParameter.throwData.TossRange;

				// 送球角度が斜めから入っている場合は減らす
				if (fFieldingToThrowAngle < 0.2f)
				{
					fRange *= 0.85f;
				}

				if (throwDistance < fRange)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// ヒット捕球開始アニメーション
		/// </summary>
		/// <param name="dict"></param>
		/// <param name="atbatData"></param>
		/// <param name="detail"></param>
		private void FieldingHitBegin(Dictionary<string, string> dict, BaseballSceneAtBatData atbatData, BaseballBattedBallParameter.BattedDetail detail)
		{
			int clipIndexBase = detail.GetInteger(ConstBattedBallCommon.IntegerParam.FlyCatchIndex);

			BaseballSceneFielderThrowingInfoRawData fielderThrowingInfoRawData = atbatData.fielderThrowingInfoList[0];

			BaseballAnimationOverrideClip.ClipInfo targetClipInfo = null;

			int clipIndex = 1;
			BaseballBehavior behavior = BaseballPlaybackEngine.Instance.objectRepository.GetBehavior(fielderThrowingInfoRawData.m_throwPlayerPosId.ToRole());
			if (behavior != null)
			{
				SetOverrideAnimation(dict, ConstAnimationClipName.F_SHARED_DAS_DIV_SET, 1);
				targetClipInfo = animationOverrideClip[ConstAnimationClipName.F_SHARED_DAS_DIV];

				if (clipIndexBase == 1)
				{
					if (behavior.appearanceData.ThrowsType == Define.Player.RightAndLeft.RIGHT)
					{
						clipIndex = 1;
					}
					else
					{
						clipIndex = 2;
					}

					if (fielderThrowingInfoRawData.m_targetBaseId != ConstBaseballCommon.TargetBaseId.Invalid)
					{
						SetOverrideAnimation(dict, ConstAnimationClipName.F_SHARED_THROW_FIRST, 3);
					}
					else
					{
						SetOverrideAnimation(dict, ConstAnimationClipName.F_SHARED_THROW_FIRST, 10);
					}
				}
				else if (clipIndexBase == 0)
				{
					if (behavior.appearanceData.ThrowsType == Define.Player.RightAndLeft.RIGHT)
					{
						clipIndex = 2;
					}
					else
					{
						clipIndex = 1;
					}
					
					if (fielderThrowingInfoRawData.m_targetBaseId != ConstBaseballCommon.TargetBaseId.Invalid)
					{
						SetOverrideAnimation(dict, ConstAnimationClipName.F_SHARED_THROW_FIRST, 4);
					}
					else
					{
						SetOverrideAnimation(dict, ConstAnimationClipName.F_SHARED_THROW_FIRST, 10);
					}
				}
				else if (clipIndexBase == 2)
				{
					clipIndex = 1;

					if (fielderThrowingInfoRawData.m_targetBaseId != ConstBaseballCommon.TargetBaseId.Invalid)
					{
						SetOverrideAnimation(dict, ConstAnimationClipName.F_SHARED_THROW_FIRST, 10);
					}
					else
					{
						SetOverrideAnimation(dict, ConstAnimationClipName.F_SHARED_THROW_FIRST, 5);
					}
				}
				else
				{
					clipIndex = 2;

					SetOverrideAnimation(dict, ConstAnimationClipName.F_SHARED_THROW_FIRST, 10);
				}

				SetOverrideAnimation(dict, targetClipInfo.originalClipName, clipIndex);
				SetupCurrentThrowParameter(atbatData, targetClipInfo.overrideClipName[clipIndex], behavior);
			}
		}

		/// <summary>
		/// 投手のスローイングタイプを取得
		/// </summary>
		/// <param name="posId"></param>
		/// <returns></returns>
		private Define.Player.RightAndLeft GetThrowsType(ConstBaseballCommon.PosId posId)
		{
			BaseballBehavior throwFielderBehavior = BaseballPlaybackEngine.Instance.objectRepository.GetBehavior(posId.ToRole());
			if (throwFielderBehavior != null)
			{
				return throwFielderBehavior.appearanceData.ThrowsType;
			}
			
			return Define.Player.RightAndLeft.RIGHT;
		}
	}
}

/*
 * Builds the message that tells the UI which at-bat result to show and how long to wait around it.
 * The two Create factories read the play-back engine's fielding UI parameters and choose a Result:
 * the first from the batter's at-bat outcome, the second from the play at a given target base. The
 * constructor only stores what it is given. scoreEnable is true only on the home-plate paths and
 * on the fallback for a target base that does not convert.
 */
using UnityEngine;
using Zentenix.Baseball;

namespace Zentenix
{
	public class BaseballBattedResultUIEventMessage : BaseballEventMessage
	{
		// 打席結果種類
		public enum Result
		{
			FourBall,		// 四死球
			SwingOut,		// 空振り三振
			HitByPitch,		// 死球

			Hit2B,			// 二塁打
			Hit3B,			// 三塁打
			Safe,			// セーフ
			Error,			// エラー
			Out,			// アウト
			Foul,			// ファウル
			Hit,			// ヒット

			Steal,			// 盗塁
			InfeldFly,		// 内野フライ
			Change,			// チェンジ
			Gameset,		// ゲームセット

			BuntSuccess,	// 犠打成功
			BuntFailed,		// 犠打失敗

			/// <summary>
			/// Create returns Invalid for a home run and for any play it does not classify.
			/// </summary>
			Invalid,		// 無効

			SqueezeSuccess,	// スクイズ成功
			SqueezeFailed,	// スクイズ失敗
		}

		public BaseballSceneAtBatData atbatData { get; private set; }
		public bool scoreEnable { get; private set; }	// 得点するか
		public bool isLastPlay { get; private set; }
		public float intervalSeconds { get; private set; }
		/// <summary>
		/// Defaults to 0 when the constructor's last argument is omitted.
		/// </summary>
		public float showWaitSeconds{ get; private set; }
		public Result result { get; private set; }

		public BaseballBattedResultUIEventMessage(BaseballSceneAtBatData data, Result r, bool score, bool last, float intervalSeconds, float waitSeconds = 0f) : base(BaseballEventMessage.MessageType.BattedResultUI)
		{
			atbatData		= data;
			result			= r;
			scoreEnable		= score;
			isLastPlay		= last;
			this.intervalSeconds = intervalSeconds;
			this.showWaitSeconds = waitSeconds;
		}

		/// <summary>
		/// Checks the cases in this order: infield fly, then the pitcher-batter outcomes, then a
		/// failed bunt, then the batted-ball distance and type. The interval starts at
		/// battedResultIntervalSecond and the wait starts at 0. Only the walk, strikeout and steal
		/// branches change them.
		/// </summary>
		public static BaseballBattedResultUIEventMessage Create(BaseballSceneAtBatData data, bool last)
		{
			Result result = Result.Invalid;
			BaseballFieldingParameter.UserInterfaceData fieldingData = BaseballPlaybackEngine.Instance.fieldingParameter.userInterfaceData;
			float intervalSecond = fieldingData.battedResultIntervalSecond;
			float waitSecond = 0;
			// Tested first, so an infield fly wins even when the result type is Pit_Bat.
			if (data.IsInfieldFly)	// 内野フライ
			{
				result = Result.InfeldFly;
			}
			else if (data.BattedResultInfo.m_battedResultType == ConstBaseballCommon.BattedResultType.Pit_Bat)	// 打者結果
			{
				switch (data.PitBatResult)
				{
					case ConstBaseballScene.PitBatType.Walk:
						result = Result.FourBall;
						waitSecond = fieldingData.lookingTime;
						break;
					case ConstBaseballScene.PitBatType.StrikeOut:
						{
							result = Result.SwingOut;
							intervalSecond = fieldingData.strikeoutIntervalSecond;
							// The tutorial check comes before the inning-change check. For
							// example, a strikeout that ends an inning during the tutorial still
							// uses tutorialWaitSeconds.
							if (ApplicationModel.Instance.IsTutorial)
							{
								intervalSecond = fieldingData.tutorialWaitSeconds;
							}
							else if (data.IsInningChange)
							{
								intervalSecond = fieldingData.strikeoutIntervalSecondBeforeInningChange;
							}
						}
						break;
					case ConstBaseballScene.PitBatType.HitByPitch:
						result = Result.HitByPitch;
						break;
					default:
						// Scans the runner actions for a steal. When there are several, the last
						// steal in the list decides between Safe and Out. With no steal, the
						// result stays Invalid and the wait stays 0.
						foreach(BaseballSceneRunnerActionInfoRawData info in data.runnerActionInfoList)
						{
							if (info.ActionType == ConstBaseballCommon.RunnerActionType.Steal)
							{
								waitSecond = fieldingData.battedResultWaitSecond;
								if (info.ResultType == ConstBaseballCommon.RunnerResultType.Safe)
								{
									result = Result.Safe;
								}
								else
								{
									result = Result.Out;
								}
							}
						}
						break;
				}
			}
			else if (data.isBuntFailed())
			{
				result = Result.BuntFailed;
			}
			else // 打者結果
			{
				ConstBaseballScene.BattedBall ball = BaseballSceneQuery.GetBattedBall(data.BattedResultInfo);

				switch (ball)
				{
					// 本塁打
					case ConstBaseballScene.BattedBall.Over4:
						// A home run leaves the result at Invalid.
						break;

					// 3塁打
					case ConstBaseballScene.BattedBall.Over3:
						result = Result.Hit3B;
						break;

					// 2塁打
					case ConstBaseballScene.BattedBall.Over2:
						result = Result.Hit2B;
						break;

					// 内野-外野打球
					default:
						// For shorter balls the result type decides, and any type other than Hit,
						// Error or Out is shown as Foul.
						switch (data.BattedResultInfo.m_battedResultType)
					{
						case ConstBaseballCommon.BattedResultType.Hit:	// ヒットは内外
							result = Result.Hit;
							break;
						case ConstBaseballCommon.BattedResultType.Error:	// エラー
							result = Result.Error;
							break;
						case ConstBaseballCommon.BattedResultType.Out:	// アウト
							result = Result.Out;
							break;
						default:	// ファウル
							result = Result.Foul;
							break;
					}
						break;
				}
			}

			// This factory never marks the result as scoring.
			return new BaseballBattedResultUIEventMessage(data, result, false, last, intervalSecond, waitSecond);
		}

		/// <summary>
		/// The squeeze and sacrifice-bunt checks run before the base is validated, so they can
		/// return even when the target base converts to Invalid. With no target base, or no runner
		/// action aimed at it, the method ends at the Invalid fallback with no wait.
		/// </summary>
		public static BaseballBattedResultUIEventMessage Create(BaseballSceneAtBatData data, ConstBaseballCommon.TargetBaseId targetBaseId, bool last)
		{
			BaseballFieldingParameter.UserInterfaceData fieldingData = BaseballPlaybackEngine.Instance.fieldingParameter.userInterfaceData;

			// 犠打
			if (targetBaseId != ConstBaseballCommon.TargetBaseId.Invalid)
			{
				ConstBaseballCommon.BaseId baseId = targetBaseId.ToBaseId();

				// スクイズ
				if (data.IsSqueezePlay)
				{
					if (BaseballSceneQuery.IsMoveOnSuccess(data, 3))
					{
						return new BaseballBattedResultUIEventMessage(data, Result.SqueezeSuccess, false, last, fieldingData.battedResultIntervalSecond);
					}
					else
					{
						return new BaseballBattedResultUIEventMessage(data, Result.SqueezeFailed, false, last, fieldingData.battedResultIntervalSecond);
					}
				}

				// 送りバント
				if (BaseballSceneQuery.IsSacrificebunt(data))
				{
					return new BaseballBattedResultUIEventMessage(data, Result.BuntSuccess, false, last, fieldingData.battedResultIntervalSecond);
				}

				if (baseId == ConstBaseballCommon.BaseId.Invalid)
				{
					Debug.LogError("invalid targetBaseId[ " + targetBaseId + " ].");
					return new BaseballBattedResultUIEventMessage(data, Result.Invalid, true, last, fieldingData.battedResultIntervalSecond);
				}

				// Only the first runner action aimed at this base is used.
				BaseballSceneRunnerActionInfoRawData actionInfo = data.runnerActionInfoList.Find(obj => obj.m_targetBaseId == baseId);
				if(actionInfo != null )
				{
					// 本塁以外
					if (targetBaseId != ConstBaseballCommon.TargetBaseId.Home)
					{
						// Any runner result other than Safe is shown as Out before the hit type is
						// looked at.
						if( actionInfo.m_resultType != ConstBaseballCommon.RunnerResultType.Safe )
						{
							return new BaseballBattedResultUIEventMessage(data, Result.Out, false, last, fieldingData.battedResultIntervalSecond, fieldingData.battedResultWaitSecond);
						}

						Result result = Result.Invalid;

						// 飛球、飛球キャッチのタッチアップ
						if( actionInfo.ActionType == ConstBaseballCommon.RunnerActionType.TagUp )
						{
							result = Result.Safe;
						}
						else
						{
							// 打球の飛距離
							ConstBaseballScene.BattedBall ball = BaseballSceneQuery.GetBattedBall(data.BattedResultInfo);

							switch (ball)
							{
								// 本塁打
								case ConstBaseballScene.BattedBall.Over4:
									result = Result.Invalid;
									break;
								// 3塁打
								case ConstBaseballScene.BattedBall.Over3:
									result = Result.Hit3B;
									break;
								// 2塁打
								case ConstBaseballScene.BattedBall.Over2:
									result = Result.Hit2B;
									break;
								// ヒット打球
								case ConstBaseballScene.BattedBall.HitOuter:
									result = Result.Hit;
									break;
								// Every batted-ball kind not listed above is shown as Safe.
								default:
									result = Result.Safe;
									break;
							}
						}

						return new BaseballBattedResultUIEventMessage(data, result, false, last, fieldingData.battedResultIntervalSecond, fieldingData.battedResultWaitSecond);
					}
					// At home plate, an unsafe runner shows Out. A safe runner shows Safe when a
					// throw to home is found and Invalid otherwise, and both of these set
					// scoreEnable to true.
					if( actionInfo.m_resultType != ConstBaseballCommon.RunnerResultType.Safe )
					{
						return new BaseballBattedResultUIEventMessage(data, Result.Out, false, last, fieldingData.battedResultIntervalSecond, fieldingData.battedResultWaitSecond);
					}

					if (BaseballSceneQuery.CheckThrowBallToBase(data, ConstBaseballCommon.TargetBaseId.Home))
					{
						return new BaseballBattedResultUIEventMessage(data, Result.Safe, true, last, fieldingData.battedResultIntervalSecond, fieldingData.battedResultWaitSecond);
					}

					return new BaseballBattedResultUIEventMessage(data, Result.Invalid, true, last, fieldingData.battedResultIntervalSecond, fieldingData.battedResultWaitSecond);
				}
			}

			return new BaseballBattedResultUIEventMessage(data, Result.Invalid, false, last, fieldingData.battedResultIntervalSecond);
		}
	}
}

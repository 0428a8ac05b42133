/*
 * Shows the on-screen result of each play in a baseball playback scene and plays the matching
 * umpire voice and sound effects. OnStart looks up the result and sub-result objects by fixed
 * child names and registers one handler per event message type, so the handlers run only when
 * those messages arrive. A batted-result message starts a coroutine that waits, shows one main
 * result object and, on the last play of an at-bat, fills subUIList with sub-results such as fine
 * plays, double steals and streak records. It then stacks those sub-results vertically, waits
 * again, hides everything and sends a next-scene message. The handlers share objectResult,
 * subUIList, positionOffset and lastColl, and FinalizeResultObjects hides and clears what they
 * have shown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
	public class BaseballUIBattedDetailedResult : BaseballUIMonoBehavior
	{
		/// <summary>
		/// Keys for subUIDictionary; OnStart registers every value except None, so the dictionary
		/// lookups below cannot miss for any other member.
		/// </summary>
		private enum BattedSubUIType
		{
			None = -1,
			FinePlay = 0,
			DoublePlay = 1,
			DoubleSteal = 2,
			TriplePlay = 3,
			MultiHit = 4,
			StreakPlayerRecordSwingOut = 5,
			StreakPlayerRecordHit = 6,
			StreakPlayerRecordHomerun = 7,
			StreakAtBatRecordHit = 8,
			StreakAtBatRecordHomeRun = 9,
			ShutOut = 10,
		}

		/// <summary>
		/// Keys for uiDictionary; OnStart registers every value except None.
		/// </summary>
		private enum BattedUIType
		{
			None = -1,
			Safe = 0,
			Out = 1,
			Error = 2,
			Foul = 3,
			Hit = 4,
			Hit2B = 5,
			Hit3B = 6,
			HitByPitch = 7,
			SwingOut = 8,
			FourBall = 9,
			Steal = 10,
			Infeldfly = 11,
			Change = 12,
			Gameset = 13,
			BuntSuccess = 14,
			BuntFailed = 15,
			SqueezeSuccess = 16,
			SqueezeFailed = 17
		}

		/// <summary>
		/// Set when a coroutine starts the last-play sequence, so a second last-play message that
		/// arrives before FinalizeResultObjects runs does not repeat it.
		/// </summary>
		private bool lastColl;

		private GameObject rootObject;

		private GameObject battedResults;

		private GameObject subBattedResults;

		private GameObject Skill;

		/// <summary>
		/// The main result object currently shown; FinalizeResultObjects hides it. Each new result
		/// or inning-change or game-set message replaces it.
		/// </summary>
		private GameObject objectResult;

		private GameObject objectSubResultPlayer;

		private GameObject objectSubResultAtbat;

		/// <summary>
		/// Vertical position of the first stacked sub-result. It can be set in the Unity inspector,
		/// unlike subResultMargin.
		/// </summary>
		[SerializeField]
		private float subResultOffset = -50f;

		/// <summary>
		/// Step added after each stacked sub-result. With both values at -50, three entries land at
		/// y = -50, -100 and -150.
		/// </summary>
		private float subResultMargin = -50f;

		private Dictionary<BattedUIType, global::UnityEngine.GameObject> uiDictionary = new Dictionary<BattedUIType, global::UnityEngine.GameObject>();

		private Dictionary<BattedSubUIType, global::UnityEngine.GameObject> subUIDictionary = new Dictionary<BattedSubUIType, global::UnityEngine.GameObject>();

		/// <summary>
		/// Sub-result objects collected for the current at-bat, in display order. It is emptied
		/// only by FinalizeSubResultObject.
		/// </summary>
		private List<GameObject> subUIList = new List<GameObject>();

		/// <summary>
		/// Running y position while sub-results are laid out; it is reset to subResultOffset before
		/// each layout pass.
		/// </summary>
		private float positionOffset;

		private int outCount;

		/// <summary>
		/// Dictionary.Add throws on a duplicate key, so this setup must run only once per instance.
		/// </summary>
		protected override void OnStart()
		{
			rootObject = base.gameObject;
			battedResults = rootObject.FindChild("Result");
			subBattedResults = rootObject.FindChild("Result_Sub");
			Skill = rootObject.FindChild("Skill");
			uiDictionary.Add(BattedUIType.Safe, battedResults.FindChild("Result_Safe"));
			uiDictionary.Add(BattedUIType.Out, battedResults.FindChild("Result_Out"));
			uiDictionary.Add(BattedUIType.Error, battedResults.FindChild("Result_Error"));
			uiDictionary.Add(BattedUIType.Foul, battedResults.FindChild("Result_Foul"));
			uiDictionary.Add(BattedUIType.Hit, battedResults.FindChild("Result_Hit"));
			uiDictionary.Add(BattedUIType.Hit2B, battedResults.FindChild("Result_2B_Hit"));
			uiDictionary.Add(BattedUIType.Hit3B, battedResults.FindChild("Result_3B_Hit"));
			uiDictionary.Add(BattedUIType.HitByPitch, battedResults.FindChild("Result_Hit_By_Pitch"));
			uiDictionary.Add(BattedUIType.SwingOut, battedResults.FindChild("Result_Swing_Out"));
			uiDictionary.Add(BattedUIType.FourBall, battedResults.FindChild("Result_Four_Ball"));
			uiDictionary.Add(BattedUIType.Steal, battedResults.FindChild("Result_Steal"));
			uiDictionary.Add(BattedUIType.Infeldfly, battedResults.FindChild("Result_Infield_Fly"));
			uiDictionary.Add(BattedUIType.Change, battedResults.FindChild("Result_Change"));
			uiDictionary.Add(BattedUIType.Gameset, battedResults.FindChild("Result_Game_Set"));
			uiDictionary.Add(BattedUIType.BuntSuccess, battedResults.FindChild("Result_Bunt_Success"));
			uiDictionary.Add(BattedUIType.BuntFailed, battedResults.FindChild("Result_Bunt_Failed"));
			uiDictionary.Add(BattedUIType.SqueezeSuccess, battedResults.FindChild("Result_Squeeze_Success"));
			uiDictionary.Add(BattedUIType.SqueezeFailed, battedResults.FindChild("Result_Squeeze_Failed"));
			subUIDictionary.Add(BattedSubUIType.FinePlay, subBattedResults.FindChild("Result_Sub_Fine_Play"));
			subUIDictionary.Add(BattedSubUIType.DoublePlay, subBattedResults.FindChild("Result_Sub_Double_Play"));
			subUIDictionary.Add(BattedSubUIType.DoubleSteal, subBattedResults.FindChild("Result_Sub_Double_Steal"));
			subUIDictionary.Add(BattedSubUIType.TriplePlay, subBattedResults.FindChild("Result_Sub_Triple_Play"));
			subUIDictionary.Add(BattedSubUIType.StreakPlayerRecordSwingOut, subBattedResults.FindChild("Result_Sub_Swing_Out_Consecutive"));
			subUIDictionary.Add(BattedSubUIType.StreakPlayerRecordHomerun, subBattedResults.FindChild("Result_Sub_Homerun_Consecutive_Person"));
			subUIDictionary.Add(BattedSubUIType.StreakPlayerRecordHit, subBattedResults.FindChild("Result_Sub_Hit_Consecutive_Person"));
			subUIDictionary.Add(BattedSubUIType.StreakAtBatRecordHomeRun, subBattedResults.FindChild("Result_Sub_Homerun_Consecutive_Time"));
			subUIDictionary.Add(BattedSubUIType.StreakAtBatRecordHit, subBattedResults.FindChild("Result_Sub_Hit_Consecutive_Time"));
			subUIDictionary.Add(BattedSubUIType.MultiHit, subBattedResults.FindChild("Result_Sub_Multi_Hits"));
			subUIDictionary.Add(BattedSubUIType.ShutOut, subBattedResults.FindChild("Result_Sub_ShutOut"));
			// Skill starts hidden and is hidden again on every finalize.
			Skill.SetActive(false);
			// Each message type is bound to one handler; the sub-result collectors below depend on
			// the BattedResultUI and ShowHomerunUI handlers being registered here.
			messageResponse.Add(BaseballEventMessage.MessageType.BattedResultUI, ResponseBattedResultUI);
			messageResponse.Add(BaseballEventMessage.MessageType.TerminateUI, ResponseTerminateUI);
			messageResponse.Add(BaseballEventMessage.MessageType.SceneExit, ResponseNextSceneEvent);
			messageResponse.Add(BaseballEventMessage.MessageType.ChangeInningBegin, ResponseChangeInning);
			messageResponse.Add(BaseballEventMessage.MessageType.GameSet, ResponseGameSet);
			messageResponse.Add(BaseballEventMessage.MessageType.ShowHomerunUI, ResponseShowHomerunUI);
			messageResponse.Add(BaseballEventMessage.MessageType.HideHomerunUI, ResponseHideHomerunUI);
		}

		private void ResponseTerminateUI(BaseballEventMessage message)
		{
			// Stopping coroutines first keeps a pending CoResponseBattedResultUI from showing
			// objects again or sending the next-scene message after the cleanup.
			StopAllCoroutines();
			FinalizeResultObjects();
		}

		private void ResponseBattedResultUI(BaseballEventMessage message)
		{
			// Messages of any other runtime type are ignored.
			if (message is BaseballBattedResultUIEventMessage param)
			{
				StartCoroutine(CoResponseBattedResultUI(param));
			}
		}

		private void ResponseNextSceneEvent(BaseballEventMessage message)
		{
			outCount = 0;
		}

		private void ResponseChangeInning(BaseballEventMessage message)
		{
			// This replaces objectResult, so the Change object is the one that the next finalize
			// hides.
			objectResult = uiDictionary[BattedUIType.Change];
			if (objectResult != null)
			{
				objectResult.SetActive(true);
				objectResult.GetComponent<UIPlayTween>().Play(forward: true);
			}
		}

		private void ResponseGameSet(BaseballEventMessage message)
		{
			objectResult = uiDictionary[BattedUIType.Gameset];
			if (objectResult != null)
			{
				objectResult.SetActive(true);
				objectResult.GetComponent<UIPlayTween>().Play(forward: true);
				BaseballSeUtility.PlayVoice(2011, 1f);
			}
		}

		private void ResponseShowHomerunUI(BaseballEventMessage message)
		{
			// The home-run path lays out the same streak sub-results that CoResponseBattedResultUI
			// skips for home runs, using the same stacking loop.
			BaseballSceneData baseballSceneData = BaseballPlaybackEngine.Instance.baseballSceneData;
			BaseballSceneAtBatData currentAtBatData = baseballSceneData.CurrentAtBatData;
			positionOffset = subResultOffset;
			SetPlayerRecord(currentAtBatData);
			SetAtbatRecord(currentAtBatData);
			foreach (GameObject subUI in subUIList)
			{
				// Null entries are skipped without moving positionOffset, so they leave no gap in
				// the stack.
				if (subUI != null)
				{
					subUI.SetActive(true);
					subUI.transform.localPosition = new Vector3(0f, positionOffset, 0f);
					subUI.GetComponent<UIPlayTween>().Play(forward: true);
					positionOffset += subResultMargin;
				}
			}
		}

		private void ResponseHideHomerunUI(BaseballEventMessage message)
		{
			FinalizeResultObjects();
		}

		/// <summary>
		/// Returns the voice control value passed to PlayVoice. Example: runners in scoring
		/// position, inning 7, pre-scores 3 and 5 give a gap of 2, which returns 1; the same in
		/// inning 5 returns 0.5; with no runner in scoring position it returns 0.
		/// </summary>
		private float GetUmpireVoiceValue(BaseballSceneAtBatData atbatData)
		{
			if (atbatData.IsScoringPosition)
			{
				int scoreGap = atbatData.GetPreScore(ConstBaseballCommon.InningSide.Top) - atbatData.GetPreScore(ConstBaseballCommon.InningSide.Bottom);
				// The gap is taken as an absolute value, so it does not matter which side leads.
				scoreGap = Math.Abs(scoreGap);
				if (atbatData.InningNo >= 6 && scoreGap <= 2)
				{
					return 1f;
				}
				return 0.5f;
			}
			return 0f;
		}

		private IEnumerator CoResponseBattedResultUI(BaseballBattedResultUIEventMessage message)
		{
			BaseballSceneData baseballSceneData = BaseballPlaybackEngine.Instance.baseballSceneData;
			BaseballSceneAtBatData data = message.atbatData;
			// All of the display work below happens only after this delay, which the message
			// supplies.
			yield return new WaitForSeconds(message.showWaitSeconds);
			// Cleared so that a result with no matching case leaves nothing to show.
			objectResult = null;
			float voiceControlValue = GetUmpireVoiceValue(data);
			// An Invalid result shows no main result but can still run the last-play sequence
			// below.
			if (message.result != BaseballBattedResultUIEventMessage.Result.Invalid)
			{
				switch (message.result)
				{
				case BaseballBattedResultUIEventMessage.Result.FourBall:
					BaseballSeUtility.PlayVoice(2004, voiceControlValue);
					if (BaseballSceneQuery.IsScoringPosition(data))
					{
						BaseballSeUtility.PlayWithAisac(1013);
					}
					else
					{
						BaseballSeUtility.PlayWithAisac(1021);
					}
					objectResult = uiDictionary[BattedUIType.FourBall];
					break;
				case BaseballBattedResultUIEventMessage.Result.SwingOut:
					BaseballSeUtility.PlayVoice(2003, voiceControlValue);
					BaseballSeUtility.PlayWithAisac(1016);
					objectResult = uiDictionary[BattedUIType.SwingOut];
					break;
				case BaseballBattedResultUIEventMessage.Result.HitByPitch:
					BaseballSeUtility.PlayWithAisac(1011);
					BaseballSeUtility.PlayVoice(2008, voiceControlValue);
					BaseballSeUtility.PlayWithAisac(1025);
					BaseballSeUtility.PlayWithAisac(1020);
					objectResult = uiDictionary[BattedUIType.HitByPitch];
					break;
				case BaseballBattedResultUIEventMessage.Result.Safe:
					BaseballSeUtility.PlayVoice(2002, voiceControlValue);
					objectResult = uiDictionary[BattedUIType.Safe];
					break;
				case BaseballBattedResultUIEventMessage.Result.Out:
					BaseballSeUtility.PlayVoice(2001, voiceControlValue);
					PlayOutSound(baseballSceneData);
					objectResult = uiDictionary[BattedUIType.Out];
					break;
				case BaseballBattedResultUIEventMessage.Result.Hit:
					BaseballSeUtility.PlayWithAisac(1013);
					BaseballSeUtility.PlayVoice(2002, voiceControlValue);
					objectResult = uiDictionary[BattedUIType.Hit];
					break;
				case BaseballBattedResultUIEventMessage.Result.Hit2B:
					BaseballSeUtility.PlayWithAisac(1013);
					objectResult = uiDictionary[BattedUIType.Hit2B];
					break;
				case BaseballBattedResultUIEventMessage.Result.Hit3B:
					BaseballSeUtility.PlayWithAisac(1013);
					objectResult = uiDictionary[BattedUIType.Hit3B];
					break;
				case BaseballBattedResultUIEventMessage.Result.Foul:
					BaseballSeUtility.PlayVoice(2004, voiceControlValue);
					objectResult = uiDictionary[BattedUIType.Foul];
					break;
				case BaseballBattedResultUIEventMessage.Result.Error:
					objectResult = uiDictionary[BattedUIType.Error];
					break;
				case BaseballBattedResultUIEventMessage.Result.Steal:
					objectResult = uiDictionary[BattedUIType.Steal];
					break;
				case BaseballBattedResultUIEventMessage.Result.InfeldFly:
					BaseballSeUtility.PlayVoice(2012, voiceControlValue);
					objectResult = uiDictionary[BattedUIType.Infeldfly];
					break;
				case BaseballBattedResultUIEventMessage.Result.BuntSuccess:
					BaseballSeUtility.PlayWithAisac(1021);
					BaseballSeUtility.PlayVoice(2001, voiceControlValue);
					objectResult = uiDictionary[BattedUIType.BuntSuccess];
					break;
				case BaseballBattedResultUIEventMessage.Result.BuntFailed:
					BaseballSeUtility.PlayVoice(2001, voiceControlValue);
					objectResult = uiDictionary[BattedUIType.BuntFailed];
					break;
				case BaseballBattedResultUIEventMessage.Result.SqueezeSuccess:
					BaseballSeUtility.PlayWithAisac(1021);
					// The voice depends on whether the first recorded throw went to first base; an
					// empty throw list takes the else branch.
					if (data.fielderThrowingInfoList.Count > 0 && data.fielderThrowingInfoList[0].m_targetBaseId == ConstBaseballCommon.TargetBaseId.First)
					{
						BaseballSeUtility.PlayVoice(2002, voiceControlValue);
					}
					else
					{
						BaseballSeUtility.PlayVoice(2001, voiceControlValue);
					}
					objectResult = uiDictionary[BattedUIType.SqueezeSuccess];
					break;
				case BaseballBattedResultUIEventMessage.Result.SqueezeFailed:
					objectResult = uiDictionary[BattedUIType.SqueezeFailed];
					BaseballSeUtility.PlayVoice(2001, voiceControlValue);
					break;
				}
				// The object is activated before its tween plays; a result whose case is missing
				// from the switch leaves objectResult null and shows nothing.
				if (objectResult != null)
				{
					objectResult.SetActive(true);
					objectResult.GetComponent<UIPlayTween>().Play(forward: true);
				}
				// For Safe, a second sound follows the voice after a fixed half-second.
				if (message.result == BaseballBattedResultUIEventMessage.Result.Safe)
				{
					yield return new WaitForSeconds(0.5f);
					BaseballSeUtility.PlayWithAisac(1013);
				}
			}
			if (message.isLastPlay && !lastColl)
			{
				lastColl = true;
				ShowFinePlayUI(data, message.result);
				// Home-run at-bats leave their streak sub-results to the ShowHomerunUI handler.
				// Any fine-play entries added just above stay in subUIList until that handler
				// shows them or a finalize clears them.
				if (!data.isHomerun())
				{
					positionOffset = subResultOffset;
					SetPlayerRecord(data);
					SetAtbatRecord(data);
					foreach (GameObject subUI in subUIList)
					{
						if (subUI != null)
						{
							subUI.SetActive(true);
							subUI.transform.localPosition = new Vector3(0f, positionOffset, 0f);
							subUI.GetComponent<UIPlayTween>().Play(forward: true);
							positionOffset += subResultMargin;
						}
					}
				}
				// The sub-results stay on screen for intervalSeconds. FinalizeResultObjects then
				// resets lastColl and hides them before the next scene is requested.
				yield return new WaitForSeconds(message.intervalSeconds);
				FinalizeResultObjects();
				BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.Scene, new BaseballNextSceneEventMessage(data));
			}
		}

		/// <summary>
		/// Adds fine-play, double-play, triple-play and double-steal sub-results to subUIList; it
		/// shows nothing itself. The result argument is not read.
		/// </summary>
		private void ShowFinePlayUI(BaseballSceneAtBatData data, BaseballBattedResultUIEventMessage.Result result)
		{
			if (BaseballSceneQuery.IsFineplay(data))
			{
				subUIList.Add(subUIDictionary[BattedSubUIType.FinePlay]);
			}
			if (data.isForceOutDoublePlaySituation())
			{
				// In a force-out double-play situation, two outs on the at-bat data selects the
				// double-play label. Three outs also needs outCount to equal 3.
				if (data.Outs == 2)
				{
					subUIList.Add(subUIDictionary[BattedSubUIType.DoublePlay]);
				}
				else if (data.Outs == 3 && outCount == 3)
				{
					subUIList.Add(subUIDictionary[BattedSubUIType.TriplePlay]);
				}
			}
			// Squeeze plays return here, so they never get a double-steal entry.
			if (data.IsSqueezePlay)
			{
				return;
			}
			// Example: two runners whose action type is Steal make stealCount 2, which adds
			// DoubleSteal unless the at-bat is a bunt.
			int stealCount = 0;
			foreach (BaseballSceneRunnerActionInfoRawData item in data.runnerActionInfoList)
			{
				if (item.ActionType == ConstBaseballCommon.RunnerActionType.Steal)
				{
					stealCount++;
				}
			}
			if (stealCount >= 2 && !data.IsBunt)
			{
				subUIList.Add(subUIDictionary[BattedSubUIType.DoubleSteal]);
			}
		}

		/// <summary>
		/// Uses only the first entry of the player streak list and writes its count into the
		/// entry's Label_Count child. An empty list adds nothing.
		/// </summary>
		private void SetPlayerRecord(BaseballSceneAtBatData data)
		{
			if (data.StreakPlayerRecordInfoList.Count <= 0)
			{
				return;
			}
			UILabel countLabel = null;
			switch (data.StreakPlayerRecordInfoList[0].Type)
			{
			case ConstBaseballCommon.MatchPointType.StreakPlayerStrikeOut:
				objectSubResultPlayer = subUIDictionary[BattedSubUIType.StreakPlayerRecordSwingOut];
				break;
			case ConstBaseballCommon.MatchPointType.StreakPlayerHomerun:
				objectSubResultPlayer = subUIDictionary[BattedSubUIType.StreakPlayerRecordHomerun];
				break;
			case ConstBaseballCommon.MatchPointType.StreakPlayerHit:
				objectSubResultPlayer = subUIDictionary[BattedSubUIType.StreakPlayerRecordHit];
				break;
			}
			// A type outside the three cases leaves objectSubResultPlayer as it was from an
			// earlier call.
			countLabel = objectSubResultPlayer.FindChild("Label_Count").GetComponent<UILabel>();
			if (countLabel != null)
			{
				countLabel.text = data.StreakPlayerRecordInfoList[0].Count.ToString();
			}
			subUIList.Add(objectSubResultPlayer);
		}

		/// <summary>
		/// Uses only the first entry of the at-bat streak list; an empty list adds nothing.
		/// </summary>
		private void SetAtbatRecord(BaseballSceneAtBatData data)
		{
			if (data.StreakAtBatRecordInfoList.Count <= 0)
			{
				return;
			}
			// countLabel stays null for Over3hits, so the multi-hit note is shown without a count.
			UILabel countLabel = null;
			switch (data.StreakAtBatRecordInfoList[0].Type)
			{
			case ConstBaseballCommon.MatchPointType.StreakAtbatHomerun:
				objectSubResultAtbat = subUIDictionary[BattedSubUIType.StreakAtBatRecordHomeRun];
				countLabel = objectSubResultAtbat.FindChild("Label_Count").GetComponent<UILabel>();
				break;
			case ConstBaseballCommon.MatchPointType.StreakAtbatHit:
				objectSubResultAtbat = subUIDictionary[BattedSubUIType.StreakAtBatRecordHit];
				countLabel = objectSubResultAtbat.FindChild("Label_Count").GetComponent<UILabel>();
				break;
			case ConstBaseballCommon.MatchPointType.Over3hits:
				objectSubResultAtbat = subUIDictionary[BattedSubUIType.MultiHit];
				break;
			}
			if (countLabel != null)
			{
				countLabel.text = data.StreakAtBatRecordInfoList[0].Count.ToString();
			}
			subUIList.Add(objectSubResultAtbat);
		}

		/// <summary>
		/// Shared cleanup for the terminate, hide-home-run and last-play paths. Resetting lastColl
		/// here re-arms the last-play sequence for the next at-bat.
		/// </summary>
		private void FinalizeResultObjects()
		{
			lastColl = false;
			if (objectResult != null)
			{
				objectResult.SetActive(false);
				objectResult = null;
			}
			FinalizeSubResultObject();
			Skill.SetActive(false);
		}

		/// <summary>
		/// Hides every collected sub-result and then empties the list, so the next at-bat starts
		/// its stack from nothing.
		/// </summary>
		private void FinalizeSubResultObject()
		{
			foreach (GameObject subUI in subUIList)
			{
				if (subUI != null)
				{
					subUI.SetActive(false);
				}
			}
			subUIList.Clear();
		}

		/// <summary>
		/// Chooses the extra sound for an out. At game set, a home total above the visitor total
		/// takes the first branch, and a tie falls to the else branch. Otherwise a fine play adds
		/// no sound here, and two outs with runners in scoring position selects a different sound
		/// from every other out.
		/// </summary>
		private void PlayOutSound(BaseballSceneData data)
		{
			BaseballSceneAtBatData currentAtBatData = data.CurrentAtBatData;
			if (currentAtBatData.IsGameSet)
			{
				int homeScore = data.GetTotalScore(ConstBaseballCommon.TeamSide.Home);
				int visitorScore = data.GetTotalScore(ConstBaseballCommon.TeamSide.Visitor);
				if (homeScore > visitorScore)
				{
					BaseballSeUtility.PlayWithAisac(1014);
					BaseballSeUtility.PlayWithAisac(1021);
				}
				else
				{
					BaseballSeUtility.PlayWithAisac(1015);
					BaseballSeUtility.PlayWithAisac(1021);
				}
			}
			else
			{
				if (currentAtBatData.isFinePlay())
				{
					return;
				}
				if (BaseballSceneQuery.IsScoringPosition(currentAtBatData) && currentAtBatData.OutCount == 2)
				{
					BaseballSeUtility.PlayWithAisac(1015);
				}
				else
				{
					BaseballSeUtility.PlayWithAisac(1021);
				}
			}
		}
	}
}

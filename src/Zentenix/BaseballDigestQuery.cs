/*
 * Picks up to seven at-bat scene ids for a game highlight reel from a game's inning and at-bat
 * records. SelectDigest sums each side's runs, replaces the shared static digestInfoList with an
 * empty list, and hands off to either the tutorial selector or the normal selector. Each _pickup
 * method scans the at-bats for one kind of moment and passes its candidates to _addDigestInfo,
 * which keeps one entry per scene id with the highest score offered. The normal selector then
 * ranks entries by score, keeps the top seven and returns their ids in ascending order. If a
 * selector throws, the error is logged and the fixed list 0 to 4 is returned instead.
 */
using UnityEngine;
using System.Collections.Generic;

using System;
using System.Linq;

using Zentenix.Baseball;

namespace Zentenix {
    public class BaseballDigestQuery {

        /// <summary>
        /// Each DigestInfo stores one of these to record which rule gave it its current value.
        /// Ranking reads only the numeric value, never this type.
        /// </summary>
        private enum DigestType {
            LAST_SCENE,     ///< 最終プレー
            GAME_POINT,     ///< 決勝点
            PINCH_FIRST_HALF, ///< 前半のピンチ
            PINCH_FIRST_HALF_C, ///< 前半のピンチ？
            PINCH_SECOND_HALF, ///< 後半のピンチ
            PINCH_SECOND_HALF_C, ///< 後半のピンチ？
            REVERSAL_POINT_WINER, ///< 逆転点(勝ち)
            REVERSAL_POINT_LOSER, ///< 逆転点(負け)
            TIE_POINT_WINER, ///< 追いついた(勝ち)
            TIE_POINT_LOSER, ///< 追いついた(負け)
            BIG_INNING_BEGIN, ///< ビックイニングの始まり
            BIG_INNING_END, ///< ビックイニングの終わり
            SCORING_POSITION_LOSER, ///< 負けてるチームの得点圏にランナー
            PREEMPTIVE_POINT, ///< 先制点
            CONSECUTIVE_HOMERUM, ///< 連続ホームラン
            GRAND_SLAM, ///< 満塁
            TAG_UP, ///< その場タッチアップ
            SQUEEZE, ///< スクイズ
            STEAL, ///< 盗塁
            FINE_PLAY, ///< ファインプレー
            PINCH_K_OR_DP, ///< 終盤のピンチ(ダブルプレー・三振)
            LAST_RUN, ///< 最終得点
        };

        /// <summary>
        /// One candidate highlight. sceneId is the key that _addDigestInfo deduplicates on, value
        /// is the score used for ranking, and teamSide is the batting side that the
        /// preemptive-point correction counts.
        /// </summary>
        private class DigestInfo {
            public DigestType type;
            public int sceneId;
            public int value;
            public ConstBaseballCommon.TeamSide teamSide;

            public DigestInfo(DigestType _type ,int _sceneId, int _value, ConstBaseballCommon.TeamSide _teamSide) {
                type = _type;
                sceneId = _sceneId;
                value = _value;
                teamSide = _teamSide;
            }
        }

        /// <summary>
        /// Holds the best streak-homerun candidate found so far while _pickupConsecutiveHomerun
        /// scans. When a better record turns up, its fields are overwritten in place rather than a
        /// new object being made.
        /// </summary>
        private class DigestConsecutiveHomerunInfo {
            public int sceneId;
            public int count;
            public int order;
            public ConstBaseballCommon.TeamSide teamSide;
            public int run;

            public DigestConsecutiveHomerunInfo(BaseballSceneAtBatData atbatData, int _count) {
                this.sceneId = atbatData.SceneId;
                this.count = _count;
                this.order = atbatData.BattingOrderNo;
                this.teamSide = atbatData.TeamSide;
                this.run = atbatData.Run;
            }
        }

        /// <summary>
        /// Shared by every pickup method during one selection. It starts null and is replaced with
        /// a new list on each SelectDigest call, so it keeps the last selection's candidates until
        /// the next call.
        /// </summary>
        private static List<DigestInfo> digestInfoList;

        /// <summary>
        /// The list of ids 0 through 4 that both selectors return when they catch an exception.
        /// </summary>
        private static List<int> dummyList = new List<int>() {0,1,2,3,4};

		/// <summary>
		/// Indexed by batting order number 0 to 8, and a smaller entry wins. Order 3 maps to 0 and
		/// ranks highest, while order 8 maps to 8 and ranks lowest. Any index outside 0 to 8
		/// throws.
		/// </summary>
		private static int[] aBattingOrderPriority = new int[]{ 5,3,1,0,2,4,6,7,8};	// 得点シーン同士の比較の場合、どちらを優先するかの優先度
		/// <summary>
		/// Caps the number of ids returned by both the normal selector and the tutorial selector.
		/// </summary>
		private static  int DIGEST_SCENE_COUNT_MAX		= 7;		// ハイライト件数
		private static  int DIGEST_SCENE_FINEPLAY_MAX	= 2;		// ハイライト件数(ファインプレー)

		/// <summary>
		/// _pickupBigInning starts its search one below this value, so an inning has to go strictly
		/// above 3 runs unless the tie rule there applies.
		/// </summary>
		private static  int BIG_INNING_MIN_SCORE		= 4;		// ビッグイニングのしきい値

		/// <summary>
		/// These are scores, not counts. Candidates are ranked by them in descending order after
		/// _addDigestInfo has kept the largest score offered for each scene. This entry is the
		/// highest base value. Cross plays (tag-ups and squeezes) use DIGEST_VALUE_CROSS_PLAY.
		/// </summary>
		private static  int DIGEST_VALUE_LAST_SCENE = 1000;
		private static  int DIGEST_VALUE_PREEMPTIVE_POINT_PLUS = 300;
		private static  int DIGEST_VALUE_GAME_POINT = 150;
		private static  int DIGEST_VALUE_PINCH_FIRST_HALF = 90;
		private static  int DIGEST_VALUE_PINCH_SECOND_HALF = 80;
		private static  int DIGEST_VALUE_REVERSAL_POINT_WINER = 75;
		private static  int DIGEST_VALUE_REVERSAL_POINT_LOSER = 50;
		private static  int DIGEST_VALUE_BIG_INNING_WINER = 40;
		private static  int DIGEST_VALUE_BIG_INNING_LOSER = 30;
		private static  int DIGEST_VALUE_SCORING_POSITION_LOSER = 40;
		private static  int DIGEST_VALUE_PREEMPTIVE_POINT = 100;
		private static  int DIGEST_VALUE_CONSECUTIVE_HOMERUM = 20;
		private static  int DIGEST_VALUE_GRAND_SLAM = 15;
		private static  int DIGEST_VALUE_CROSS_PLAY = 15;
		private static  int DIGEST_VALUE_STEAL = 12;
		private static  int DIGEST_VALUE_FINE_PLAY = 10;
		private static  int DIGEST_VALUE_PINCH_K_OR_DP = 10;
		private static  int DIGEST_VALUE_LAST_RUN = 5;

        /// <summary>
        /// ダイジェスト情報があるか？
        /// </summary>
        public static bool HasDigestInfo {
            // Becomes true once the list exists, whether SelectDigest or _addDigestInfo created
            // it. Nothing shown here sets it back to null.
            get { return digestInfoList != null; }
        }

        /// <summary>
        /// ダイジェスト選択
        /// </summary>
        /// <returns>選ばれたsceneIdを返す</returns>
        public static List<int> SelectDigest(BaseballSceneData data) {
			// The visitor's total is the sum of all top-half inning scores and the home total is
			// the sum of all bottom-half scores. For example, tops of 1, 0, 2 and bottoms of 0, 3,
			// 1 give 3 against 4.
			int nScoreV = data.inningData.Where(obj => obj.InningSide == ConstBaseballCommon.InningSide.Top).Select(obj => obj.Score).Sum();
			int nScoreH = data.inningData.Where(obj => obj.InningSide == ConstBaseballCommon.InningSide.Bottom).Select(obj => obj.Score).Sum();

            // The list must be reset before a selector runs, because every pickup method appends
            // to this shared list rather than receiving one.
            digestInfoList = new List<DigestInfo>();

            List<int> list = new List<int>();

            // The tutorial flag is read from the ApplicationModel singleton, so it must be set
            // before this call.
            if(MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial)
            {
                list = SelectTutorial(data, nScoreV, nScoreH);
            }
            else
            {
			    list = SelectNormal2(data, nScoreV, nScoreH);
            }

            return list;
        }

		/// <summary>
		/// Decides the winner and loser, runs every pickup rule in turn, applies the
		/// preemptive-point correction, then ranks the candidates and trims them to the cap. Rule
		/// order matters only when two rules give a scene equal values, because the first type
		/// stored is then kept.
		/// </summary>
		private static List<int> SelectNormal2(BaseballSceneData data, int nScoreV, int nScoreH)
		{
			List<int> selectScene = new List<int>();

			// 勝ったチームと負けたチーム設定
			ConstBaseballCommon.TeamSide winTeam = ConstBaseballCommon.TeamSide.Visitor;
			ConstBaseballCommon.TeamSide loseTeam = ConstBaseballCommon.TeamSide.Home;
			int nWinScore = nScoreV;
			int nLoseScore = nScoreH;
			if(nScoreV < nScoreH)
			{
				winTeam = ConstBaseballCommon.TeamSide.Home;
				loseTeam = ConstBaseballCommon.TeamSide.Visitor;
				nWinScore = nScoreH;
				nLoseScore = nScoreV;
			}
			else if(nScoreV == nScoreH)	// 引き分けならサヨナラのシーン以前は先攻優先
			{
				// On a tie, the side of the last at-bat that scored is treated as the winner. For
				// example, at 3-3 with the home side scoring last, home wins and the visitor
				// loses. If nobody scored, the visitor stays winner and home stays loser.
				BaseballSceneAtBatData atbatData = data.atbatData.LastOrDefault(obj => obj.Run > 0);
				if(atbatData != null)
				{
					winTeam = atbatData.TeamSide;
					if(winTeam == ConstBaseballCommon.TeamSide.Visitor) {
                        loseTeam = ConstBaseballCommon.TeamSide.Home;
					} else {
                        loseTeam = ConstBaseballCommon.TeamSide.Visitor;
                    }
				}
			}
			

			try
			{
				// 最終プレー
				_pickupLastScene(data.atbatData, ConstBaseballCommon.TeamSide.None);

				// 決勝点
				_pickupGamePoint(data.atbatData, winTeam);

				// 打ってれば逆転点/同点（最後の失点）
				_pickupReversalPoint(data.atbatData, winTeam, loseTeam, nScoreV == nScoreH);

				// 終盤のピンチ（負けてる時はなし）
				_pickupPinch(data.atbatData);

				// ビッグイニング
				_pickupBigInning(data, winTeam);

				// 得点圏（ヒットで）
				_pickupScoringPosition(data.atbatData, loseTeam);
				// On a tie, both sides' stranded scoring-position scenes are considered, not only
				// the loser's.
				if(nWinScore == nLoseScore) {
					_pickupScoringPosition(data.atbatData, winTeam);
				}

				// 連続ホームラン
				_pickupConsecutiveHomerun(data.atbatData, winTeam);

					// 満塁ホームラン
				_pickupGrandSlam(data.atbatData, winTeam, loseTeam);

					// 先制点
				_pickupPreemptivePoint(data.atbatData, ConstBaseballCommon.TeamSide.None);

				// ファインプレー
				_pickupFinePlayScene(data.atbatData);

					// スクイズ、その場タッチアップ
				_pickupCrossPlayScene(data.atbatData);

					// 最終得点
				if(nWinScore == nLoseScore)
				{	// 引き分け
					// A tie takes the last scoring at-bat by either side. Otherwise only the
					// losing side's last scoring at-bat is taken.
					_pickupLastRun(data.atbatData, ConstBaseballCommon.TeamSide.None);
				}
				else
				{	// 負けた方
					_pickupLastRun(data.atbatData, loseTeam);
				}
				
				// どちらかのチームのシーンが1件以下の場合は先制点に補正をつける
				int nVisitorAddRun = 0;
				int nHomeAddRun = 0;
				for(int i=0 ; i<digestInfoList.Count ; i++)
				{
					if(digestInfoList[i].teamSide == ConstBaseballCommon.TeamSide.Visitor)
					{
						nVisitorAddRun++;
					}
					else
					{
						nHomeAddRun++;
					}
				}
				// Only one side gets the correction, and the visitor is checked first. Example:
				// with 1 visitor candidate and 5 home candidates, the visitor's first scoring
				// at-bat is offered at 300, which adds it or raises an existing entry for that
				// scene to 300.
				if(nVisitorAddRun <= 1)
				{
					_pickupPreemptivePoint(data.atbatData, ConstBaseballCommon.TeamSide.Visitor);
				}
				else if(nHomeAddRun <= 1)
				{
					_pickupPreemptivePoint(data.atbatData, ConstBaseballCommon.TeamSide.Home);
				}

				// Sorts in descending order of value. List.Sort is not stable, so among equal
				// values the scenes that make the cut are not fixed.
				digestInfoList.Sort((a, b) => b.value - a.value);

				for(int i = 0 ; i < digestInfoList.Count ; i++)
				{
					selectScene.Add(digestInfoList[i].sceneId);

					// Stops once seven ids are collected. Fewer candidates simply yield a shorter
					// list.
					if (selectScene.Count >= DIGEST_SCENE_COUNT_MAX) {
						break;
					}
				}

				// The ids come back in ascending scene-id order, not in score order.
				selectScene.Sort();

				return selectScene;
			}
			catch(Exception e)
			{
				// Any exception thrown inside the pickups, such as indexing an empty at-bat list,
				// ends up here and falls through to the fixed list.
				Debug.LogError(e);
			}

			return dummyList;
		}

		/// <summary>
		/// Picks only the overall last scene and the winner's last at-bat, with no score ranking.
		/// Ids are taken in insertion order, capped, then sorted. On a tie the visitor counts as
		/// the winner.
		/// </summary>
		private static List<int> SelectTutorial(BaseballSceneData data, int nScoreV, int nScoreH)
		{
			List<int> selectScene = new List<int>();

			// 勝ったチームと負けたチーム設定
			ConstBaseballCommon.TeamSide winTeam = ConstBaseballCommon.TeamSide.Visitor;
			int nWinScore = nScoreV;
			int nLoseScore = nScoreH;
			if(nScoreV < nScoreH) 
			{
				winTeam = ConstBaseballCommon.TeamSide.Home;
				nWinScore = nScoreH;
				nLoseScore = nScoreV;
			}

			try
			{
				// 最終プレー
				_pickupLastScene(data.atbatData, ConstBaseballCommon.TeamSide.None);

				// 各チームの最後の得点場面
				_pickupLastScene(data.atbatData, winTeam);

				for(int i = 0 ; i < digestInfoList.Count ; i++)
				{
					selectScene.Add(digestInfoList[i].sceneId);

					if (selectScene.Count >= DIGEST_SCENE_COUNT_MAX) {
						break;
					}
				}

				selectScene.Sort();

				return selectScene;
			}
			catch(Exception e)
			{
				Debug.LogError(e);
			}

			return dummyList;
		}

		/// <summary>
		/// Deduplicates by sceneId. A higher value replaces the stored type and value but keeps the
		/// first teamSide, and an equal or lower value is ignored. Example: scene 12 added as
		/// LAST_RUN 5, then GAME_POINT 150, ends up as GAME_POINT 150, and a later pinch offer of
		/// 80 changes nothing.
		/// </summary>
		private static void _addDigestInfo(DigestType type, int sceneId, int value, ConstBaseballCommon.TeamSide teamSide)
		{
            // Created lazily so that a pickup still has a list to add to if it runs before
            // SelectDigest has reset it.
            if(digestInfoList == null) {
                digestInfoList = new List<DigestInfo>();
            }

			for(int i=0 ; i<digestInfoList.Count ; i++)
			{
				if(digestInfoList[i].sceneId == sceneId)
				{
					if(value > digestInfoList[i].value){
                        digestInfoList[i].type = type;
                        digestInfoList[i].value = value;
                    }
					return;
				}
			}

			digestInfoList.Add(new DigestInfo(type, sceneId, value, teamSide));
		}

		/// <summary>
		/// 最終プレー
		/// </summary>
		private static void _pickupLastScene(List<BaseballSceneAtBatData> atbatData, ConstBaseballCommon.TeamSide teamSide)
		{
			BaseballSceneAtBatData lastScene = null;

			// With no side given, a game that has any walk-off at-bat uses its last scoring
			// at-bat. Otherwise it uses the final at-bat, which throws on an empty list and sends
			// the selector to its catch.
			if(teamSide == ConstBaseballCommon.TeamSide.None)
			{
				BaseballSceneAtBatData walkOffScene = atbatData.LastOrDefault(obj => obj.IsWalkOff);
				if(walkOffScene != null) {
					lastScene = atbatData.LastOrDefault(obj => obj.Run > 0);
				} else {
					lastScene = atbatData[atbatData.Count - 1];
				}
			}
			else
			{
				lastScene = atbatData.LastOrDefault(obj => obj.TeamSide == teamSide);
			}

			if(lastScene != null)
			{
				_addDigestInfo(DigestType.LAST_SCENE, lastScene.SceneId, DIGEST_VALUE_LAST_SCENE, lastScene.TeamSide);
			}
		}

		/// <summary>
		/// 決勝点
		/// </summary>
		private static void _pickupGamePoint(List<BaseballSceneAtBatData> atbatData, ConstBaseballCommon.TeamSide winTeam)
		{
			// Finds the last at-bat by the winner that moved them from tied or behind to ahead.
			// For example, 2-3 before and 4-3 after gives -1 ≤ 0, then +1 > 0. preScoreData is
			// indexed by the side cast to int, and 1 minus that index is the opponent, so the two
			// sides must map to 0 and 1.
			BaseballSceneAtBatData gameScene = atbatData.LastOrDefault(obj => obj.Run > 0 
			                                                              && obj.TeamSide == winTeam 
			                                                              && obj.preScoreData[(int)obj.TeamSide] - obj.preScoreData[1-(int)obj.TeamSide] <= 0 
			                                                              && obj.postScoreData[(int)obj.TeamSide] - obj.postScoreData[1-(int)obj.TeamSide] > 0);
			if(gameScene == null) {
				return;
			}

			_addDigestInfo(DigestType.GAME_POINT, gameScene.SceneId, DIGEST_VALUE_GAME_POINT, gameScene.TeamSide);
		}

		/// <summary>
		/// 終盤のピンチ
		/// </summary>
		private static void _pickupPinch(List<BaseballSceneAtBatData> atbatData)
		{
			// 同点or勝てばOK
			List<BaseballSceneAtBatData> pinchScores = atbatData.FindAll(obj => obj.IsInningChange 
			                                                                 && obj.preScoreData[(int)obj.TeamSide] - obj.preScoreData[1-(int)obj.TeamSide] <= 0 
			                                                                 && 2 <= obj.BattingOrderNo 
			                                                                 && obj.BattingOrderNo <= 4 
			                                                                 && BaseballSceneQuery.getMaxScoreDifferencePossibility(obj) >= 0);
			if(pinchScores == null || pinchScores.Count <= 0) {
				return;
			}

			// 6回以下なら、1,3塁
			List<BaseballSceneAtBatData> digestPinchList = pinchScores.FindAll(obj => obj.InningNo <= 5 
			                                                                       && BaseballSceneQuery.GetBaseSituation(obj) >= ConstBaseballScene.BaseSituation.FirstAndThird);
			if(digestPinchList != null && digestPinchList.Count > 0)
			{
				for(int i=0 ; i<digestPinchList.Count ; i++)
				{
					int sceneId = digestPinchList[i].SceneId;
					ConstBaseballCommon.TeamSide teamSide = digestPinchList[i].TeamSide;

					_addDigestInfo(DigestType.PINCH_FIRST_HALF, sceneId, DIGEST_VALUE_PINCH_FIRST_HALF, teamSide);
				}
			}

			// 6回以上なら、1,2塁以上
			digestPinchList = pinchScores.FindAll(obj => obj.InningNo >= 6 
			                                             && BaseballSceneQuery.GetBaseSituation(obj) >= ConstBaseballScene.BaseSituation.FirstAndSecond);
			if(digestPinchList != null && digestPinchList.Count > 0)
			{
				for(int i=0 ; i<digestPinchList.Count ; i++)
				{
					int sceneId = digestPinchList[i].SceneId;
					ConstBaseballCommon.TeamSide teamSide = digestPinchList[i].TeamSide;
					
					_addDigestInfo(DigestType.PINCH_SECOND_HALF, sceneId, DIGEST_VALUE_PINCH_SECOND_HALF, teamSide);
				}
			}

			// ３振/6-4-3,6-3もピンチ
			List<BaseballSceneAtBatData> digestPinchKOrDPList = pinchScores.FindAll(obj => (obj.PitBatResult == ConstBaseballScene.PitBatType.StrikeOut 
			                                                                               || BaseballSceneQuery.IsDoublePlay(obj)) 
			                                                                           && BaseballSceneQuery.GetBaseSituation(obj) >= ConstBaseballScene.BaseSituation.FirstAndThird);
			for(int i=0 ; i<digestPinchKOrDPList.Count ; i++)
			{
				int sceneId = digestPinchKOrDPList[i].SceneId;
				ConstBaseballCommon.TeamSide teamSide = digestPinchKOrDPList[i].TeamSide;

				_addDigestInfo(DigestType.PINCH_K_OR_DP, sceneId, DIGEST_VALUE_PINCH_K_OR_DP, teamSide);
			}
		}

		/// <summary>
		/// 最後の点と最後の失点
		/// </summary>
		private static void _pickupReversalPoint(List<BaseballSceneAtBatData> atbatData, ConstBaseballCommon.TeamSide winTeam, ConstBaseballCommon.TeamSide loseTeam, bool bDraw)
		{
			// Finds the loser's last lead-changing at-bat. On a tie with no such at-bat, it falls
			// back to the loser's last scoring at-bat typed as a tying point. The winner is then
			// handled the same way at a higher value.
			DigestType digestType;

			BaseballSceneAtBatData reversalLoserScene = atbatData.LastOrDefault(obj=>obj.IsReversal && obj.TeamSide == loseTeam);
			digestType = DigestType.REVERSAL_POINT_LOSER;
			if(reversalLoserScene == null && bDraw) {
				reversalLoserScene = atbatData.LastOrDefault(obj=>obj.Run > 0 && obj.TeamSide == loseTeam);
				digestType = DigestType.TIE_POINT_LOSER;
			}
			if(reversalLoserScene != null) {
				_addDigestInfo(digestType, reversalLoserScene.SceneId, DIGEST_VALUE_REVERSAL_POINT_LOSER, reversalLoserScene.TeamSide);
			}

			BaseballSceneAtBatData reversalWinerScene = atbatData.LastOrDefault(obj=>obj.IsReversal && obj.TeamSide == winTeam);
			digestType = DigestType.REVERSAL_POINT_WINER;
			if(reversalWinerScene == null && bDraw) {
				reversalWinerScene = atbatData.LastOrDefault(obj=>obj.Run > 0 && obj.TeamSide == winTeam);
				digestType = DigestType.TIE_POINT_WINER;
			}
			if(reversalWinerScene != null) {
				_addDigestInfo(digestType, reversalWinerScene.SceneId, DIGEST_VALUE_REVERSAL_POINT_WINER, reversalWinerScene.TeamSide);
			}
		}

		/// <summary>
		/// ビッグイニング
		/// </summary>
		private static void _pickupBigInning(BaseballSceneData data, ConstBaseballCommon.TeamSide winTeam)
		{
			// The search starts at 3. An inning replaces the current pick if it scores more, or
			// the same and belongs to the winner. So the winner's 3-run inning qualifies while the
			// loser needs 4. Example: visitor 5 in the 3rd and home winner 5 in the 7th picks the
			// 7th, scored 40+5=45.
			int nBigInhingScore = BIG_INNING_MIN_SCORE -1;
			int nValue = DIGEST_VALUE_BIG_INNING_WINER;
			ConstBaseballCommon.TeamSide teamSide = ConstBaseballCommon.TeamSide.None;
			int nInningNo = -1;
			for(int i=0 ; i<data.inningData.Count ; i++)
			{
				if(data.inningData[i].Score > nBigInhingScore ||
				   ((data.inningData[i].Score == nBigInhingScore) && (data.inningData[i].TeamSide == winTeam)) ) 
				{
					teamSide = data.inningData[i].TeamSide;
					nBigInhingScore = data.inningData[i].Score;
					nInningNo = data.inningData[i].InningNo;
				}
			}
			// nInningNo stays -1 only when no inning passed the test, so inning numbers are
			// assumed non-negative.
			if(nInningNo >= 0)
			{
				if(teamSide != winTeam) {
					nValue = DIGEST_VALUE_BIG_INNING_LOSER;
				}
				// Adding the run count ranks bigger innings higher. A loser's 6-run inning scores
				// 30+6=36.
				nValue += nBigInhingScore;	// 得点が大きいビッグイニングを優先にしてる

				List<BaseballSceneAtBatData> bigInhingScenes = data.atbatData.FindAll(obj => obj.InningNo == nInningNo && obj.TeamSide == teamSide);
				if(bigInhingScenes != null && bigInhingScenes.Count > 0)
				{
					// The begin and end scenes are the first and last scoring at-bats of that
					// inning. With a single scoring at-bat both point to the same scene, and the
					// second offer is ignored because its value is equal.
					BaseballSceneAtBatData bigInhingStartScene = bigInhingScenes.FirstOrDefault(obj => obj.Run > 0);
					if(bigInhingStartScene != null) {
						_addDigestInfo(DigestType.BIG_INNING_BEGIN, bigInhingStartScene.SceneId, nValue, bigInhingStartScene.TeamSide);
					}

					BaseballSceneAtBatData bigInhingEndScene = bigInhingScenes.LastOrDefault(obj => obj.Run > 0);
					if(bigInhingEndScene != null) {
						_addDigestInfo(DigestType.BIG_INNING_END, bigInhingEndScene.SceneId, nValue, bigInhingEndScene.TeamSide);
					}
				}
			}
		}

		/// <summary>
		/// 得点圏ヒットでの無得点
		/// </summary>

		private static void _pickupScoringPosition(List<BaseballSceneAtBatData> atbatData, ConstBaseballCommon.TeamSide teamSide)
		{
			// Takes the side's last at-bat flagged IsScoringPosition that produced no runs. The
			// type is SCORING_POSITION_LOSER even when the tie branch passes the winner.
			BaseballSceneAtBatData lastScene = atbatData.LastOrDefault(obj => obj.TeamSide == teamSide && obj.IsScoringPosition && obj.Run == 0);
			if(lastScene == null) {
				return;
			}

			_addDigestInfo(DigestType.SCORING_POSITION_LOSER, lastScene.SceneId, DIGEST_VALUE_SCORING_POSITION_LOSER, lastScene.TeamSide);
		}

		/// <summary>
		/// 先制点
		/// </summary>
		private static void _pickupPreemptivePoint(List<BaseballSceneAtBatData> atbatData, ConstBaseballCommon.TeamSide teamSide)
		{
			BaseballSceneAtBatData preemptiveScene = null;
			
			int value = DIGEST_VALUE_PREEMPTIVE_POINT;
			// With no side given, the first scoring at-bat of the game scores 100. With a side
			// given, that side's first scoring at-bat scores 300, which the per-side correction in
			// the normal selector relies on.
			if(teamSide == ConstBaseballCommon.TeamSide.None)
			{
				preemptiveScene = atbatData.FirstOrDefault(obj => obj.Run > 0);
			}
			else
			{
				value = DIGEST_VALUE_PREEMPTIVE_POINT_PLUS;
				preemptiveScene = atbatData.FirstOrDefault(obj => obj.Run > 0 && obj.TeamSide == teamSide);
			}
			
			if(preemptiveScene == null)	{
				return;
			}

			_addDigestInfo(DigestType.PREEMPTIVE_POINT, preemptiveScene.SceneId, value, preemptiveScene.TeamSide);
		}

		/// <summary>
		/// 連続ホームラン
		/// </summary>
		private static void _pickupConsecutiveHomerun(List<BaseballSceneAtBatData> atbatData, ConstBaseballCommon.TeamSide winTeam)
		{
			// Only records of type StreakAtbatHomerun are compared. A larger count wins. On an
			// equal count, the winner's record beats a non-winner's, and within the same side
			// batting priority decides. A winner's current pick is never replaced by the other
			// side's equal count.
			List<BaseballSceneAtBatData> streakHomerunList = atbatData.FindAll(obj => obj.StreakAtBatRecordInfoList.Count > 0 );
			if(streakHomerunList == null || streakHomerunList.Count <= 0) {
				return;
			}

			DigestConsecutiveHomerunInfo selectSceneInfo = null;
			for(int i=0 ; i<streakHomerunList.Count ; i++)
			{
				for(int j=0 ; j<streakHomerunList[i].StreakAtBatRecordInfoList.Count ; j++)
				{
					if(streakHomerunList[i].StreakAtBatRecordInfoList[j].Type != ConstBaseballCommon.MatchPointType.StreakAtbatHomerun) {
						continue;
					}

					if(selectSceneInfo == null)
					{
						selectSceneInfo = new DigestConsecutiveHomerunInfo(streakHomerunList[i], streakHomerunList[i].StreakAtBatRecordInfoList[j].Count);
						continue;
					}
					
					// 取得連数で判定
					bool ret = false;
					if(streakHomerunList[i].StreakAtBatRecordInfoList[j].Count > selectSceneInfo.count) {
						ret = true;
					}
					// 連数は同じ
					else if(streakHomerunList[i].StreakAtBatRecordInfoList[j].Count ==  selectSceneInfo.count)
					{
						// 勝ちチームは優先
						if(selectSceneInfo.teamSide != winTeam && streakHomerunList[i].TeamSide == winTeam)
						{
							ret = true;
						}
						// 同チーム
						else if(selectSceneInfo.teamSide == streakHomerunList[i].TeamSide)
						{
							// Example: a current pick at order 0 (priority 5) is replaced by order
							// 3 (priority 0), because 0 < 5.
							ret = _compareBattingOrder(streakHomerunList[i].BattingOrderNo, selectSceneInfo.order);
						}
					}
					
					// 選択シーン入れ替え
					if(ret)
					{
						selectSceneInfo.sceneId = streakHomerunList[i].SceneId;
						selectSceneInfo.count = streakHomerunList[i].StreakAtBatRecordInfoList[j].Count;
						selectSceneInfo.order = streakHomerunList[i].BattingOrderNo;
						selectSceneInfo.teamSide = streakHomerunList[i].TeamSide;
						selectSceneInfo.run = streakHomerunList[i].Run;
					}
				}
            }
            
			if(selectSceneInfo != null)
			{
				// The score is 20 plus the runs of the chosen at-bat, so a three-run streak homer
				// scores 23.
				_addDigestInfo(DigestType.CONSECUTIVE_HOMERUM, selectSceneInfo.sceneId, DIGEST_VALUE_CONSECUTIVE_HOMERUM + selectSceneInfo.run, selectSceneInfo.teamSide);
				return;
			}
		}
		
		/// <summary>
		/// Returns true only when a ranks strictly higher than b, so on equal priority the earlier
		/// pick is kept.
		/// </summary>
		private static bool _compareBattingOrder(int a, int b) {
			return aBattingOrderPriority[a] < aBattingOrderPriority[b];
		}

		/// <summary>
		/// 満塁ホームラン
		/// </summary>
		private static void _pickupGrandSlam(List<BaseballSceneAtBatData> atbatData, ConstBaseballCommon.TeamSide winTeam, ConstBaseballCommon.TeamSide loseTeam)
		{
			// 同点前の4点満塁が負けチームのタイムリースリーラン以上はゲームに影響あるので拾う
			// 先に拾っておけば多い点の満塁は重複で押されるはず
			//  →同点になったあとの追加点はゲームに影響なくなるので拾わない

			int nLastIndx = 0;
			// Each side qualifies with a homer that adds at least 4 runs while not ahead before
			// and not behind after. For example, trailing 2-5 and ending 6-5 gives a gain of 4, a
			// before-diff of -3 and an after-diff of +1. Only the last match per side is used.
			bool bLoserGrandSlam = false;

			// 負けた方
			List<BaseballSceneAtBatData> loserGrandSlams = atbatData.FindAll(obj => obj.TeamSide == loseTeam 
			                                                                        && obj.IsHR 
																					&& obj.postScoreData[(int)loseTeam] - obj.preScoreData[(int)loseTeam] >= 4
																					&& obj.preScoreData[(int)loseTeam] - obj.preScoreData[(int)winTeam] <= 0
			                                                                        && obj.postScoreData[(int)loseTeam] - obj.postScoreData[(int)winTeam] >= 0);
			if(loserGrandSlams != null && loserGrandSlams.Count > 0)
			{
				nLastIndx = loserGrandSlams.Count-1;
				bLoserGrandSlam = true;
				_addDigestInfo(DigestType.GRAND_SLAM, loserGrandSlams[nLastIndx].SceneId, DIGEST_VALUE_GRAND_SLAM, loserGrandSlams[nLastIndx].TeamSide);
			}

			// 勝った方
			List<BaseballSceneAtBatData> winerGrandSlams = atbatData.FindAll(obj => obj.TeamSide == winTeam
			                                                                        && obj.IsHR
																					&& obj.postScoreData[(int)winTeam] - obj.preScoreData[(int)winTeam] >= 4
																					&& obj.preScoreData[(int)winTeam] - obj.preScoreData[(int)loseTeam] <= 0
			                                                                        && obj.postScoreData[(int)winTeam] - obj.postScoreData[(int)loseTeam] >= 0);
			if(winerGrandSlams != null && winerGrandSlams.Count > 0)
			{
				int nValue = DIGEST_VALUE_GRAND_SLAM;
				if(bLoserGrandSlam) {
					// Example: if both sides qualify, the winner's slam scores 16 against the
					// loser's 15, so it ranks just above.
					nValue ++;	// 負けた方に満塁ホームランが起きた場合は、それよりもハイライト評価を高く
				}
				nLastIndx = winerGrandSlams.Count-1;
				_addDigestInfo(DigestType.GRAND_SLAM, winerGrandSlams[nLastIndx].SceneId, nValue, winerGrandSlams[nLastIndx].TeamSide);
			}
		}

		/// <summary>
		/// スクイズ、その場タッチアップ
		/// </summary>
		private static void _pickupCrossPlayScene(List<BaseballSceneAtBatData> atbatData)
		{
			// Batted at-bats flagged as a tag-up or a squeeze qualify only when the batting side
			// was tied or exactly one run behind before the play. The tag-up flag is checked
			// first, so a scene with both flags is typed TAG_UP.
			List<BaseballSceneAtBatData> crossPlayScenes = atbatData.FindAll(obj => obj.PitBatResult == ConstBaseballScene.PitBatType.Batted 
			                                                                     && (obj.IsTagUpPlay || obj.IsSqueezePlay));
			if(crossPlayScenes == null || crossPlayScenes.Count <= 0) {
				return;
			}

			for(int i=0 ; i<crossPlayScenes.Count ; i++)
			{
				ConstBaseballCommon.TeamSide myTeam = crossPlayScenes[i].TeamSide;
				ConstBaseballCommon.TeamSide otherTeam = ConstBaseballCommon.TeamSide.Home;
				if(myTeam == ConstBaseballCommon.TeamSide.Home) {
					otherTeam = ConstBaseballCommon.TeamSide.Visitor;
				}
				int nDelta = crossPlayScenes[i].preScoreData[(int)myTeam] - crossPlayScenes[i].preScoreData[(int)otherTeam];
				if(nDelta == 0 || nDelta == -1) {
					DigestType digestType;
					if(crossPlayScenes[i].IsTagUpPlay) {
						digestType = DigestType.TAG_UP;
					} else {
						digestType = DigestType.SQUEEZE;
					}
					_addDigestInfo(digestType, crossPlayScenes[i].SceneId, DIGEST_VALUE_CROSS_PLAY, crossPlayScenes[i].TeamSide);
				}
			}
		}

		/// <summary>
		/// 最終得点
		/// </summary>
		private static void _pickupLastRun(List<BaseballSceneAtBatData> atbatData, ConstBaseballCommon.TeamSide teamSide)
		{
			// A side of None searches both teams. Otherwise only that side's scoring at-bats are
			// searched.
			BaseballSceneAtBatData lastScene = null;

			if(teamSide != ConstBaseballCommon.TeamSide.None) {
				lastScene = atbatData.LastOrDefault(obj => obj.Run > 0 && obj.TeamSide == teamSide);
			} else {
				lastScene = atbatData.LastOrDefault(obj=>obj.Run > 0);
            }

			if(lastScene != null) {
				_addDigestInfo(DigestType.LAST_RUN, lastScene.SceneId, DIGEST_VALUE_LAST_RUN, lastScene.TeamSide);
			}
		}

		/// <summary>
		/// 盗塁
		/// </summary>
		private static void _pickupStealScene(List<BaseballSceneAtBatData> atbatData)
		{
			List<BaseballSceneAtBatData> stealScenes = atbatData.FindAll(obj => BaseballSceneQuery.IsSteal(obj));
			if(stealScenes == null || stealScenes.Count <= 0) {
				return;
			}

			for(int i=0 ; i<stealScenes.Count ; i++)
			{
				for(int j=0 ; j<stealScenes[i].runnerActionInfoList.Count ; j++)
				{
					if(stealScenes[i].runnerActionInfoList[j].ActionType == ConstBaseballCommon.RunnerActionType.Steal) {
						// The runner's roster index is mapped to a batting order number, and
						// orders up to 1 qualify. The break stops scanning that at-bat's actions,
						// so each at-bat is added at most once.
						int index = stealScenes[i].getBattingOrderNoFromRosterIndex(stealScenes[i].runnerActionInfoList[j].RosterIndex);
						if(index <= 1) {	// 1,2番の選手に絞る（足なし選手の盗塁はいらない）
							_addDigestInfo(DigestType.STEAL, stealScenes[i].SceneId, DIGEST_VALUE_STEAL, stealScenes[i].TeamSide);
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// ファインプレー
		/// </summary>
		private static void _pickupFinePlayScene(List<BaseballSceneAtBatData> atbatData)
		{
			List<BaseballSceneAtBatData> finePlaySceneList = atbatData.FindAll(obj => obj.isFinePlay());
			if(finePlaySceneList == null || finePlaySceneList.Count <= 0) {
				return;
			}

			// ランナー状況の大きい方を優先
			if(finePlaySceneList.Count > 1) {
				// Sorts in descending order of the runner-situation bit flag. The same flag is
				// added to the base score of 10 below, so a busier base state ranks higher.
				finePlaySceneList.Sort((a, b) => b.getRunnerSituationBitFlag() - a.getRunnerSituationBitFlag());
			}

			for(int i=0 ; i<finePlaySceneList.Count ; i++)
			{
				_addDigestInfo(DigestType.FINE_PLAY, finePlaySceneList[i].SceneId, DIGEST_VALUE_FINE_PLAY + finePlaySceneList[i].getRunnerSituationBitFlag(), finePlaySceneList[i].TeamSide);

				// Stops after DIGEST_SCENE_FINEPLAY_MAX offers, which is two, regardless of
				// whether those scenes were already held at a higher value.
				if(i >= DIGEST_SCENE_FINEPLAY_MAX-1) {
					break;
				}
			}
		}
    }
}

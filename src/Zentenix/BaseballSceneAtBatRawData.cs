/*
 * Decodes one scene of a baseball at-bat from a flat list of unsigned words into public fields.
 * Deserialize records where the record starts and passes the same start index to one of three
 * fixed-layout readers, chosen by the scene type: batted ball, pitch-versus-bat or substitution.
 * Each reader reads at fixed offsets from that start and returns how many words the caller should
 * skip to reach the next record. The pitch-versus-bat reader also works out steal results and runs
 * from the runner data, and closes a throw sequence that ends on a relay. Item and team-training
 * blocks have their own variable-length readers that return one count word plus their per-entry
 * size times the count.
 */
using System.Collections.Generic;
using Zentenix.Baseball;

namespace Zentenix
{
    /// <summary>
    /// In the runner action list, slot 0 is the batter-runner and slots 1 to 3 are the runners on
    /// first, second and third; the steal pass uses the same index for the start, result and steal
    /// arrays. Each reader fills only the fields of its own scene type, so the rest keep their
    /// initial values, for example -1 for the pitched course and the switch fields.
    /// </summary>
    [System.Serializable]
    public class BaseballSceneAtBatRawData
    {
        /// <summary>
        /// データ配列の何番目のデータからDeserializeされたか
        /// </summary>
        public int sourceDataIndex = -1;

        /// <summary>
        /// データシーンを一意に区別するための一時的なID
        /// </summary>
        public int sceneId;

        /// <summary>
        /// ボックス内の操作の種類
        /// </summary>
        public ConstBaseballScene.SceneType sceneType;

        /// <summary>
        /// ボールカウント
        /// </summary>
        public int ballCount;

        /// <summary>
        /// ストライクカウント
        /// </summary>
        public int strikeCount;

        /// <summary>
        /// 変化球の種類
        /// </summary>
        public ConstBaseballCommon.BreakingBallType breakingBallType;

        /// <summary>
        /// 球速
        /// </summary>
        public int ballSpeed;

        /// <summary>
        /// 投球数
        /// </summary>
        public int pitchCount;

        /// <summary>
        /// 投手の球威
        /// </summary>
        public int pitcherStrength;

        /// <summary>
        /// 投球レベル（フォーム）
        /// </summary>
        public int pitchedBallLevel;

        /// <summary>
        /// スイング種別
        /// </summary>
        public ConstBaseballScene.SwingType swingType;

        /// <summary>
        /// 投打対決結果種別
        /// </summary>
        public ConstBaseballScene.PitBatType pitBatResult;

        /// <summary>
        /// プラス結果属性
        /// </summary>
        public ConstBaseballCommon.PlusResult pitBatPlusResult;

        /// <summary>
        /// 打球がヒットとなっているかどうか
        /// （INPLAYでの結果種別を分ければ全て分かるが、判定がややこしいのでここにキープする）
        /// </summary>
        public bool isHit;

        /// <summary>
        /// 犠牲フライ／犠打の種別
        /// </summary>
        public ConstBaseballScene.SacrificeType sacrifyType;

        /// <summary>
        /// 得点
        /// </summary>
        public int run;

        /// <summary>
        /// 打点
        /// </summary>
        public int runBattedIn;

        /// <summary>
        /// 矢印
        /// </summary>
        public int runsArrowed;

        /// <summary>
        /// 自責点
        /// </summary>
        public int earnedRun;

        /// <summary>
        /// 選手交代のタイプ
        /// </summary>
        public ConstBaseballScene.SwitchType switchType;

        /// <summary>
        /// ランナーがゴールする先のデータ配列
        /// </summary>
        public int[] runnerToGoData = new int[4];

        /// <summary>
        /// ランナーが走り出すためのデータ配列
        /// </summary>
        public int[] runnerStartData = new int[4];

        /// <summary>
        /// ランナーの走塁におけるセーフ／アウトの結果データ配列
        /// </summary>
        public ConstBaseballScene.RunnerResultType[] runnerResultData =
            new ConstBaseballScene.RunnerResultType[4];

        /// <summary>
        /// ランナーの盗塁結果（ランナーの走塁におけるセーフ／アウトの結果＋指示の種類から推測可能だが、判定がややこしいのでここでキープしておく）
        /// </summary>
        public ConstBaseballScene.StealResultType[] stealResultData =
            new ConstBaseballScene.StealResultType[4];

        /// <summary>
        /// 投球コースのX位置
        /// </summary>
        public int pitchedCourseX = -1;

        /// <summary>
        /// 投球コースのY位置
        /// </summary>
        public int pitchedCourseY = -1;

        /// <summary>
        /// 打球の結果情報
        /// </summary>
        public BaseballSceneBattedResultInfo battedResultInfo = new BaseballSceneBattedResultInfo();

        /// <summary>
        /// ベースカバーの野手のポジションIDリスト
        /// </summary>
        public ConstBaseballCommon.PosId[] m_baseCoverFielderPosList =
            new ConstBaseballCommon.PosId[4];

        /// <summary>
        /// ランナーアクション情報リスト
        /// </summary>
        public List<BaseballSceneRunnerActionInfoRawData> m_runnerActionInfoList =
            new List<BaseballSceneRunnerActionInfoRawData>();

        /// <summary>
        /// 野手の送球情報リスト
        /// </summary>
        public List<BaseballSceneFielderThrowingInfoRawData> m_fielderThrowingInfoList =
            new List<BaseballSceneFielderThrowingInfoRawData>();

        /// <summary>
        /// 野手のシフト情報
        /// </summary>
        public BaseballSceneFielderShift m_fielderShift = new BaseballSceneFielderShift();

        /// <summary>
        /// 交代先打順
        /// </summary>
        public int switchBattingOrder = -1;

        /// <summary>
        /// 交代元プレイヤー
        /// </summary>
        public int switchPlayerIndex = -1;

        /// <summary>
        /// ポジションID
        /// </summary>
        public ConstBaseballCommon.PosId switchPlayerPosId;

        /// <summary>
        /// 山場の情報
        /// </summary>
        public BaseballSceneEarnedItemData earnedItemData = new BaseballSceneEarnedItemData();

        /// <summary>
        /// チーム練習の情報
        /// </summary>
        public List<BaseballSceneTeamTrainingExecData> m_teamTrainingExecDataList =
            new List<BaseballSceneTeamTrainingExecData>();

        /// <summary>
        /// ポイント状態を表示する為のデータリスト
        /// </summary>
        public List<BaseballSceneMatchPointData> MatchPointDataList = new List<BaseballSceneMatchPointData>();

        /// <summary>
        /// Leaves sceneId at zero; Deserialize does not assign it.
        /// </summary>
        public BaseballSceneAtBatRawData()
        {
        }

        public BaseballSceneAtBatRawData(int id)
        {
            // No reader in this class writes sceneId, so the value given here survives
            // deserialization.
            sceneId = id;
        }

        /// <summary>
        /// データのデシリアライズ
        /// </summary>
        public int Deserialize(List<uint> srcData, int currentIndex, ConstBaseballScene.SceneType sceneType)
        {
            // データの先頭位置を覚えておく
            sourceDataIndex = currentIndex;
            // 処理済み要素数を返却
            int processElementCount = 0;
            int dataCounter = currentIndex;
            this.sceneType = sceneType;
            // A scene type with no case leaves processElementCount at 0, so the caller would not
            // move past this record, although sceneType has already been stored.
            switch (sceneType)
            {
                case ConstBaseballScene.SceneType.Batted:
                    processElementCount = initializeBattedScene(srcData, dataCounter);
                    break;
                case ConstBaseballScene.SceneType.Pitbat:
                    processElementCount = initializePitBatScene(srcData, dataCounter);
                    break;
                case ConstBaseballScene.SceneType.Switch:
                    processElementCount = initializeChangeScene(srcData, dataCounter);
                    break;
                default:
                    break;
            }
            return processElementCount;
        }

        /// <summary>
        /// 打球シーンの初期化処理
        /// </summary>
        private int initializeBattedScene(List<uint> srcData, int currentIndex)
        {
            // Reads offsets 0 to 3 and 5 to 11 from the start; offsets 4, 12 and 13 are not read,
            // but the 14 returned at the end still covers them, so the caller lands on the next
            // record.
            sceneType = ConstBaseballScene.SceneType.Batted;
            // Any non-zero word counts as a hit.
            isHit = srcData[currentIndex] != 0;
            battedResultInfo.m_battedResultType = (ConstBaseballCommon.BattedResultType)srcData[currentIndex + 1];
            battedResultInfo.m_battedBallType = (ConstBaseballCommon.BattedBallType)srcData[currentIndex + 2];
            battedResultInfo.m_battedBallPosId = (ConstBaseballCommon.PosId)srcData[currentIndex + 3];
            battedResultInfo.m_battedBallStrengthType = (ConstBaseballCommon.BattedBallStrengthType)srcData[currentIndex + 11];
            // Catch coordinates arrive as integers scaled by 100000 in all: dividing by 1000 and
            // then by 100 turns a raw 25000 into 0.25, which GetBattedBallRealCatchPosition later
            // multiplies by 100 for infield positions, giving 25.
            int catchPosX = (int)srcData[currentIndex + 9];
            int catchPosY = (int)srcData[currentIndex + 10];
            battedResultInfo.m_battedBallCatchPosition.x = (catchPosX / 1000.0f) / 100.0f;
            battedResultInfo.m_battedBallCatchPosition.y = (catchPosY / 1000.0f) / 100.0f;
            battedResultInfo.m_battedTotalBases = (int)srcData[currentIndex + 5];
            battedResultInfo.m_battedFieldingResultType = (ConstBaseballCommon.BattedFieldingResultType)srcData[currentIndex + 6];
            battedResultInfo.m_battedSwingType = (ConstBaseballScene.SwingType)srcData[currentIndex + 7];
            // Only a word equal to exactly 1 marks the foul zone; any other value, including 2,
            // reads as not foul.
            battedResultInfo.m_isFoulZone = srcData[currentIndex + 8] == 1 ? true : false;
            // 送球についての暫定的な補完
            if (sceneType == ConstBaseballScene.SceneType.Batted)
            {
                // Appends a closing entry only when the throwing list is non-empty and ends on a
                // relay throw; see supplementThrowingInfo.
                supplementThrowingInfo();
            }
            // Fixed record length for a batted scene, which Deserialize passes back to the caller
            // as the number of words to skip.
            return 14;
        }

        /// <summary>
        /// 投球シーンの初期化処理
        /// </summary>
        private int initializePitBatScene(List<uint> srcData, int currentIndex)
        {
            // Layout by offset from the start: 0 to 10 count, pitch and swing data; 11 to 13 start
            // flags for runners 1 to 3; 14 to 17 destinations; 18 to 21 runner results; 22 to 26
            // scoring and pitch count; 27 to 38 runner actions, three words each; 39 to 42 base
            // cover positions; 44 throw count; 45 onward throws, six words each; 57 and 58 fielder
            // shift. Offset 43 is not read.
            sceneType = ConstBaseballScene.SceneType.Pitbat;
            // Strike count comes before ball count in the stream, the reverse of the field
            // declaration order.
            strikeCount = (int)srcData[currentIndex];
            ballCount = (int)srcData[currentIndex + 1];
            breakingBallType = (ConstBaseballCommon.BreakingBallType)srcData[currentIndex + 2];
            ballSpeed = (int)srcData[currentIndex + 3];
            pitchedCourseX = (int)srcData[currentIndex + 4];
            pitchedCourseY = (int)srcData[currentIndex + 5];
            pitcherStrength = (int)srcData[currentIndex + 6];
            pitchedBallLevel = (int)srcData[currentIndex + 7];
            pitchCount = (int)srcData[currentIndex + 25];
            swingType = (ConstBaseballScene.SwingType)srcData[currentIndex + 8];
            pitBatResult = (ConstBaseballScene.PitBatType)srcData[currentIndex + 9];
            pitBatPlusResult = (ConstBaseballCommon.PlusResult)srcData[currentIndex + 10];
            runBattedIn = (int)srcData[currentIndex + 23];
            runsArrowed = (int)srcData[currentIndex + 26];
            earnedRun = (int)srcData[currentIndex + 22];
            sacrifyType = (ConstBaseballScene.SacrificeType)srcData[currentIndex + 24];
            // The loop starts at 1, so runnerStartData[0] (the batter) is never set here and keeps
            // its earlier value, which is zero on a new object; offsets 11 to 13 map to runners 1
            // to 3.
            int numArray = this.runnerStartData.Length;
            for (int i = 1; i < numArray; i++)
            {
                runnerStartData[i] = (int)srcData[currentIndex + (11 + (i - 1))];
            }
            numArray = this.runnerToGoData.Length;
            for (int i = 0; i < numArray; i++)
            {
                runnerToGoData[i] = (int)srcData[currentIndex + (14 + i)];
            }
            numArray = this.runnerResultData.Length;
            // Runner results must be filled before the steal pass and the run count below, because
            // both read them.
            for (int i = 0; i < numArray; i++)
            {
                runnerResultData[i] = (ConstBaseballScene.RunnerResultType)srcData[currentIndex + (18 + i)];
            }
            m_baseCoverFielderPosList[0] = (ConstBaseballCommon.PosId)srcData[currentIndex + 39];
            m_baseCoverFielderPosList[1] = (ConstBaseballCommon.PosId)srcData[currentIndex + 40];
            m_baseCoverFielderPosList[2] = (ConstBaseballCommon.PosId)srcData[currentIndex + 41];
            m_baseCoverFielderPosList[3] = (ConstBaseballCommon.PosId)srcData[currentIndex + 42];

            // ランナーアクション情報を4人分作る
            for (int i = 0; i < 4; ++i)
            {
                // The list is appended to, so indices 0 to 3 below refer to these new entries only
                // if the list was empty before this call.
                m_runnerActionInfoList.Add(new BaseballSceneRunnerActionInfoRawData());
            }

            // ランナーアクション情報のデシリアライズ
            // 0 : 打者走者
            m_runnerActionInfoList[0].m_currentBaseId = ConstBaseballCommon.BaseId.Home;
            // Each runner takes three consecutive words (target, action, result) starting at 27
            // plus three times the slot; the current base comes from the slot, not from the data.
            m_runnerActionInfoList[0].m_targetBaseId = (ConstBaseballCommon.BaseId)srcData[currentIndex + 27];
            m_runnerActionInfoList[0].m_actionType = (ConstBaseballCommon.RunnerActionType)srcData[currentIndex + 28];
            m_runnerActionInfoList[0].m_resultType = (ConstBaseballCommon.RunnerResultType)srcData[currentIndex + 29];
            // 1 : 一塁ランナー
            m_runnerActionInfoList[1].m_currentBaseId = ConstBaseballCommon.BaseId.First;
            m_runnerActionInfoList[1].m_targetBaseId = (ConstBaseballCommon.BaseId)srcData[currentIndex + 30];
            m_runnerActionInfoList[1].m_actionType = (ConstBaseballCommon.RunnerActionType)srcData[currentIndex + 31];
            m_runnerActionInfoList[1].m_resultType = (ConstBaseballCommon.RunnerResultType)srcData[currentIndex + 32];
            // 2 : 二塁ランナー
            m_runnerActionInfoList[2].m_currentBaseId = ConstBaseballCommon.BaseId.Second;
            m_runnerActionInfoList[2].m_targetBaseId = (ConstBaseballCommon.BaseId)srcData[currentIndex + 33];
            m_runnerActionInfoList[2].m_actionType = (ConstBaseballCommon.RunnerActionType)srcData[currentIndex + 34];
            m_runnerActionInfoList[2].m_resultType = (ConstBaseballCommon.RunnerResultType)srcData[currentIndex + 35];
            // 3 : 三塁ランナー
            m_runnerActionInfoList[3].m_currentBaseId = ConstBaseballCommon.BaseId.Third;
            m_runnerActionInfoList[3].m_targetBaseId = (ConstBaseballCommon.BaseId)srcData[currentIndex + 36];
            m_runnerActionInfoList[3].m_actionType = (ConstBaseballCommon.RunnerActionType)srcData[currentIndex + 37];
            m_runnerActionInfoList[3].m_resultType = (ConstBaseballCommon.RunnerResultType)srcData[currentIndex + 38];

            // 野手送球情報のデシリアライズ
            int fielderThrowingNum = (int)srcData[currentIndex + 44];
            // With six words per throw, throw i takes offsets 45 + 6i to 50 + 6i; two throws fill
            // 45 to 56, just before the shift words at 57 and 58. A count of zero adds no throws.
            int numElementsPerFielderThrowingInfo = 6;
            for (int i = 0; i < fielderThrowingNum; ++i)
            {
                BaseballSceneFielderThrowingInfoRawData throwingInfo = new BaseballSceneFielderThrowingInfoRawData();
                throwingInfo.m_targetBaseId =
                    (ConstBaseballCommon.TargetBaseId)srcData[currentIndex + 45 + i * numElementsPerFielderThrowingInfo];
                throwingInfo.m_throwPlayerPosId =
                    (ConstBaseballCommon.PosId)
                        srcData[currentIndex + 46 + i * numElementsPerFielderThrowingInfo];
                throwingInfo.m_throwingResult =
                    (ConstBaseballCommon.ThrowingResult)
                        srcData[currentIndex + 47 + i * numElementsPerFielderThrowingInfo];
                throwingInfo.m_catchPlayerPosId =
                    (ConstBaseballCommon.PosId)
                        srcData[currentIndex + 48 + i * numElementsPerFielderThrowingInfo];
                throwingInfo.m_catchingResult =
                    (ConstBaseballCommon.CatchingResult)
                        srcData[currentIndex + 49 + i * numElementsPerFielderThrowingInfo];
                throwingInfo.m_backupPlayerPosId =
                    (ConstBaseballCommon.PosId)
                        srcData[currentIndex + 50 + i * numElementsPerFielderThrowingInfo];
                m_fielderThrowingInfoList.Add(throwingInfo);
            }

            // 野手のシフト情報
            m_fielderShift.InFielderShift = (ConstBaseballCommon.FielderShift)srcData[currentIndex + 57];
            m_fielderShift.OutFielderShift = (ConstBaseballCommon.FielderShift)srcData[currentIndex + 58];

            // 盗塁結果を作る
            numArray = this.runnerStartData.Length;
            // Example: runnerStartData[2] = 1 with runnerResultData[2] = Out gives Failure, and
            // the same start with Homein gives Success. A start flag of 0, or any value other than
            // 1, gives None; the batter slot is None on a new object because its start flag stays
            // 0.
            for (int i = 0; i < numArray; i++)
            {
                if (runnerStartData[i] == 1)
                {
                    // スタートがある場合はセーフ／アウトを判定する
                    if (runnerResultData[i] == ConstBaseballScene.RunnerResultType.Safe ||
                        runnerResultData[i] == ConstBaseballScene.RunnerResultType.Homein)
                    {
                        // Any runner result other than Safe or Homein counts as a failed
                        // steal.
                        stealResultData[i] = ConstBaseballScene.StealResultType.Success;
                    }
                    else
                    {
                        stealResultData[i] = ConstBaseballScene.StealResultType.Failure;
                    }
                }
                else
                {
                    // スタートがない場合は判定なし
                    stealResultData[i] = ConstBaseballScene.StealResultType.None;
                }
            }

            // 結果INの情報が作りやすいので先にランナー結果からここで得点情報を作る
            this.run = getRunsFromRunnerResult(runnerResultData);

            // 送球についての暫定的な補完
            // 投打対決は第3アウトのみそのチェックが入り込んでくる場合がある
            if (sceneType == ConstBaseballScene.SceneType.Pitbat)
            {
                // Runs after the throwing list is filled, because it looks at the last throw; the
                // run total just above counts each Homein among the four runner results.
                supplementThrowingInfo();
            }

            // プラス結果が盗塁失敗でスイングしているときにエンドランと思われるデータが来てしまっている
            if (pitBatPlusResult == ConstBaseballCommon.PlusResult.StealFail &&
                swingType == ConstBaseballScene.SwingType.Swing)
            {
                // 三塁ランナーのアクションが盗塁かスタートかを見る
                if (m_runnerActionInfoList[3].ActionType == ConstBaseballCommon.RunnerActionType.Steal ||
                    m_runnerActionInfoList[3].ActionType == ConstBaseballCommon.RunnerActionType.Start)
                {
                    // スイング ⇒ バント
                    swingType = ConstBaseballScene.SwingType.Bunt;
                    // The swing type is rewritten only when the plus result is StealFail, the
                    // swing is Swing and runner slot 3 has a Steal or Start action. Both the
                    // scene's swing type and the copy in battedResultInfo are changed, so either
                    // one reads Bunt afterwards.
                    battedResultInfo.m_battedSwingType = ConstBaseballScene.SwingType.Bunt;
                }
            }
            // Fixed record length for a pitch-versus-bat scene, whatever the number of throws
            // read.
            return 64;
        }

        /// <summary>
        /// 野手送球情報補完
        /// </summary>
        private void supplementThrowingInfo()
        {
            // 送球途中の情報で終わっている場合は中継送球を補完する
            if (m_fielderThrowingInfoList.Count > 0 &&
                m_fielderThrowingInfoList[m_fielderThrowingInfoList.Count - 1].m_targetBaseId ==
                ConstBaseballCommon.TargetBaseId.Relay)
            {
                // The relay receiver becomes the thrower of a new final entry whose target is
                // Invalid and whose results are None; m_backupPlayerPosId keeps the new object's
                // initial value. Because the new last entry is not a relay, a second call adds
                // nothing.
                BaseballSceneFielderThrowingInfoRawData addData = new BaseballSceneFielderThrowingInfoRawData();
                // 送球先以外は送球元情報を参照する
                addData.m_throwPlayerPosId =
                    m_fielderThrowingInfoList[m_fielderThrowingInfoList.Count - 1].m_catchPlayerPosId;
                addData.m_targetBaseId = ConstBaseballCommon.TargetBaseId.Invalid;
                addData.m_throwingResult = ConstBaseballCommon.ThrowingResult.None;
                addData.m_catchPlayerPosId = ConstBaseballCommon.PosId.None;
                addData.m_catchingResult = ConstBaseballCommon.CatchingResult.None;
                m_fielderThrowingInfoList.Add(addData);
            }
        }

        /// <summary>
        /// 交代シーンの初期化処理
        /// </summary>
        private int initializeChangeScene(List<uint> srcData, int currentIndex)
        {
            sceneType = ConstBaseballScene.SceneType.Switch;
            // Reads four words: switch type, batting order, player index and position. A batting
            // order of 3 becomes index 2, and a raw 0 becomes -1, the same value as the unset
            // default.
            switchType = (ConstBaseballScene.SwitchType)srcData[currentIndex];
            // 打順は0はじまりにする（List参照をインデックスで行うため）
            switchBattingOrder = (int)srcData[currentIndex + 1] - 1;
            switchPlayerIndex = (int)srcData[currentIndex + 2];
            switchPlayerPosId = (ConstBaseballCommon.PosId)srcData[currentIndex + 3];
            // The record length is 6 words although only four are read, so the caller also skips
            // the two words that follow.
            return 6;
        }

        /// <summary>
        /// ランナー結果による得点数取得
        /// </summary>
        private int getRunsFromRunnerResult(ConstBaseballScene.RunnerResultType[] runnerResultList)
        {
            // Counts each Homein among the runner results; no other result adds to the total. For
            // example, {Safe, Homein, Homein, Out} gives 2.
            int runSum = 0;
            for (int i = 0; i < runnerResultList.Length; ++i)
            {
                if (runnerResultList[i] == ConstBaseballScene.RunnerResultType.Homein)
                {
                    runSum++;
                }
            }
            return runSum;
        }

        /// <summary>
        /// 山場情報のデシリアライズ
        /// </summary>
        public int deserializeEarnedItemData(List<uint> srcData, int currentIndex)
        {
            int dataCounter = currentIndex;
            // Layout: one count word, then three words per item (id, team side, player index). The
            // list is replaced only when the count is positive; with a count of 0 the earlier list
            // is kept and 1 is returned. Two items give 1 + 3 × 2 = 7.
            earnedItemData.m_earnedNum = (int)srcData[dataCounter];
            ++dataCounter;
            if (earnedItemData.m_earnedNum > 0)
            {
                earnedItemData.m_earnedItemList = new List<BaseballSceneItemData>();
                for (int i = 0; i < earnedItemData.m_earnedNum; ++i)
                {
                    BaseballSceneItemData itemData = new BaseballSceneItemData();
                    itemData.m_id = (int)srcData[dataCounter];
                    itemData.m_teamSide = (int)srcData[dataCounter + 1];
                    itemData.m_teamPlayerIndex = (int)srcData[dataCounter + 2];
                    dataCounter += 3;
                    earnedItemData.m_earnedItemList.Add(itemData);
                }
            }
            return 1 + 3 * earnedItemData.m_earnedNum;
        }

        /// <summary>
        /// チーム練習情報のデシリアライズ
        /// </summary>
        public int deserializeTeamTrainingExecDataList(List<uint> srcData, int currentIndex)
        {
            int dataCounter = currentIndex;            // カウンター
            int processElementCount = 0;            // 処理済み要素数

            // Layout: one count word, then two words per entry (skill id, team side). Entries are
            // appended to the existing list rather than replacing it, and three entries make
            // processElementCount 1 + 2 × 3 = 7.
            int numOfTeamTraining = (int)srcData[dataCounter];
            ++dataCounter;
            ++processElementCount;

            for (int i = 0; i < numOfTeamTraining; ++i)
            {
                int skillId = (int)srcData[dataCounter];
                ConstBaseballCommon.TeamSide teamSide = (ConstBaseballCommon.TeamSide)srcData[dataCounter + 1];

                BaseballSceneTeamTrainingExecData execData = new BaseballSceneTeamTrainingExecData(skillId, teamSide);

                m_teamTrainingExecDataList.Add(execData);

                dataCounter += 2;
                processElementCount += 2;
            }
            return processElementCount;
        }
    }
}

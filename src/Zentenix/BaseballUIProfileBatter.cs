/*
 * Shows the introduction panel for the player in the current scene, either the batter coming up or
 * a substituted player, and then asks the scene layer to move on. OnStart registers two message
 * handlers that differ only in how long the panel stays up, 2.5 or 8 seconds, stored in
 * waitSeconds. Each handler stops any running coroutine and restarts the same chain.
 * CoResponseIntroduce applies the team colour and logo, then branches to CoIntroduceBatter or
 * CoIntroduceSwitchPlayer, and both end in CoIntroBatterBegin. Each path leaves at most one of the
 * pitcher, runner and fielder record roots active, and it shows or hides the two season captions
 * together.
 */
using UnityEngine;
using System.Collections;
using Zentenix.Baseball;
using System.Collections.Generic;

namespace Zentenix
{
    public class BaseballUIProfileBatter : BaseballUIMonoBehavior
    {
        /// <summary>
        /// When there are more records than this, the display switches to the second today-result
        /// group. For example, 5 at-bats use todayResult[0] and 6 use todayResult[1].
        /// </summary>
        private const int maxTodayLabels = 5;  // 今日の打撃結果は最大5打席分
        /// <summary>
        /// Copied into waitSeconds by ResponseIntroduce.
        /// </summary>
        private const float RESUMESCENE_WAIT_SECONDS = 2.5f; // レジューム条件の次のシーンに行くまでの待ち時間
        /// <summary>
        /// Copied into waitSeconds by ResponseInstruction, so an instruction scene stays on screen
        /// more than three times as long before the next scene is requested.
        /// </summary>
        private const float RESUMESCENE_WAIT_SECONDS_LONG = 8f; // レジューム条件の次のシーンに行くまでの待ち時間

        [SerializeField]
        private UILabel nameLabel;

        [SerializeField]
        private UILabel numberLabel;

        [SerializeField]
        private UILabel orderLabel;

        [SerializeField]
        private UILabel batterPositionLabel;

        [SerializeField]
        private UILabel pitcharPositionLabel;

        /// <summary>
        /// These sprites are tinted with the team colour in CoResponseIntroduce, and each keeps its
        /// own alpha.
        /// </summary>
        [SerializeField]
        private UISprite[] colorOverlay;

        [SerializeField]
        private UITexture teamLogo;

        [SerializeField]
        private UITexture playerImage;

        /// <summary>
        /// These are alternative layouts for today's results. Only indexes 0 and 1 are ever
        /// activated, and every entry is hidden before one is chosen.
        /// </summary>
        [SerializeField]
        private GameObject[] todayResult;

        /// <summary>
        /// This caption shows season totals when the batter has no at-bats today, and also for a
        /// batter substitution.
        /// </summary>
        [SerializeField]
        private GameObject seasonCaptionFirst;

        /// <summary>
        /// This caption shows season totals next to today's results.
        /// </summary>
        [SerializeField]
        private GameObject seasonCaptionSecond;

        [SerializeField]
        private float effectMargin;
        [SerializeField]
        private float effectHeight;

        private List<UILabel> todayLabels = null;

        [SerializeField]
        private GameObject pitcherRecordRoot;

        [SerializeField]
        private UILabel pitcherMatch;

        [SerializeField]
        private UILabel pitcherWin;

        [SerializeField]
        private UILabel pitcherLose;

        [SerializeField]
        private UILabel pitcherSave;

        [SerializeField]
        private UILabel pitcherERA;


        [SerializeField]
        private GameObject runnerRecordRoot;

        [SerializeField]
        private UILabel runnerSteal;


        [SerializeField]
        private GameObject fielderRecordRoot;

        [SerializeField]
        private GameObject switchingObject;



        /// <summary>
        /// This is the delay CoIntroBatterBegin waits before requesting the next scene. Each
        /// handler writes it before starting the coroutine, so the most recent message decides it.
        /// </summary>
        private float waitSeconds;

        //--------------------------------------------------------------------------------
        // 開始処理
        //--------------------------------------------------------------------------------
        protected override void OnStart()
        {

            // All result groups start hidden, and only a batter introduction with records turns
            // one on.
            foreach (var i in todayResult)
            {
                i.SetActive(false);
            }

            // Both message types run the same coroutine; only the delay differs.
            messageResponse.Add(BaseballEventMessage.MessageType.Instruction, ResponseInstruction);
            messageResponse.Add(BaseballEventMessage.MessageType.Introduce, ResponseIntroduce);
        }
        private void ResponseInstruction(BaseballEventMessage message)
        {

            // This is set before the coroutine starts, so the wait in CoIntroBatterBegin reads the
            // long value.
            waitSeconds = RESUMESCENE_WAIT_SECONDS_LONG;
            // Stopping first cancels an introduction that is still waiting, so an older one can't
            // send its next-scene message after this one starts.
            StopAllCoroutines();
            StartCoroutine(CoResponseIntroduce(message));

        }
        private void ResponseIntroduce(BaseballEventMessage message)
        {
            // This is set before the coroutine starts, so the wait in CoIntroBatterBegin reads the
            // short value.
            waitSeconds = RESUMESCENE_WAIT_SECONDS;

            // Stopping first cancels any nested coroutines of a previous introduction, including
            // its pending next-scene wait.
            StopAllCoroutines();
            StartCoroutine(CoResponseIntroduce(message));
        }
        //--------------------------------------------------------------------------------
        // 導入シーン１
        // 打者紹介
        //--------------------------------------------------------------------------------
        private IEnumerator CoResponseIntroduce(BaseballEventMessage message)
        {

            // The message carries the scene data, and the current at-bat inside it drives
            // everything below.
            BaseballSceneData sceneData = message.GetUserData<BaseballSceneData>();
            var atbatData = sceneData.CurrentAtBatData;
            BaseballTeamAppearanceData appearData = null;

            // For a substitution, pitcher and fielder changes take the appearance of the side
            // opposite TeamSide (Visitor gives home). Batter and runner changes take the same side
            // as TeamSide.
            if (atbatData.SceneType == Zentenix.Baseball.ConstBaseballScene.SceneType.Switch)
            {
                switch (atbatData.SwitchType)
                {
                    case Zentenix.Baseball.ConstBaseballScene.SwitchType.Pitcher:
                    case Zentenix.Baseball.ConstBaseballScene.SwitchType.Fielder://野手交代は考慮しなくても色を変える
                        if (atbatData.TeamSide == ConstBaseballCommon.TeamSide.Visitor)
                        {
                            appearData = BaseballPlaybackEngine.Instance.playerResources.homeAppearanceData;
                        }
                        else
                        {
                            appearData = BaseballPlaybackEngine.Instance.playerResources.visitorAppearanceData;
                        }
                        break;
                    case Zentenix.Baseball.ConstBaseballScene.SwitchType.Batter:
                    case Zentenix.Baseball.ConstBaseballScene.SwitchType.Runner:
                        if (atbatData.TeamSide == ConstBaseballCommon.TeamSide.Visitor)
                        {
                            appearData = BaseballPlaybackEngine.Instance.playerResources.visitorAppearanceData;
                        }
                        else
                        {
                            appearData = BaseballPlaybackEngine.Instance.playerResources.homeAppearanceData;
                        }
                        break;
                }
            }
            else
            {
                // For an ordinary at-bat, the appearance follows TeamSide directly.
                if (atbatData.TeamSide == ConstBaseballCommon.TeamSide.Visitor)
                {
                    appearData = BaseballPlaybackEngine.Instance.playerResources.visitorAppearanceData;
                }
                else
                {
                    appearData = BaseballPlaybackEngine.Instance.playerResources.homeAppearanceData;
                }
            }

            // appearData stays null for a switch type not listed above, and the colours and logo
            // from the previous introduction then remain.
            if (appearData != null)
            {
                foreach (var s in colorOverlay)
                {
                    Color bgColor = s.color;
                    // Only RGB is taken from the team colour, so each overlay sprite keeps its own
                    // transparency.
                    s.color = new Color(appearData.UITeamColor.r, appearData.UITeamColor.g, appearData.UITeamColor.b, bgColor.a);
                }

                // The 64-size logo material is used here.
                teamLogo.material = appearData.TeamLogo64Material;
            }


            if (atbatData.SceneType == Zentenix.Baseball.ConstBaseballScene.SceneType.Switch)
            {

                // Yielding on the nested coroutine keeps it on this behaviour, so
                // StopAllCoroutines in either handler cancels the whole introduction.
                yield return StartCoroutine(CoIntroduceSwitchPlayer(atbatData));
            }
            else
            {

                yield return StartCoroutine(CoIntroduceBatter(sceneData, atbatData));
            }



        }

        /// <summary>
        /// Fills the batter view in order. It first sets name, number and image, waiting for the
        /// image load. It then sets position and order, then either today's results or the season
        /// totals, and finally waits and requests the next scene.
        /// </summary>
        private IEnumerator CoIntroduceBatter(BaseballSceneData sceneData, BaseballSceneAtBatData atbatData)
        {
            
            BaseballScenePlayerData playerData = atbatData.Batter;

            // 名前、背番号、画像を設定
            yield return StartCoroutine(CoSetBasicInfo(playerData));

            //順番と打順の記述
            ConstBaseballCommon.PosId posId = atbatData.GetPositionIdFromBattingOrder(atbatData.TeamSide, (ConstBaseballCommon.BattingOrder)(atbatData.BattingOrderNo + 1));
            // BattingOrderNo is zero-based. For example, 0 is looked up as BattingOrder 1 and
            // shown as "1" followed by the order suffix text.
            SetBatterTotalStatsData(atbatData.batterTotalStatsData, posId, (atbatData.BattingOrderNo + 1).ToString());
            //自分の打席中の打撃結果を今日の成績として表示する
            var Record = atbatData.TodaysBattedRecord;

            // A plain batter introduction never shows the substitution panel left over from a
            // previous switch scene.
            HideSwitchingObject();


            // With at least one at-bat today, the results fill a today-result group and the season
            // line moves to the second caption.
            if (Record.Count > 0)
            {
                foreach (var todayData in this.todayResult)
                {
                    todayData.SetActive(false);
                }
                pitcherRecordRoot.SetActive(false);
                runnerRecordRoot.SetActive(false);
                fielderRecordRoot.SetActive(false);

                // For example, 4 records use group 0 and 7 records use group 1.
                int labelindex = 0;
                if (Record.Count > maxTodayLabels)
                {
                    labelindex = 1;
                }
                todayResult[labelindex].SetActive(true);
                // Labels are filled in the order GetComponentsInChildren returns them, so the
                // child order in the group sets the at-bat order on screen.
                var Labels = todayResult[labelindex].GetComponentsInChildren<UILabel>();

                // Every label is blanked and reset to white first, so slots past today's count
                // show nothing and colours from an earlier batter don't carry over.
                for (int Loop = 0; Loop < Labels.Length; ++Loop)
                {
                    Labels[Loop].text = " ";
                    Labels[Loop].color = Color.white;
                }

                for (int Loop = 0; Loop < Record.Count; ++Loop)
                {
                    // Records beyond the number of labels in the chosen group are not shown.
                    if (Loop < Labels.Length)
                    {
                        // Each record's own scene is looked up, so the name describes that
                        // particular at-bat rather than the current one.
                        Labels[Loop].text = BaseballSceneQuery.GetBattedName(sceneData.GetAtBatData(Record[Loop].sceneId), Record[Loop]);

                        // Only hits are coloured, and every other result type stays white.
                        switch (Record[Loop].result.m_battedResultType)
                        {
                            case Zentenix.ConstBaseballCommon.BattedResultType.Hit:
                                // More than 3 total bases, meaning a home run, is shown in red,
                                // while any other hit is shown in orange.
                                if (Record[Loop].result.m_battedTotalBases > 3)
                                {
                                    Labels[Loop].color = Color.red;
                                }
                                else
                                {
                                    Labels[Loop].color = new Color(1.0f, 0.6f, 0.0f, 1.0f);
                                }
                                break;
                        }
                    }
                }

                ShowSeasonCaption(seasonCaptionSecond, atbatData.batterTotalStatsData);
                HideSeasonCaption(seasonCaptionFirst);
            }
            else//この試合の打席のデータがなかったら、今シーズンの成績を表示する
            {
                ShowSeasonCaption(seasonCaptionFirst, atbatData.batterTotalStatsData);
                HideSeasonCaption(seasonCaptionSecond);

                foreach (var todayData in this.todayResult)
                {
                    todayData.SetActive(false);
                }
                pitcherRecordRoot.SetActive(false);
                runnerRecordRoot.SetActive(false);
                fielderRecordRoot.SetActive(false);
            }

            // シーン導入：打者開始
            yield return StartCoroutine(CoIntroBatterBegin(atbatData));



        }
        /// <summary>
        /// Waits waitSeconds and then sends the next-scene message on the Scene layer. Both
        /// introduction paths advance only through here, so a stopped coroutine never advances the
        /// scene.
        /// </summary>
        private IEnumerator CoIntroBatterBegin(BaseballSceneAtBatData data)
        {
            yield return new WaitForSeconds(waitSeconds);
            //シーンを終了

            BaseballMessageManager.Instance.SendEventMessage(BaseballMessageManager.Layer.Scene, new BaseballNextSceneEventMessage(data));
        }

        /// <summary>
        /// Activates the caption and its three labels, then writes the batting average, home runs
        /// and runs batted in. It looks up children by name, so every caption passed in needs the
        /// three Label_Season_Result children.
        /// </summary>
        private void ShowSeasonCaption(GameObject caption, BaseballSceneStatsData data)
        {

            caption.SetActive(true);

            UILabel AVGLabel = caption.FindChild("Label_Season_Result_AVG").GetComponent<UILabel>();
            UILabel HRLabel = caption.FindChild("Label_Season_Result_HR").GetComponent<UILabel>();
            UILabel RBILabel = caption.FindChild("Label_Season_Result_RBI").GetComponent<UILabel>();
            AVGLabel.gameObject.SetActive(true);
            HRLabel.gameObject.SetActive(true);
            RBILabel.gameObject.SetActive(true);

            int hr = data.getStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_HR);
            int rbi = data.getStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_RBI);
            int hit = data.getStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_HIT);
            int ab = data.getStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_AB);

            // The average text is built by GameScoreUtility from at-bats and hits.
            AVGLabel.text = GameScoreUtility.GetAVGText(ab, hit);
            HRLabel.text = hr.ToString();
            RBILabel.text = rbi.ToString();

            // The Season_Result child is optional and is toggled only when it exists.
            var season = caption.FindChild("Season_Result");
            if (season != null)
            {
                season.SetActive(true);
            }
        }

        /// <summary>
        /// Does the reverse of ShowSeasonCaption: it turns off the three labels and the optional
        /// Season_Result child, then the caption itself.
        /// </summary>
        private void HideSeasonCaption(GameObject caption)
        {

            UILabel AVGLabel = caption.FindChild("Label_Season_Result_AVG").GetComponent<UILabel>();
            UILabel HRLabel = caption.FindChild("Label_Season_Result_HR").GetComponent<UILabel>();
            UILabel RBILabel = caption.FindChild("Label_Season_Result_RBI").GetComponent<UILabel>();
            AVGLabel.gameObject.SetActive(false);
            HRLabel.gameObject.SetActive(false);
            RBILabel.gameObject.SetActive(false);



            var season = caption.FindChild("Season_Result");
            if (season != null)
            {
                season.SetActive(false);
            }
            caption.SetActive(false);





        }

        /// <summary>
        /// Maps a fielding position to the matching roster type, and PosId.FielderNum maps to Dh.
        /// Any other value returns RosterType.None.
        /// </summary>
        private Zentenix.ConstBaseballCommon.RosterType GetRostreType(Zentenix.ConstBaseballCommon.PosId posId)
        {

            switch (posId)
            {
                case Zentenix.ConstBaseballCommon.PosId.Catcher:
                    return Zentenix.ConstBaseballCommon.RosterType.Catcher;
                case Zentenix.ConstBaseballCommon.PosId.First:
                    return Zentenix.ConstBaseballCommon.RosterType.First;
                case Zentenix.ConstBaseballCommon.PosId.Second:
                    return Zentenix.ConstBaseballCommon.RosterType.Second;
                case Zentenix.ConstBaseballCommon.PosId.Third:
                    return Zentenix.ConstBaseballCommon.RosterType.Third;
                case Zentenix.ConstBaseballCommon.PosId.Shortstop:
                    return Zentenix.ConstBaseballCommon.RosterType.Shortstop;
                case Zentenix.ConstBaseballCommon.PosId.Left:
                    return Zentenix.ConstBaseballCommon.RosterType.Left;
                case Zentenix.ConstBaseballCommon.PosId.Center:
                    return Zentenix.ConstBaseballCommon.RosterType.Center;
                case Zentenix.ConstBaseballCommon.PosId.Right:
                    return Zentenix.ConstBaseballCommon.RosterType.Right;
                case Zentenix.ConstBaseballCommon.PosId.FielderNum:
                    return Zentenix.ConstBaseballCommon.RosterType.Dh;
            }
            return Zentenix.ConstBaseballCommon.RosterType.None;
        }


        /// <summary>
        /// Shows the outgoing player on the substitution panel, then fills the record area that
        /// matches the switch type. It then sets the incoming player's name, number and image, and
        /// finally waits and requests the next scene.
        /// </summary>
        private IEnumerator CoIntroduceSwitchPlayer(BaseballSceneAtBatData atbatData)
        {


            BaseballScenePlayerData switchCurrentPlayer = atbatData.SwitchPlayer;
            // The outgoing player fills the substitution panel, and its image load finishes before
            // the main labels are touched.
            yield return StartCoroutine(CoShowSwitchingObject(atbatData, atbatData.SwitchPlayerFrom));

            foreach (var obj in todayResult)
            {
                obj.SetActive(false);
            }

            // This default comes from the position being taken, and the pitcher and runner
            // branches replace it.
            ConstBaseballCommon.RosterType rosterType = GetRostreType(atbatData.SwitchPlayerPosId);
            // The order shown is one-based, so a SwitchBattingOrder of 2 is shown as "3".
            string batterOrderNo = (atbatData.SwitchBattingOrder + 1).ToString();

            if (atbatData.SwitchType == Zentenix.Baseball.ConstBaseballScene.SwitchType.Pitcher)
            {
                // For a pitcher change, the roster type is a direct cast of switchToPlayerIndex,
                // and the order text is empty.
                rosterType = (ConstBaseballCommon.RosterType)(atbatData.switchToPlayerIndex);
                batterOrderNo = string.Empty;
                HideSeasonCaption(seasonCaptionFirst);
                HideSeasonCaption(seasonCaptionSecond);
                pitcherRecordRoot.SetActive(true);
                runnerRecordRoot.SetActive(false);
                fielderRecordRoot.SetActive(false);
                //pitcher
                SetPitcherTotalStatsData(atbatData.pitcherTotalStatsData, rosterType, batterOrderNo);
            }
            else if (atbatData.SwitchType == Zentenix.Baseball.ConstBaseballScene.SwitchType.Runner)
            {
                // For a runner change, the roster type is a direct cast of switchFromPlayerIndex,
                // and only the runner root is shown. It gets the stolen-base count.
                rosterType = (ConstBaseballCommon.RosterType)(atbatData.switchFromPlayerIndex);
                HideSeasonCaption(seasonCaptionFirst);
                HideSeasonCaption(seasonCaptionSecond);
                pitcherRecordRoot.SetActive(false);
                runnerRecordRoot.SetActive(true);
                fielderRecordRoot.SetActive(false);
                //runner
                SetRunnerTotalStatsData(atbatData.batterTotalStatsData, rosterType, batterOrderNo);
            }
            else if (atbatData.SwitchType == Zentenix.Baseball.ConstBaseballScene.SwitchType.Batter)
            {
                // A batter change looks up the position by the current BattingOrderNo, as
                // CoIntroduceBatter does, and shows season totals in the first caption instead of
                // today's results.
                ConstBaseballCommon.PosId posId = atbatData.GetPositionIdFromBattingOrder(atbatData.TeamSide, (ConstBaseballCommon.BattingOrder)(atbatData.BattingOrderNo + 1));
                HideSeasonCaption(seasonCaptionFirst);
                HideSeasonCaption(seasonCaptionSecond);
                pitcherRecordRoot.SetActive(false);
                runnerRecordRoot.SetActive(false);
                fielderRecordRoot.SetActive(false);
                SetBatterTotalStatsData(atbatData.batterTotalStatsData, posId, batterOrderNo);
                ShowSeasonCaption(seasonCaptionFirst, atbatData.batterTotalStatsData);
            }
            else if (atbatData.SwitchType == Zentenix.Baseball.ConstBaseballScene.SwitchType.Fielder)
            {

                // A fielder change keeps the roster type from SwitchPlayerPosId and shows the
                // fielder record root.
                HideSeasonCaption(seasonCaptionFirst);
                HideSeasonCaption(seasonCaptionSecond);
                pitcherRecordRoot.SetActive(false);
                runnerRecordRoot.SetActive(false);
                fielderRecordRoot.SetActive(true);

                SetFielderTotalStatsData(atbatData.batterTotalStatsData, rosterType, batterOrderNo);
            }


            // 名前、背番号、画像を設定
            yield return StartCoroutine(CoSetBasicInfo(switchCurrentPlayer));


             
            // All switch types end here, so the wait starts only after both image loads have
            // finished.
            yield return StartCoroutine(CoIntroBatterBegin(atbatData));

        }

        /// <summary>
        /// Activates the substitution panel and fills its own name, number and image children with
        /// the given player. If no PlayerSpec is found, the panel is still shown with whatever it
        /// held before.
        /// </summary>
        private IEnumerator CoShowSwitchingObject(BaseballSceneAtBatData data, BaseballScenePlayerData playerData)
        {

            switchingObject.SetActive(true);

            PlayerSpec playerSpec = BaseballPlayerSpecProxy.GetPlayerSpec(playerData.PersonalInfo);

            if (playerSpec != null)
            {
                // 名前、背番号
                UILabel playerName = switchingObject.FindChild("Label_Name").GetComponent<UILabel>();
                UILabel playerNumber = switchingObject.FindChild("Label_Number").GetComponent<UILabel>();
                // This local shadows the playerImage field, so this loads the panel's texture
                // rather than the main one.
                UITexture playerImage = switchingObject.FindChild("Player_Image").GetComponent<UITexture>();

                bool IsMyself = playerData.PersonalInfo.IsMyself;

                playerName.text = playerSpec.GetFullName(IsMyself);
                playerNumber.text = playerSpec.GetBackNumber(IsMyself);

                // The texture stays disabled until CoLoadPlayerMiddleImage finishes and is enabled
                // again once the load coroutine returns.
                playerImage.enabled = false;
                yield return StartCoroutine(CoLoadPlayerMiddleImage(playerSpec, IsMyself, playerImage));
                playerImage.enabled = true;

            }


        }

        /// <summary>
        /// Only the plain batter path calls this, and the switch path leaves the panel active.
        /// </summary>
        private void HideSwitchingObject()
        {
            switchingObject.SetActive(false);
        }


        /// <summary>
        /// Writes the player's name and back number into the main labels and loads the middle
        /// image, passing IsMyself to each lookup. With no PlayerSpec, nothing on the panel
        /// changes.
        /// </summary>
        private IEnumerator CoSetBasicInfo(BaseballScenePlayerData playerData)
        {
            PlayerSpec playerSpec = BaseballPlayerSpecProxy.GetPlayerSpec(playerData.PersonalInfo);

            if (playerSpec != null)
            {
                bool IsMyself = playerData.PersonalInfo.IsMyself;

                // 名前、背番号
                nameLabel.text = playerSpec.GetFullName(IsMyself);
                numberLabel.text = playerSpec.GetBackNumber(IsMyself);

                // The main texture is disabled during the load and enabled once the coroutine
                // returns.
                playerImage.enabled = false;
                yield return StartCoroutine(CoLoadPlayerMiddleImage(playerSpec, IsMyself, playerImage));
                playerImage.enabled = true;
            }

        }

        /// <summary>
        /// Shows the batter position label, hides the pitcher one, and writes the position name and
        /// the order number with its suffix. This overload takes a RosterType.
        /// </summary>
        private void SetBatterTotalStatsData(BaseballSceneStatsData data, ConstBaseballCommon.RosterType rosterType, string orderNo)
        {
            pitcharPositionLabel.gameObject.SetActive(false);
            batterPositionLabel.gameObject.SetActive(true);
            batterPositionLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetPositionName(rosterType);
            orderLabel.text = orderNo + MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.PENNANT_ORDER_NUMBER);

        }

        /// <summary>
        /// This PosId overload is the one both batter paths call, and it writes the same labels.
        /// </summary>
        private void SetBatterTotalStatsData(BaseballSceneStatsData data, ConstBaseballCommon.PosId posId, string orderNo)
        {
            pitcharPositionLabel.gameObject.SetActive(false);
            batterPositionLabel.gameObject.SetActive(true);
            batterPositionLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetPositionName(posId);
            orderLabel.text = orderNo + MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.PENNANT_ORDER_NUMBER);
        }

        /// <summary>
        /// Does the same as the batter version and also writes the stolen-base count into
        /// runnerSteal.
        /// </summary>
        private void SetRunnerTotalStatsData(BaseballSceneStatsData data, ConstBaseballCommon.RosterType rosterType, string orderNo)
        {
            pitcharPositionLabel.gameObject.SetActive(false);
            batterPositionLabel.gameObject.SetActive(true);
            batterPositionLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetPositionName(rosterType);
            orderLabel.text = orderNo + MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.PENNANT_ORDER_NUMBER);
            runnerSteal.text = data.getStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_SB).ToString();
        }

        /// <summary>
        /// Fills the fielder record root by child name. It writes the PA stat into the game label,
        /// the average from at-bats and hits, home runs, hits and stolen bases.
        /// </summary>
        private void SetFielderTotalStatsData(BaseballSceneStatsData data, ConstBaseballCommon.RosterType rosterType, string orderNo)
        {
            pitcharPositionLabel.gameObject.SetActive(false);
            batterPositionLabel.gameObject.SetActive(true);
            batterPositionLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetPositionName(rosterType);
            orderLabel.text = orderNo + MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.PENNANT_ORDER_NUMBER);

            UILabel SeasonGame = fielderRecordRoot.FindChild("Label_Season_Game").GetComponent<UILabel>();
            UILabel SeasonAverage = fielderRecordRoot.FindChild("Label_Season_Average").GetComponent<UILabel>();
            UILabel SeasonResultHomerun = fielderRecordRoot.FindChild("Label_Season_Result_Homerun").GetComponent<UILabel>();
            UILabel SeasonResultHit = fielderRecordRoot.FindChild("Label_Season_Result_Hit").GetComponent<UILabel>();
            UILabel SeasonResultSteal = fielderRecordRoot.FindChild("Label_Season_Result_Steal").GetComponent<UILabel>();

            int hit = data.getStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_HIT);
            int ab = data.getStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_AB);


            SeasonGame.text = data.getStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_PA).ToString();
            SeasonAverage.text = GameScoreUtility.GetAVGText(ab, hit);
            SeasonResultHomerun.text = data.getStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_HR).ToString();
            SeasonResultHit.text = hit.ToString();
            SeasonResultSteal.text = data.getStats(BaseballSceneStatsData.StatsId.STATS_ID_BATTING_SB).ToString();
           

        }

        /// <summary>
        /// Writes games, wins, losses, saves and ERA into the pitcher labels, then shows the
        /// pitcher position label instead of the batter one and empties the order label.
        /// </summary>
        private void SetPitcherTotalStatsData(BaseballSceneStatsData data, ConstBaseballCommon.RosterType rosterType, string orderNo)
        {




            int match = data.getStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_GAME);
            int win = data.getStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_WIN);
            int lose = data.getStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_LOSE);
            int save = data.getStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_SAVE);
            int game = data.getStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_GAME);
            int earned_run = data.getStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_ER);
            int @out = data.getStats(BaseballSceneStatsData.StatsId.STATS_ID_PITCHING_OUT);

            pitcherMatch.text = match.ToString();
            pitcherWin.text = win.ToString();
            pitcherLose.text = lose.ToString();
            pitcherSave.text = save.ToString();
            // The ERA text is built by GameScoreUtility from earned runs, outs recorded and games.
            pitcherERA.text = GameScoreUtility.GetERAText(earned_run, @out, game);



            pitcharPositionLabel.gameObject.SetActive(true);
            batterPositionLabel.gameObject.SetActive(false);
            pitcharPositionLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetPositionName(rosterType);
            orderLabel.text = string.Empty;

        }

    }
}

/*
 * Drives one row of a game result list. It first fills the row in a schedule state (schedule text
 * shown, score and result marks hidden) through SetResultListDataNew or
 * SetResultListPennantDataNew. ChangeVisibleScoreNew then reveals the score, the win, lose or draw
 * mark and the medal, plays a sound, and posts a read cue once. It also stores a topic code, which
 * ChangeGameResult turns into a label, while the ChangeSuccessive coroutine reacts to winning
 * streaks. Fields such as enemyTeamId, enemyName, medalDisplay, Winning, TeamSuccessive and Change
 * carry state between these calls, so a Set method must run before the reveal, and the reveal
 * before the topic and streak steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.Result;

namespace Zentenix
{
    public class ResultListValues : MonoBehaviourExtends
    {
        /// <summary>
        /// Inspector-assigned references to the row's child objects and labels, shared by every
        /// method of the row.
        /// </summary>
        [Serializable]
        public class GameResultValues
        {
            // ControllForObjectに参照しているので順番を忘れずに
            public GameObject NormalObject;             //ゲームが試合全部
            public GameObject YetObject;                    //試合がまだの場合

            /// <summary>
            /// Receives the game number text; its wildcard is filled from the game count in the Set
            /// methods.
            /// </summary>
            public PropertyReference GameCount;

            public PropertyReference GameCountPosition;

            public PropertyReference PlaceHome;          //ホーム
            public PropertyReference PlaceVisitor;       //ビジター

            public PropertyReference ResultWin;          //WIN
            public PropertyReference ResultLose;         //LOSE
            public PropertyReference ResultDraw;         //DRAW

            public GameObject GameSchedule;                  //試合予定

            public GameObject GameScore;                 //スコア

            public GameObject OwnScore;                  //自分チームのスコア

            public UISprite EnemyTeamLogo;             //敵チームのロゴ

            public GameObject TeamLogoPlace;

            public GameObject EnemyTeamName;          //敵チーム(NGUIで)

            public GameObject EnemyScore;            //敵チームのスコア

            /// <summary>
            /// Its target object is the check mark that the Set methods and Selected show or hide.
            /// </summary>
            public PropertyReference IsChecked;          //球団の当番であるか

            public UISprite SelectedSprite;            //制限付き選択の際に表示されるスプライト

            public GameObject ResultObject;       //結果

            public GameObject PlaceObject;            //球場

            public GameObject TopicObject;         //連勝、連敗を知らせるトピック的なもの
            public UILabel TopicLabel;

            /// <summary>
            /// If these medal references are not assigned in the inspector, they are looked up by
            /// child name in Start and again in both Set methods.
            /// </summary>
            public GameObject PennantMedalObject;
            public UILabel PennantMedalLabel;
        }

        public GameResultValues resultValues;

        public long gameId;                       //試合データについているID

        public string gameSchedule = " ";         //試合予定日

        /// <summary>
        /// While true, Selected returns at once. SetResultListDataNew copies rl.IsChecked into it,
        /// and SetResultListPennantDataNew always sets it to true.
        /// </summary>
        public bool CheckedFlag;                  //球団の当番フラグ(変更不可)

        /// <summary>
        /// Flipped on each Selected call for unchecked rows; the check mark is shown exactly when
        /// it is false.
        /// </summary>
        public bool SelectedFlag;                //制限付きボタンの際に使用されるフラグ

        /// <summary>
        /// When true, the Set methods leave the check mark's visibility untouched.
        /// </summary>
        public bool fanClubType;                 //ファンクラブ当番かどうかを表す

        /// <summary>
        /// Makes ChangeVisibleScoreNew post the read cue only the first time it runs on this
        /// instance.
        /// </summary>
        private bool IsChecked;                  //チェック済みフラグ
        private long enemyTeamId;
        private string enemyName = string.Empty;

        /// <summary>
        /// Only ever set to true, by a win in ChangeVisibleScoreNew; ChangeSuccessive exits unless
        /// it is set.
        /// </summary>
        private bool Winning;
        /// <summary>
        /// The main team's streak count, copied from the home or visitor side in
        /// ChangeVisibleScoreNew.
        /// </summary>
        private int TeamSuccessive;
        /// <summary>
        /// Computed by the Set methods and applied to the medal object only when
        /// ChangeVisibleScoreNew runs.
        /// </summary>
        private bool medalDisplay;

        /// <summary>
        /// The topic code to show; -1 means none, and ChangeGameResult ignores values of 0 or
        /// below.
        /// </summary>
        public int Change = -1;
        /// <summary>
        /// Maps a topic code to the text id shown on the topic label. Code 8 also needs the streak
        /// count placed in a wildcard first, and code 0 is filtered out before any lookup.
        /// </summary>
        private Dictionary<int, string> ResultInfoDicitonary = new Dictionary<int, string>
        {
            { 0, " "},
            { 1, TextId.PENNANT_WINNING},
            { 2, TextId.PENNANT_ON_MAGIC},
            { 3, TextId.PENNANT_PERFECT_GAME},
            { 4, TextId.PENNANT_NOHIT_NORUN },
            { 5,TextId.PENNANT_UPDATE_RECORD },
            { 6,TextId.PENNANT_GRAB_FIRST},
            { 7,TextId.PENNANT_UP_BORDER },
            { 8,TextId.PENNANT_SUCCESSIVE},

        };

        /// <summary>
        /// Resolves the medal object and medal label by child name; the label lookup runs a second
        /// time to fetch its UILabel.
        /// </summary>
        private void Start()
        {
            // This assignment replaces any inspector value with the lookup result, even when the
            // lookup finds nothing.
            resultValues.PennantMedalObject = UnityExtention.FindChild(gameObject, "Pennant_Medal", true);
            if (UnityExtention.FindChild(gameObject, "Label_Pennant_Meda_Count", true) != null)
            {
                resultValues.PennantMedalLabel = UnityExtention.FindChild(gameObject, "Label_Pennant_Meda_Count", true).GetComponent<UILabel>();
            }
        }

        void OnDestroy()
        {
        }

        /// <summary>
        /// リザルトパネルに設定
        /// </summary>
        /// <param name="rl"></param>
        public virtual void SetResultListDataNew(GameResultList rl)
        {
            // The id is kept for the read cue and for ChangeInvisible's zero check.
            gameId = rl.gameId;     //試合データについているId
            gameSchedule = rl.gameSchedule;

            // Registers the game count for the wildcard in the game number text used just below.
            SetWildCard(TextWildCard.PREV_RESULT_WC0, rl.gameCount);

            if (!fanClubType)
            {
                NGUITools.SetActive(resultValues.IsChecked.target.gameObject, rl.IsChecked);  //球団の当番である場合はチェックを表示
            }
            CheckedFlag = rl.IsChecked;	//球団の当番である場合はチェックフラグ真(変更不可)

            // Series 0 and 2 show only the game number. Series 1 adds a climax prefix for rounds 1
            // to 3, with a newline before the number. Series 3 adds a strengthening prefix. Any
            // other series, or a series 1 round outside 1 to 3, leaves GameCount as it was.
            if (rl.gameSeries == 0)
            {
                resultValues.GameCount.Set(GetText(TextId.PENNANT_GAME_NUMBER_WC));
            }
            else if (rl.gameSeries == 1)
            {

                if (rl.round == 1)
                {
                    resultValues.GameCount.Set(GetText(TextId.PENNANT_CLIMAX_BEELINE) + " " + GetText(TextId.PENNANT_FIRST) + "\n" + GetText(TextId.PENNANT_GAME_NUMBER_WC));
                }
                else if (rl.round == 2)
                {
                    resultValues.GameCount.Set(GetText(TextId.PENNANT_CLIMAX_BEELINE) + " " + GetText(TextId.PENNANT_SECOND) + "\n" + GetText(TextId.PENNANT_GAME_NUMBER_WC));
                }
                else if (rl.round == 3)
                {
                    resultValues.GameCount.Set(GetText(TextId.PENNANT_CLIMAX_BEELINE) + " " + GetText(TextId.PENNANT_THIRD) + "\n" + GetText(TextId.PENNANT_GAME_NUMBER_WC));
                }
            }
            else if (rl.gameSeries == 2)
            {
                resultValues.GameCount.Set(GetText(TextId.PENNANT_GAME_NUMBER_WC));
            }
            else if (rl.gameSeries == 3)
            {
                resultValues.GameCount.Set(GetText(TextId.PENNANT_STRENGTHINNING_BEELINE) + "\n" + GetText(TextId.PENNANT_GAME_NUMBER_WC));
            }

            // Both place marks are hidden first, so that at most one is turned on. The choice
            // based on rl.place can then be overridden by the team id checks that follow.
            NGUITools.SetActive(resultValues.PlaceHome.target.gameObject, false);
            NGUITools.SetActive(resultValues.PlaceVisitor.target.gameObject, false);

            if (rl.place == ResultStudiumType.Home)
            {
                NGUITools.SetActive(resultValues.PlaceHome.target.gameObject, true);
            }
            else if (rl.place == ResultStudiumType.Visitor)
            {
                NGUITools.SetActive(resultValues.PlaceVisitor.target.gameObject, true);
            }

            // If the main team is home, the home mark is forced on and the visitor is the
            // opponent. For example, with homeTeamId 5, mainTeamId 5 and scores 3 to 1, the enemy
            // label gets the visitor score 1 and the own label gets 3. If neither team id matches,
            // the opponent data and scores keep their previous values and the row is not activated
            // here.
            if (rl.homeTeamId == rl.mainTeamId)
            {
                NGUITools.SetActive(resultValues.PlaceVisitor.target.gameObject, false);
                NGUITools.SetActive(resultValues.PlaceHome.target.gameObject, true);

                if (resultValues.EnemyTeamName != null)
                {
                    var teamNameLabel = resultValues.EnemyTeamName.GetComponent<UILabel>();

                    if (resultValues.TeamLogoPlace != null)
                    {
                        MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(resultValues.TeamLogoPlace.GetComponent<UIWidget>(), rl.visitorTeamLogo);
                    }
                    
                    // The [u] and [/u] markers are NGUI label markup that underlines the
                    // opponent's name.
                    teamNameLabel.text = "[u]" + rl.visitorTeamName + "[/u]";

                    enemyTeamId = rl.visitorTeamId;
                    enemyName = rl.visitorTeamName;
                }

                // The scores are written while the score object is still hidden;
                // ChangeVisibleScoreNew shows it.
                resultValues.EnemyScore.transform.GetComponent<UILabel>().text = rl.visitorTeamScore.ToString();
                resultValues.OwnScore.transform.GetComponent<UILabel>().text = rl.homeTeamScore.ToString();

                // The row is activated before SetShiftTeamInfo, which reads the enemyName and
                // enemyTeamId just stored.
                NGUITools.SetActive(gameObject, true);
                SetShiftTeamInfo();
            }

            else if (rl.visitorTeamId == rl.mainTeamId)
            {
                NGUITools.SetActive(resultValues.PlaceHome.target.gameObject, false);
                NGUITools.SetActive(resultValues.PlaceVisitor.target.gameObject, true);

                if (resultValues.EnemyTeamName != null)
                {
                    var teamNameLabel = resultValues.EnemyTeamName.GetComponent<UILabel>();

                    teamNameLabel.text = "[u]" + rl.homeTeamName + "[/u]";

                    if (resultValues.TeamLogoPlace != null)
                    {
                        MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(resultValues.TeamLogoPlace.GetComponent<UIWidget>(), rl.homeTeamLogo);
                    }

                    enemyTeamId = rl.homeTeamId;
                    enemyName = rl.homeTeamName;
                }

                resultValues.EnemyScore.transform.GetComponent<UILabel>().text = rl.homeTeamScore.ToString();
                resultValues.OwnScore.transform.GetComponent<UILabel>().text = rl.visitorTeamScore.ToString();

                NGUITools.SetActive(gameObject, true);
                SetShiftTeamInfo();
            }

            // Puts the row in its schedule state: all result marks off, the score hidden and the
            // schedule shown.
            NGUITools.SetActive(resultValues.ResultWin.target.gameObject, false);
            NGUITools.SetActive(resultValues.ResultDraw.target.gameObject, false);
            NGUITools.SetActive(resultValues.ResultLose.target.gameObject, false);

            resultValues.GameScore.SetActive(false);

            resultValues.GameSchedule.SetActive(true);
            // The schedule label is replaced only when the string has at least 6 characters; a
            // shorter one keeps the label's previous text.
            if (rl.gameSchedule.Length >= 6)
            {
                resultValues.GameSchedule.GetComponent<UILabel>().text = rl.gameSchedule;
            }

            //勝敗がつけられない場合はトグルをオフにしておく
            if (rl.homeResultMessage == GameResultMessageType.None && rl.visitorResultMessage == GameResultMessageType.None)
            {
                // Nothing in this class sets the toggle back to enabled, so a row filled once with
                // no result keeps it disabled.
                GetComponent<UIToggle>().enabled = false;
            }

            // The selection sprite starts fully transparent.
            resultValues.SelectedSprite.alpha = 0.0f;

            // The lookups done in Start are repeated here when the fields are still null, so a Set
            // call made before Start still finds the medal parts.
            if (resultValues.PennantMedalObject == null)
            {
                resultValues.PennantMedalObject = UnityExtention.FindChild(gameObject, "Pennant_Medal", true);
            }
            if (resultValues.PennantMedalLabel == null)
            {
                if (UnityExtention.FindChild(gameObject, "Label_Pennant_Meda_Count", true) != null)
                {
                    resultValues.PennantMedalLabel = UnityExtention.FindChild(gameObject, "Label_Pennant_Meda_Count", true).GetComponent<UILabel>();
                }
            }

            // Without a medal object the method stops early, and medalDisplay keeps whatever value
            // it already had.
            if (resultValues.PennantMedalObject != null)
            {
                NGUITools.SetActive(resultValues.PennantMedalObject, false);
            }
            else
            {
                return;
            }

            // When medals are not to be displayed, medalDisplay is not recomputed.
            if (!rl.displayPennantMedal) return;

            // For example, 2 normal medals and 1 platinum medal give 3, so medalDisplay becomes
            // true. The label then shows the multiplication text followed by 3, while the object
            // stays hidden until ChangeVisibleScoreNew runs.
            var medalCount = rl.normalPennantMedal + rl.platinumPennantMedal;
            medalDisplay = medalCount > 0;

            NGUITools.SetActive(resultValues.PennantMedalObject, false);
            // The label's UILocalizeCustom is disabled before the text is written directly.
            if (resultValues.PennantMedalLabel.GetComponent<UILocalizeCustom>() != null)
            {
                resultValues.PennantMedalLabel.GetComponent<UILocalizeCustom>().enabled = false;
            }
            resultValues.PennantMedalLabel.text = GetText(TextId.COMM_MULTIPLICATION) + medalCount.ToString();
        }

        /// <summary>
        /// 月目表示状態のゲームから、その日の試合を表示状態にする
        /// </summary>
        public virtual void ChangeVisibleScoreNew(GameResultList rl, bool collective = false)
        {
            // Switches the row from its schedule state to its score state.
            resultValues.GameSchedule.SetActive(false);
            resultValues.GameScore.SetActive(true);

            // The sound id stays 0 when the main team is neither side or the result is None, and 0
            // is still passed to Play when collective is set.
            int seId = 0;

            // The result mark and sound follow the main team's side of the result: 157 for a win,
            // 159 for a loss, 158 for a draw.
            if (rl.homeTeamId == rl.mainTeamId)
            {
                TeamSuccessive = rl.homeTeamSuccessive;

                if (rl.homeResultMessage == GameResultMessageType.Win)
                {
                    // Latched for ChangeSuccessive, which runs only after a win.
                    Winning = true;
                    NGUITools.SetActive(resultValues.ResultWin.target.gameObject, true);
                    seId = 157;
                }
                else if (rl.homeResultMessage == GameResultMessageType.Lose)
                {
                    NGUITools.SetActive(resultValues.ResultLose.target.gameObject, true);
                    seId = 159;
                }
                else if (rl.homeResultMessage == GameResultMessageType.Draw)
                {
                    NGUITools.SetActive(resultValues.ResultDraw.target.gameObject, true);
                    seId = 158;
                }
            }
            else if (rl.visitorTeamId == rl.mainTeamId)
            {
                TeamSuccessive = rl.visitorTeamSuccessive;

                if (rl.visitorResultMessage == GameResultMessageType.Win)
                {
                    Winning = true;
                    NGUITools.SetActive(resultValues.ResultWin.target.gameObject, true);
                    seId = 157;
                }
                else if (rl.visitorResultMessage == GameResultMessageType.Lose)
                {
                    NGUITools.SetActive(resultValues.ResultLose.target.gameObject, true);
                    seId = 159;
                }
                else if (rl.visitorResultMessage == GameResultMessageType.Draw)
                {
                    NGUITools.SetActive(resultValues.ResultDraw.target.gameObject, true);
                    seId = 158;
                }
            }

            // medalDisplay was computed by the preceding Set call; without one it is still false
            // and the medal stays hidden.
            if (resultValues.PennantMedalObject != null)
            {
                NGUITools.SetActive(resultValues.PennantMedalObject, medalDisplay);
            }

            // The sound plays only for a collective reveal, and only when the sound handler
            // instance exists.
            if (collective && SeHandler.Instance != null)
            {
                SeHandler.Instance.Play(seId);
            }

            // The read cue for gameId is posted once per row instance, however many times the
            // score is revealed.
            if (IsChecked == false)
            {
                IsChecked = true;

                //既読にする
                PostCueNR(new GameResultCue(Cue.Category.UI, GameResultCue.Id.ConfirmedGame).With(gameId));
            }

            // Change keeps its previous value when the code is 0, when it has no text mapping,
            // when the row is not for the player's own team, or when there is no topic object. For
            // example, code 8 on the player's own row with a topic object stores 8.
            if (rl.Change == 0
                || ResultInfoDicitonary.ContainsKey(rl.Change) == false
                || rl.mainTeamId != MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId
                || resultValues.TopicObject == null)
            {
                return;
            }
            Change = rl.Change;
        }

        public void ChangeGameResult()
        {
            // Does nothing until ChangeVisibleScoreNew has stored a positive topic code.
            if (Change <= 0) { return; }

            // The topic tween is reset to its end first. If the topic is already active in the
            // hierarchy, the text is not set again.
            NGUIExtensions.ResetToEnding(resultValues.TopicObject.GetComponent<UITweener>());
            if (resultValues.TopicObject.activeInHierarchy) { return; }
            // For the streak topic, the count goes into wildcard WC15 before its text is looked
            // up.
            if (Change == 8)
            {
                SetWildCard(TextWildCard.PREV_RESULT_WC15, (TeamSuccessive.ToString()));
            }
            NGUITools.SetActive(resultValues.TopicObject, true);
            resultValues.TopicLabel.text = GetText(ResultInfoDicitonary[Change]);
        }

        /// <summary>
        /// パネルに設定 ペナント
        /// </summary>
        public void SetResultListPennantDataNew(GameResultList rl)
        {
            gameId = rl.gameId;     //試合データについているId
            gameSchedule = rl.gameSchedule;

            // Clears the logo sprite name so that no previous logo remains when the row is reused.
            if (resultValues.TeamLogoPlace != null)
            {
                resultValues.TeamLogoPlace.GetComponent<UISprite>().spriteName = string.Empty;
            }

            SetWildCard(TextWildCard.PREV_RESULT_WC0, rl.gameCount);

            if (!fanClubType)
            {
                NGUITools.SetActive(resultValues.IsChecked.target.gameObject, rl.IsChecked);  //球団の当番である場合はチェックを表示
            }
            // Always true here, so Selected ignores rows filled by this method.
            CheckedFlag = true;	//球団の当番である場合はチェックフラグ真(変更不可)

            // Series 1 separates the prefix from the game number with a space rather than a
            // newline, and every other series shows only the game number.
            if (rl.gameSeries == 1)
            {
                if (rl.round == 1)
                {
                    resultValues.GameCount.Set(GetText(TextId.PENNANT_CLIMAX_BEELINE) + " " + GetText(TextId.PENNANT_FIRST) + " " +
                                               GetText(TextId.PENNANT_GAME_NUMBER_WC));
                }
                else if (rl.round == 2)
                {
                    resultValues.GameCount.Set(GetText(TextId.PENNANT_CLIMAX_BEELINE) + " " + GetText(TextId.PENNANT_SECOND) + " " +
                                               GetText(TextId.PENNANT_GAME_NUMBER_WC));
                }
                else if (rl.round == 3)
                {
                    resultValues.GameCount.Set(GetText(TextId.PENNANT_CLIMAX_BEELINE) + " " + GetText(TextId.PENNANT_THIRD) + " " +
                                               GetText(TextId.PENNANT_GAME_NUMBER_WC));
                }

            }
            else
            {
                resultValues.GameCount.Set(GetText(TextId.PENNANT_GAME_NUMBER_WC));
            }

            NGUITools.SetActive(resultValues.PlaceHome.target.gameObject, false);
            NGUITools.SetActive(resultValues.PlaceVisitor.target.gameObject, false);

            // For CT and test match dates, the place comes from rl.stadium (1 home, 2 visitor); in
            // the CT case this applies only when the row's main team is the player's own team. For
            // other dates, rl.place chooses the mark, and an unknown place switches the row to its
            // not-yet object.
            if (rl.gameResultDateType == GameResultDateType.DateCT ||
                rl.gameResultDateType == GameResultDateType.DateTestMatch)
            {
                if (rl.gameResultDateType == GameResultDateType.DateCT &&
                    rl.mainTeamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId &&
                    rl.stadium == 1)
                {
                    NGUITools.SetActive(resultValues.PlaceHome.target.gameObject, true);
                }
                else if (rl.gameResultDateType == GameResultDateType.DateCT &&
                         rl.mainTeamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId &&
                         rl.stadium == 2)
                {
                    NGUITools.SetActive(resultValues.PlaceVisitor.target.gameObject, true);
                }

                if (rl.gameResultDateType == GameResultDateType.DateTestMatch && rl.stadium == 1)
                {
                    NGUITools.SetActive(resultValues.PlaceHome.target.gameObject, true);
                }
                else if (rl.gameResultDateType == GameResultDateType.DateTestMatch && rl.stadium == 2)
                {
                    NGUITools.SetActive(resultValues.PlaceVisitor.target.gameObject, true);
                }
            }
            else
            {
                NGUITools.SetActive(resultValues.NormalObject, true);
                NGUITools.SetActive(resultValues.YetObject, false);

                if (rl.place == ResultStudiumType.Home)
                {
                    NGUITools.SetActive(resultValues.PlaceHome.target.gameObject, true);
                }
                else if (rl.place == ResultStudiumType.Visitor)
                {
                    NGUITools.SetActive(resultValues.PlaceVisitor.target.gameObject, true);
                }
                else
                {
                    NGUITools.SetActive(resultValues.NormalObject, false);
                    NGUITools.SetActive(resultValues.YetObject, true);
                }
            }

            // In this method the place marks stay as chosen above; only the opponent name, logo
            // and scores follow the team ids.
            if (rl.homeTeamId == rl.mainTeamId)
            {
                var teamNameLabel = resultValues.EnemyTeamName.GetComponent<UILabel>();

                MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(resultValues.TeamLogoPlace.GetComponent<UIWidget>(), rl.visitorTeamLogo);

                teamNameLabel.text = "[u]" + rl.visitorTeamName + "[/u]";

                enemyTeamId = rl.visitorTeamId;
                enemyName = rl.visitorTeamName;

                resultValues.EnemyScore.transform.GetComponent<UILabel>().text = rl.visitorTeamScore.ToString();
                resultValues.OwnScore.transform.GetComponent<UILabel>().text = rl.homeTeamScore.ToString();

                NGUITools.SetActive(gameObject, true);
                SetShiftTeamInfo();
            }

            else if (rl.visitorTeamId == rl.mainTeamId)
            {
                var teamNameLabel = resultValues.EnemyTeamName.GetComponent<UILabel>();

                teamNameLabel.text = "[u]" + rl.homeTeamName + "[/u]";

                enemyTeamId = rl.homeTeamId;
                enemyName = rl.homeTeamName;

                MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(resultValues.TeamLogoPlace.GetComponent<UIWidget>(), rl.homeTeamLogo);

                resultValues.EnemyScore.transform.GetComponent<UILabel>().text = rl.homeTeamScore.ToString();
                resultValues.OwnScore.transform.GetComponent<UILabel>().text = rl.visitorTeamScore.ToString();

                NGUITools.SetActive(gameObject, true);
                SetShiftTeamInfo();
            }

            else
            {
                // When neither team is the main team, the opponent name is hidden and the row
                // shows its not-yet object.
                resultValues.EnemyTeamName.SetActive(false);
                NGUITools.SetActive(resultValues.NormalObject, false);
                NGUITools.SetActive(resultValues.YetObject, true);
            }

            // As in SetResultListDataNew, the schedule text is replaced only when it has at least
            // 6 characters.
            if (rl.gameSchedule.Length >= 6)
            {
                resultValues.GameSchedule.GetComponent<UILabel>().text = rl.gameSchedule;
            }

            NGUITools.SetActive(resultValues.ResultWin.target.gameObject, false);
            NGUITools.SetActive(resultValues.ResultDraw.target.gameObject, false);
            NGUITools.SetActive(resultValues.ResultLose.target.gameObject, false);

            resultValues.GameScore.SetActive(false);

            resultValues.GameSchedule.SetActive(true);

            //勝敗がつけられない場合はトグルをオフにしておく
            if (rl.homeResultMessage == GameResultMessageType.None &&
                rl.visitorResultMessage == GameResultMessageType.None)
            {
                GetComponent<UIToggle>().enabled = false;
            }

            resultValues.SelectedSprite.alpha = 0.0f;

            if (resultValues.PennantMedalObject == null)
            {
                resultValues.PennantMedalObject = UnityExtention.FindChild(gameObject, "Pennant_Medal", true);
            }
            if (resultValues.PennantMedalLabel == null)
            {
                if (UnityExtention.FindChild(gameObject, "Label_Pennant_Meda_Count", true) != null)
                {
                    resultValues.PennantMedalLabel = UnityExtention.FindChild(gameObject, "Label_Pennant_Meda_Count", true).GetComponent<UILabel>();
                }
            }
            // Localization is turned off for the medal label here even when medals end up not
            // being displayed.
            if (resultValues.PennantMedalLabel != null)
            {
                if (resultValues.PennantMedalLabel.GetComponent<UILocalizeCustom>() != null)
                {
                    resultValues.PennantMedalLabel.GetComponent<UILocalizeCustom>().enabled = false;
                }
            }

            if (resultValues.PennantMedalObject != null)
            {
                NGUITools.SetActive(resultValues.PennantMedalObject, false);
            }
            else
            {
                return;
            }

            if (!rl.displayPennantMedal) return;

            var medalCount = rl.normalPennantMedal + rl.platinumPennantMedal;
            medalDisplay = medalCount > 0;

            NGUITools.SetActive(resultValues.PennantMedalObject, false);
            if (resultValues.PennantMedalLabel.GetComponent<UILocalizeCustom>() != null)
            {
                resultValues.PennantMedalLabel.GetComponent<UILocalizeCustom>().enabled = false;
            }
            
            // Unlike the other Set method, the count goes into wildcard WC642 and the label takes
            // the medal count text, rather than a joined string.
            SetWildCard(TextWildCard.PENNANT_WC642, medalCount.ToString());
            resultValues.PennantMedalLabel.text = GetText(TextId.PENNANT_MEDAL_GET_COUNT);
        }

        /// <summary>
        /// Coroutine that acts only after a win with a streak of exactly 3, 5, 10, 15 or 20. For
        /// example, with a streak of 10 it waits 2 seconds, hides the WIN mark and stores the count
        /// converted by ConvertToEm in wildcard WC15. Winning and TeamSuccessive must already be
        /// set by ChangeVisibleScoreNew.
        /// </summary>
        public IEnumerator ChangeSuccessive()
        {
            if (Winning == false) yield break;
            if (TeamSuccessive != 3 &&
                TeamSuccessive != 5 &&
                TeamSuccessive != 10 &&
                TeamSuccessive != 15 &&
                TeamSuccessive != 20)
            {
                yield break;
            }

            yield return new WaitForSeconds(2.0f);

            NGUITools.SetActive(resultValues.ResultWin.target.gameObject, false);
            SetWildCard(TextWildCard.PREV_RESULT_WC15, StringConversion.ConvertToEm(TeamSuccessive.ToString()));
        }

        /// <summary>
        /// 選択されたときに呼ばれるメソッド(Toggle)
        /// </summary>
        public void Selected()
        {
            // Checked rows cannot be selected. For other rows, the first call sets SelectedFlag
            // and hides the check mark, and the next call reverses both.
            if (CheckedFlag == true)
            {
                return;
            }
            else
            {
                if (SelectedFlag == false)
                {
                    SelectedFlag = true;
                    NGUITools.SetActive(resultValues.IsChecked.target.gameObject, false);
                }
                else
                {
                    SelectedFlag = false;
                    NGUITools.SetActive(resultValues.IsChecked.target.gameObject, true);
                }
            }
        }

        /// <summary>
        /// 稀に試合が無いものが出現する際(試合が無い場合はgamaIdが0となっている)にに使うメソッド
        /// 通信だと判定が出来ないため、残念ながらこのような制御
        /// </summary>
        public void ChangeInvisible()
        {
            // The toggle component is destroyed only for a gameId of 0, but the row switches to
            // its not-yet object in every case.
            if (gameId == 0)
            {
                UIToggle toggle = GetComponent<UIToggle>();
                if (toggle != null)
                {
                    Destroy(toggle);
                }
            }
            NGUITools.SetActive(resultValues.YetObject, true);
            NGUITools.SetActive(resultValues.NormalObject, false);
        }

        /// <summary>
        /// パネルを開いたときに実行されるメソッド
        /// </summary>
        public void ChangeVisible()
        {
            // Reverses ChangeInvisible's object switch; a toggle already destroyed there is not
            // restored.
            NGUITools.SetActive(resultValues.YetObject, false);
            NGUITools.SetActive(resultValues.NormalObject, true);
        }

        /// <summary>
        /// 対戦相手のチーム情報をセットする
        /// </summary>
        public void SetShiftTeamInfo()
        {
            // Needs the opponent name object, and is skipped during the tutorial. It uses the
            // enemyName and enemyTeamId stored by the Set methods.
            if (resultValues.EnemyTeamName == null) return;

            if (MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial == false)
            {
                UITeamName.SetShiftOwnerInformation(resultValues.EnemyTeamName, enemyName, enemyTeamId);
            }
        }
    }
}

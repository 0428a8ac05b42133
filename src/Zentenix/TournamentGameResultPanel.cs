/*
 * Fills one tournament match card in an NGUI layout from a TournamentGameResult. The card shows a
 * round label, the schedule, a status label, each team's logo, name, power and win stars, and for
 * team matches a list of TournamentGameListPanel rows cloned from a prefab. SetGameData must run
 * first: it stores the result, picks a status, builds the rows, then sizes the background sprite
 * and BoxCollider to the row count. ConfirmedResultPanel, Select, the lock methods and both
 * animation coroutines later work on the stored gameResult and gameListPanels. Clicks on the card
 * or on any row are forwarded through the one onClick event.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;
using Zentenix.Define;
using System;

namespace Zentenix
{
    /// <summary>
    /// GetText and PostCue are called unqualified and are not declared in this class, so they come
    /// from the MonoBehaviourExtends base.
    /// </summary>
    public class TournamentGameResultPanel : MonoBehaviourExtends
    {
        // オブジェクトグループ
        [System.Serializable]
        public class ObjectGroup
        {
            /// <summary>
            /// Filled by SetGameData from TournamentSceneWorker.GetGameRoundName, using the game
            /// type and round of the result.
            /// </summary>
            public UILabel GameNumber;                                          // 試合番号
            public UILabel GameTime;                                            // 試合開始時刻
            public GameObject VSLogo;                                           // 対戦ロゴ
            /// <summary>
            /// Left visible in every state by SetGameData; its child named Label carries the status
            /// text written by SetGameStatusLabel.
            /// </summary>
            public GameObject NotSee;                                           // "試合未開催"表示
            /// <summary>
            /// Index 0 is the left team and index 1 the right team. SetGameData and both coroutines
            /// index it directly, so it needs at least two entries.
            /// </summary>
            public List<TeamObject> teamObject;                                 // チーム
            public List<GameObject> GamePanel;                                  // 試合パネル
            /// <summary>
            /// Index 0 holds the left score and index 1 the right score. The parent of Score[0] is
            /// the container that shows or hides both scores together.
            /// </summary>
            public List<UILabel> Score;                                         // 試合スコア
        }

        /// <summary>
        /// Per-team widgets, filled by SetTeamObject and later lit by the animation coroutines.
        /// </summary>
        [System.Serializable]
        public class TeamObject
        {
            /// <summary>
            /// Hidden at the start of each SetTeamObject call, and shown for the winning side once
            /// the result is confirmed or is a bye. The coroutines also use it as the tween target.
            /// </summary>
            public GameObject Winner;                                           // 勝者
            /// <summary>
            /// Shown only when the team type is COM.
            /// </summary>
            public GameObject BlockRepresentative;                              // ブロック代表表示
            /// <summary>
            /// Hidden when the logo value is negative or the team name is empty.
            /// </summary>
            public UITexture teamLogo;                                          // チームロゴ
            public UILabel TeamName;                                            // チーム名
            public UILabel teamPower;                                           // チーム戦闘力
            /// <summary>
            /// Stars are lit in order from index 0, one per part game won. There must be at least
            /// as many sprites as parts the side can win, or the index throws
            /// ArgumentOutOfRangeException.
            /// </summary>
            public List<UISprite> WinningStar;                                  // 勝星
        }

        /// <summary>
        /// Serialized widget references. OnDestroy nulls every one of them.
        /// </summary>
        public ObjectGroup objects;
        /// <summary>
        /// Set by SetGameData and read by the row builders, SetTeamObject, OnClick and both
        /// coroutines, so none of those may run before it.
        /// </summary>
        public TournamentGameResult gameResult;

        /// <summary>
        /// Parent of the generated rows. Its children are destroyed before each rebuild and before
        /// a team-match bye.
        /// </summary>
        [SerializeField] GameObject listParent;
        /// <summary>
        /// Prefab cloned once per row. A row is only configured, tracked and wired when the clone
        /// carries TournamentGameListPanel.
        /// </summary>
        [SerializeField] GameObject gameListPanel;

        readonly string SpriteNameWinningStarEmpty = "UIParts_icon_star_empty";             // 星(未取得)のスプライト名
        readonly string SpriteNameWinningStar = "UIParts_icon_star";                        // 星のスプライト名

        TournamentResultPanel resultPanel;

        /// <summary>
        /// Rows in display order. Select, the lock methods, ConfirmedResultPanel and
        /// CoShowAnimation all work from this list. Its count also decides whether locking targets
        /// the rows or the card's own button.
        /// </summary>
        List<TournamentGameListPanel> gameListPanels = new List<TournamentGameListPanel>();

        Vector3 from = new Vector3(0, -504, 0);         // GamePanel開始地点
        Vector3 to = new Vector3(0, -168, 0);           // GamePanel終了地点
        float delay = 0.1f;                             // 上記のトゥイーン演出開始までに掛けるディレイ
        float duration = 0.2f;                          // 上記のトゥイーン演出に掛ける時間
        /// <summary>
        /// Vertical step between rows, and the height each counted row adds to panelSize.y; for
        /// example, 3 rows add 165.
        /// </summary>
        float gameListPanel_Height = 55;                // 試合パネル1つの高さ
        /// <summary>
        /// The first row sits at y = -155 under listParent, and each following row sits 55 lower.
        /// </summary>
        float basicHeight = 155f;                       // リストパネルの初期表示座標
        /// <summary>
        /// Card height with no rows before the single-game adjustment. It is public, so the
        /// serialized value may differ from 225.
        /// </summary>
        public float basicSize = 225f;                  // パネル初期商事
        /// <summary>
        /// Subtracted for single games (gameType 0): 225 - 40 = 185 with no rows.
        /// </summary>
        readonly float starSize = 40f;                  // 勝ち星スプライトの高さ
        /// <summary>
        /// Only y is written in this class; it holds the current card height used for the sprite
        /// and the collider.
        /// </summary>
        public Vector2 panelSize = new Vector2(0, 0);   // パネルサイズ
        /// <summary>
        /// The collider center y is -height/2 + 90, so the collider's top edge stays at y = 90
        /// whatever the height. For example, height 390 gives a center of -105, spanning 90 to
        /// -300.
        /// </summary>
        readonly float colliderCenterOffsetY = 90f;     // BoxColliderの高さを生成した分ずらす
        /// <summary>
        /// Both counters are reset on every SetTeamObject call and serve as the next star index to
        /// light.
        /// </summary>
        int leftTeamWinCount = 0;                       // 左側チーム勝利数
        int rightTeamWinCount = 0;                      // 右側チーム勝利数
        /// <summary>
        /// Cached by SetGameData and ConfirmedResultPanel. SetBackGroundSpriteSize does nothing
        /// while it is null.
        /// </summary>
        UISprite backGroundSprite;                      // 背景スプライト
        /// <summary>
        /// Cached in the same places. The two collider setters do nothing while it is null.
        /// </summary>
        BoxCollider boxCollider;                        // ボックスコライダー

        /// <summary>
        /// ステータス
        /// </summary>
        public GameStatusType currentStatus;
        /// <summary>
        /// Chooses the text and color of the NotSee label in SetGameStatusLabel; SetGameData sets
        /// it from the confirmed, bye and result fields.
        /// </summary>
        public enum GameStatusType
        {
            None = 0,              // 初期化
            NotPlay,               // 試合してない
            UnearnedWin,           // 不戦勝
            NotConfirmed,          // 結果未確定
            Confirmed,             // 結果確定
        }

        /// <summary>
        /// 選択されたらイベントを飛ばす
        /// </summary>
        public event EventHandler onClick;

        private void Start()
        {
        }

        /// <summary>
        /// Drops the references held in objects once the component is destroyed. Score and
        /// teamObject lose their whole lists; the other fields of this class are left untouched.
        /// </summary>
        public void OnDestroy()
        {
            objects.GameNumber = null;
            objects.GamePanel = null;
            objects.GameTime = null;
            objects.NotSee = null;
            objects.Score = null;
            objects.teamObject = null;
            objects.VSLogo = null;
        }
        
        private void Update()
        {
        }

        /// <summary>
        /// NGUI delivers clicks on the card's collider to a method named OnClick. This version
        /// raises onClick with the card as sender, while row clicks arrive through
        /// OnClickGameResultPanel with the row as sender.
        /// </summary>
        public void OnClick()
        {
            // The static selection is written before the event is raised, so handlers already see
            // the new round.
            TournamentSceneWorker.currentRoundResult = gameResult;
            // With no part results, for example a bye, currentGameId keeps its previous value.
            if (gameResult.tournamentGamePartResults != null && gameResult.tournamentGamePartResults.Count != 0)
            {
                TournamentSceneWorker.currentGameId = gameResult.tournamentGamePartResults[0].gameId;
            }
            if (onClick != null)
            {
                onClick(this, new EventArgs());
            }
        }

        /// <summary>
        /// 勝敗結果、勝星画像の設定
        /// </summary>
        public void SetGameData(TournamentGameResult result)
        {
            // Number of rows the card height must make room for. It stays 0 for single games, for
            // byes and for unknown game types.
            int listPanelCount = 0;
            float addHeight = 0;
            // Stored first because SetGameParResult, SetGameParResultFinal and SetTeamObject read
            // the field, not the parameter.
            gameResult = result;
            objects.GameNumber.text = TournamentSceneWorker.GetGameRoundName((CommonDefine.TournamentGameType)result.gameType, result.round);
            objects.GameTime.text = result.schedule;
            // NotSee and VSLogo start visible in every state. Only a confirmed single game that is
            // not a bye hides VSLogo below.
            objects.NotSee.SetActive(true);
            objects.VSLogo.SetActive(true);
            
            // Pending means confirmed is 0 and the result is not a bye. A bye whose confirmed is
            // still 0 goes to the confirmed branch.
            if (result.confirmed == 0 && result.unearnedWinFlag != 1)
            {
                // 結果未来訪
                objects.NotSee.SetActive(true);
                // A result value of 0 gives NotPlay; any other value while still unconfirmed gives
                // NotConfirmed.
                if (result.result == 0)
                {
                    currentStatus = GameStatusType.NotPlay;
                }
                else
                {
                    currentStatus = GameStatusType.NotConfirmed;
                }
                // The branches treat gameType 0 as a single game, 1 as qualifying and 2 as the
                // main tournament. Any other type builds no rows here.
                if (result.gameType == 0)
                {
                    // 単スケジュール
                    objects.Score[0].transform.parent.gameObject.SetActive(false);
                    // A pending single game shows no score box and no rows.
                    listPanelCount = 0;
                }
                else if (result.gameType == 1)
                {
                    //予選
                    SetGameParResult();
                    // One row per part result, so the height matches the rows just built.
                    listPanelCount = result.tournamentGamePartResults.Count;
                }
                else if (result.gameType == 2)
                {
                    // The final round of the main tournament reserves 8 rows, with dummies after
                    // the available results. ConfirmedResultPanel later removes the dummies and
                    // shrinks the card.
                    if (result.round == TournamentSceneWorker.currentTournamentFinalRoundNumber)
                    {
                        //本戦最後の試合
                        SetGameParResultFinal();
                        // Fixed at 8 to match the loop in SetGameParResultFinal, whatever the
                        // result count.
                        listPanelCount = 8;
                    }
                    else
                    {
                        listPanelCount = result.tournamentGamePartResults.Count;
                        SetGameParResult();
                    }
                }


            }
            else
            {
                // 結果確定
                currentStatus = GameStatusType.Confirmed;
                // The confirmed branch also handles every bye, including a team-match bye with
                // gameType 2.
                if (result.gameType == 0)
                {
                    //単ゲーム
                    if (result.unearnedWinFlag == 1)
                    {
                        // 不戦勝
                        objects.Score[0].transform.parent.gameObject.SetActive(false);
                        listPanelCount = 0;
                        // The status becomes UnearnedWin only after Confirmed was set above, so a
                        // bye always ends as UnearnedWin.
                        currentStatus = GameStatusType.UnearnedWin;
                    }
                    else
                    {
                        // Scores replace the VS logo for a decided single game. Both values come
                        // from the first part result, so at least one part must exist.
                        objects.VSLogo.SetActive(false);
                        objects.Score[0].transform.parent.gameObject.SetActive(true);
                        objects.Score[0].text = result.tournamentGamePartResults[0].leftTeamScore.ToString();
                        objects.Score[1].text = result.tournamentGamePartResults[0].rightTeamScore.ToString();
                        listPanelCount = 0;
                    }
                }
                else
                {
                    //団体戦
                    if (result.unearnedWinFlag == 1)
                    {
                        // 不戦勝
                        if (listParent != null)
                        {
                            // A team-match bye shows no rows, so existing row objects are removed
                            // and listPanelCount stays 0.
                            NGUITools.DestroyChildren(listParent.transform);
                        }
                        listPanelCount = 0;
                        currentStatus = GameStatusType.UnearnedWin;
                    }
                    else
                    {
                        // Confirmed team matches of every type use the plain builder, with one row
                        // per result; the 8-row final layout is only used while a result is
                        // pending.
                        SetGameParResult();
                        listPanelCount = result.tournamentGamePartResults.Count;
                    }
                }
            }

            // Status text is set before the team blocks. SetTeamObject then marks the winner and,
            // for single games, rewrites both scores.
            SetGameStatusLabel(currentStatus);
            // Left first, then right. Each call resets both win counters, so after these two calls
            // the counters hold only the right side's count.
            SetTeamObject(result, objects.teamObject[0], 0);
            SetTeamObject(result, objects.teamObject[1], 1);

            if (result.gameType == 0) // 1試合
            { 
                // Single game with no rows: 225 - 40 + 0 = 185.
                panelSize.y = basicSize - starSize + (listPanelCount * gameListPanel_Height);
            }
            else // 団体戦
            {
                // Team match with 5 rows: 225 + 5 * 55 = 500.
                panelSize.y = basicSize + (listPanelCount * gameListPanel_Height);
            }

            // 背景スプライトのサイズを変更する
            GameObject GO = UnityExtention.FindChild(gameObject, "BG", true);
            // The background is the child named BG, found by a recursive search. Its width is kept
            // and only its height follows panelSize.y, truncated to an int.
            if (GO != null)
            {
                backGroundSprite = GO.GetComponent<UISprite>();
                if (backGroundSprite != null)
                {
                    SetBackGroundSpriteSize(backGroundSprite.width, (int)panelSize.y);
                }
            }

            // BoxColliderのサイズを変更する
            boxCollider = gameObject.GetComponent<BoxCollider>();
            // The card's own collider follows the card height, and its x and z size are kept.
            if (boxCollider != null)
            {
                SetBoxColliderSize(boxCollider.size.x, panelSize.y, boxCollider.size.z);        // サイズの変更
                // With panelSize.y 500 the center y is -250 + 90 = -160, keeping the top edge at
                // 90.
                SetBoxColliderCenter(boxCollider.center.x, panelSize.y * -0.5f + colliderCenterOffsetY, boxCollider.center.z);        // 原点位置を修正
            }

        }

        /// <summary>
        /// 背景スプライトのサイズを変更する
        /// </summary>
        /// <param name="width">幅</param>
        /// <param name="height">高さ</param>
        public void SetBackGroundSpriteSize(int width, int height)
        {
            // No effect until SetGameData or ConfirmedResultPanel has found the BG sprite.
            if (backGroundSprite != null)
            {
                backGroundSprite.width = width;
                backGroundSprite.height = height;
            }
        }

        /// <summary>
        /// ボックスコライダーのサイズを変更する
        /// </summary>
        /// <param name="width">幅</param>
        /// <param name="height">高さ</param>
        /// <param name="depth">奥行･･･触らない</param>
        public void SetBoxColliderSize(float width, float height, float depth)
        {
            // No effect until SetGameData or ConfirmedResultPanel has found the collider; the
            // depth is passed through unchanged by both callers.
            if (boxCollider != null)
            {
                boxCollider.size = new Vector3(width, height, depth);
            }
        }

        /// <summary>
        /// ボックスコライダーの位置を修正する
        /// </summary>
        /// <param name="x">左右</param>
        /// <param name="y">上下</param>
        /// <param name="z">前後･･･触らない</param>
        public void SetBoxColliderCenter(float x , float y, float z)
        {
            // No effect without a cached collider; callers keep the current x and z and change
            // only y.
            if (boxCollider != null)
            {
                boxCollider.center = new Vector3(x, y, z);
            }
        }


        /// <summary>
        /// 結果未確定時と確定時の表示を切り替える
        /// バイ表示に切り替えるのに使ってる
        /// </summary>
        /// <param name="status"></param>
        private void SetGameStatusLabel(GameStatusType status)
        {
            // Looks for a child named Label under NotSee, searching recursively. Without that
            // child or its UILabel, nothing changes.
            GameObject notSeeLabel = UnityExtention.FindChild(objects.NotSee, "Label", true);
            if (notSeeLabel != null)
            {
                UILabel label = notSeeLabel.GetComponent<UILabel>();
                if (label != null)
                {
                    // Reset to white first, so red text from an earlier bye does not carry over;
                    // only UnearnedWin turns it red.
                    label.color = Color.white;

                    switch (status)
                    {
                        case GameStatusType.NotPlay:
                            label.text = GetText(TextId.TOURNAMENT_ISSCHEDULEDGAME);
                            break;
                        case GameStatusType.UnearnedWin:
                            label.text = GetText(TextId.TOURNAMENT_BYE_GAME);
                            label.color = Color.red;
                            break;
                        case GameStatusType.NotConfirmed:
                            label.text = GetText(TextId.TOURNAMENT_UNCONFIRMED_GAME);
                            break;
                        case GameStatusType.Confirmed:
                            label.text = GetText(TextId.TOURNAMENT_GAMERESULT);
                            break;
                        // None keeps the previous text but still leaves the color white.
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// 対戦結果一覧(予選)
        /// </summary>
        private void SetGameParResult()
        {
            // Rebuilds one row per part result under listParent, stacked from -155 downward in
            // steps of 55; the third row lands at -265. Returns before touching anything if the
            // results, parent or prefab are missing.
            List<TournamentGamePartResult> gameResults = gameResult.tournamentGamePartResults;
            if (gameResults == null || listParent == null || gameListPanel == null)
            {
                return;
            }
            // Old row objects are destroyed before the new clones are added.
            NGUITools.DestroyChildren(listParent.transform);
            float toD = delay;
            float y = 0;
            int count = 0;
            foreach (TournamentGamePartResult result in gameResults)
            {
                // NGUITools.AddChild instantiates the prefab as a child of listParent.
                GameObject go = NGUITools.AddChild(listParent, gameListPanel);
                TournamentGameListPanel tournamentGameListPanel = go.GetComponent<TournamentGameListPanel>();
                // A clone without TournamentGameListPanel is still positioned but is not
                // configured, tracked or wired.
                if (tournamentGameListPanel != null)
                {
                    tournamentGameListPanel.SetGameData(gameResult, result);
                    gameListPanels.Add(tournamentGameListPanel);
                    // For an unconfirmed result every row is locked, except the first row when
                    // this card's type and round match TournamentSceneWorker.currentRoundResult.
                    // Rows of a confirmed result are never locked here.
                    if (TournamentSceneWorker.currentRoundResult != null
                        && TournamentSceneWorker.currentRoundResult.gameType == gameResult.gameType
                        && TournamentSceneWorker.currentRoundResult.round == gameResult.round
                        && count == 0)
                    {
                       
                    }
                    else
                    {
                        if (gameResult.confirmed == 0)
                        {
                            // 未確定はタッチ無し
                            tournamentGameListPanel.LockSelect();
                        }
                    }
                    // Row clicks are passed on through OnClickGameResultPanel, which re-raises
                    // onClick.
                    tournamentGameListPanel.onClick += OnClickGameResultPanel;
                }
                // The position is set even for clones that lack the row component, so spacing
                // stays regular.
                go.transform.localPosition = new Vector3(0, -basicHeight + y, 0);
                y -= gameListPanel_Height;
                count++;
            }
        }

        /// <summary>
        /// 対戦結果一覧(本戦9回戦)
        /// </summary>
        private void SetGameParResultFinal()
        {
            // Same layout as SetGameParResult, but always exactly 8 rows. With 5 results, rows 0
            // to 4 get real data and rows 5 to 7 are dummies given their own index.
            List<TournamentGamePartResult> gameResults = gameResult.tournamentGamePartResults;
            if (gameResults == null || listParent == null || gameListPanel == null)
            {
                return;
            }
            NGUITools.DestroyChildren(listParent.transform);
            float toD = delay;
            float y = 0;
            // The count of 8 must match listPanelCount = 8 in SetGameData for the height to fit.
            for (int i = 0; i < 8; i++)
            {
                GameObject go = NGUITools.AddChild(listParent, gameListPanel);
                TournamentGameListPanel tournamentGameListPanel = go.GetComponent<TournamentGameListPanel>();
                if (tournamentGameListPanel != null)
                {
                    if (i < gameResults.Count)
                    {
                        // 勝敗データあり
                        tournamentGameListPanel.SetGameData(gameResult, gameResults[i]);
                    }
                    else
                    {
                        // ダミー
                        tournamentGameListPanel.SetGameDataIsDummy(i);
                    }
                    gameListPanels.Add(tournamentGameListPanel);
                    // Same locking rule as in SetGameParResult, with the index i taking the place
                    // of the row counter.
                    if (TournamentSceneWorker.currentRoundResult != null
                        && TournamentSceneWorker.currentRoundResult.gameType == gameResult.gameType
                        && TournamentSceneWorker.currentRoundResult.round == gameResult.round
                        && i == 0)
                    {
                    }
                    else
                    {
                        if (gameResult.confirmed == 0)
                        {
                            // 未確定はタッチ無し
                            tournamentGameListPanel.LockSelect();
                        }
                    }
                    tournamentGameListPanel.onClick += OnClickGameResultPanel;
                }
                // The last of the 8 rows lands at -155 - 7 * 55 = -540.
                go.transform.localPosition = new Vector3(0, -basicHeight + y, 0);
                y -= gameListPanel_Height;
            }
        }

        /// <summary>
        /// 結果が確定したら、ダミーを削除してパネルのサイズを変更する
        /// </summary>
        public void ConfirmedResultPanel()
        {
            // Walks backwards so RemoveAt never shifts an entry that has not been visited yet.
            int destroyPanelCount = 0;
            for (int i = gameListPanels.Count - 1; i >= 0; i--)
            {
                // Only rows reporting Status.Dummy are removed. Three dummies out of 8 take the
                // height from 225 + 440 = 665 down to 500.
                if(gameListPanels[i].currentStatus == TournamentGameListPanel.Status.Dummy)
                {
                    // Destroy removes the GameObject at the end of the frame, while the list entry
                    // is removed at once.
                    Destroy(gameListPanels[i].gameObject);
                    gameListPanels.RemoveAt(i);
                    destroyPanelCount++;
                }
            }

            // サイズ調整
            panelSize.y = panelSize.y - (destroyPanelCount * gameListPanel_Height);

            // 背景スプライトのサイズを変更する
            GameObject GO = UnityExtention.FindChild(gameObject, "BG", true);
            // Same background and collider resize as at the end of SetGameData, now using the
            // reduced height.
            if (GO != null)
            {
                backGroundSprite = GO.GetComponent<UISprite>();
                if (backGroundSprite != null)
                {
                    SetBackGroundSpriteSize(backGroundSprite.width, (int)panelSize.y);
                }
            }

            // BoxColliderのサイズを変更する
            boxCollider = gameObject.GetComponent<BoxCollider>();
            if (boxCollider != null)
            {
                SetBoxColliderSize(boxCollider.size.x, panelSize.y, boxCollider.size.z);        // サイズの変更
                SetBoxColliderCenter(boxCollider.center.x, panelSize.y * -0.5f + colliderCenterOffsetY, boxCollider.center.z);        // 原点位置を修正
            }
        }

        /// <summary>
        /// Plays the click sound, then re-raises the row's click with the row as sender, so onClick
        /// subscribers get either this card or a row.
        /// </summary>
        private void OnClickGameResultPanel(object sender, EventArgs e)
        {
            TournamentGameListPanel tournamentGameListPanel = (TournamentGameListPanel)sender;
            SeHandler.Instance.Play(SeId.CLICK);
            if (onClick != null)
            {
                onClick(sender, e);
            }
        }

        /// <summary>
        /// 対戦チームのラベル等表示
        /// </summary>
        /// <param name="result"></param>
        /// <param name="teamObject"></param>
        /// <param name="LR"></param>
        private void SetTeamObject(TournamentGameResult result, TeamObject teamObject, int LR)
        {
            // Both markers start hidden, so a card filled again does not keep old state.
            teamObject.Winner.SetActive(false);
            teamObject.BlockRepresentative.SetActive(false);       // ブロック代表表示

            int teamLogo;
            // teamScore defaults to 0 and is taken only from the first part result.
            int teamScore = 0;
            long teamId;
            string teamName;
            int teamPower;
            int teamType;
            // LR 0 reads the left fields; any other value reads the right fields.
            if (LR == 0)
            {
                teamLogo = result.leftTeamLogo;
                teamId = result.leftTeamId;
                teamName = result.leftTeamName;
                teamPower = result.leftTeamPower;
                teamType = result.leftTeamType;
                if(result.tournamentGamePartResults != null
                    && result.tournamentGamePartResults.Count > 0)
                {
                    teamScore = result.tournamentGamePartResults[0].leftTeamScore;
                }
            }
            else
            {
                teamLogo = result.rightTeamLogo;
                teamId = result.rightTeamId;
                teamName = result.rightTeamName;
                teamPower = result.rightTeamPower;
                teamType = result.rightTeamType;
                if (result.tournamentGamePartResults != null
                   && result.tournamentGamePartResults.Count > 0)
                {
                    teamScore = result.tournamentGamePartResults[0].rightTeamScore;
                }
            }
            
            // Only the COM team type turns on the block representative marker.
            switch ((CommonDefine.TournamentTeamType)teamType)
            {
                case CommonDefine.TournamentTeamType.NONE:
                    break;
                case CommonDefine.TournamentTeamType.REAL:
                    break;
                case CommonDefine.TournamentTeamType.COM:
                    teamObject.BlockRepresentative.SetActive(true);       // ブロック代表表示
                    break;
                default:
                    break;
            }

            TeamLogoManager tmp = MonoBehaviourSingleton<TeamLogoManager>.Instance;
            // The logo value is split by GetTeamLogoID and GetTeamLogoColorID. A negative value
            // hides the logo.
            if (teamLogo > -1)
            {
                teamObject.teamLogo.gameObject.SetActive(true);
                tmp.SetTeamLogo(teamObject.teamLogo.gameObject, TeamLogoManager.GetTeamLogoID(teamLogo), TeamLogoManager.GetTeamLogoColorID(teamLogo), false, null);
            }
            else
            {
                teamObject.teamLogo.gameObject.SetActive(false);
            }

            if (string.IsNullOrEmpty(teamName))
            {
                teamObject.TeamName.gameObject.SetActive(false);
            }
            else
            {
                teamObject.TeamName.gameObject.SetActive(true);
                teamObject.TeamName.text = teamName;
                // UITeamName on a child named TeamName gets the name, the team id and the current
                // tournament id, so TournamentSceneWorker.currentTournamentInfo must be set by
                // this point.
                GameObject teamNameGameObject = UnityExtention.FindChild(teamObject.TeamName.gameObject, "TeamName", true);
                if (teamNameGameObject != null)
                {
                    UITeamName uiTeamName = teamNameGameObject.GetComponent<UITeamName>();
                    if (uiTeamName != null)
                    {
                        uiTeamName.Set(teamName, teamId, false, TournamentSceneWorker.currentTournamentInfo.tournamentId);
                    }
                }
            }
            
            // The power text fills the BATTLE_POWER wildcard of a localized template with the raw
            // number.
            teamObject.teamPower.text = GetText(
                TextId.TOURNAMENT_LABEL_TEAM_POWER
                , new Dictionary<TextWildCard, string> { 
                    { TextWildCard.BATTLE_POWER, teamPower.ToString() }
                }
            );
            // An empty name also blanks the power text and hides the logo, overriding the logo
            // branch above.
            if (string.IsNullOrEmpty(teamName))
            {
                teamObject.teamPower.text = string.Empty;
                teamObject.teamLogo.gameObject.SetActive(false);
            }


            //数が入ってないときにここを入れる。
            leftTeamWinCount = 0;
            // From here on the counters mean the next star index for this side.
            rightTeamWinCount = 0;
            if (teamObject.WinningStar != null)
            {
                if (teamObject.WinningStar.Count > 0)
                {

                    // Every star is reset to empty before any is lit.
                    foreach (UISprite uiSprite in teamObject.WinningStar)
                    {
                        uiSprite.spriteName = SpriteNameWinningStarEmpty;
                    }
                    // Stars light only for a confirmed result or a bye, and the loop needs
                    // tournamentGamePartResults to be non-null. Left wins in parts 1 and 3 light
                    // left stars 0 and 1.
                    if (result.confirmed == 1 || result.unearnedWinFlag == 1)
                    {
                        foreach (TournamentGamePartResult partResult in result.tournamentGamePartResults)
                        {
                            if (LR == 0 && partResult.result == (int)CommonDefine.TournamentGameResult.LeftWin)
                            {
                                teamObject.WinningStar[leftTeamWinCount].spriteName = SpriteNameWinningStar;
                                leftTeamWinCount++;
                            }
                            else if (LR == 1 && partResult.result == (int)CommonDefine.TournamentGameResult.RightWin)
                            {
                                teamObject.WinningStar[rightTeamWinCount].spriteName = SpriteNameWinningStar;
                                rightTeamWinCount++;
                            }
                        }
                    }
                }
            }


            // The winner comes from the stored gameResult, not from the part results. Both
            // SetTeamObject calls mark the same side.
            if(result.confirmed == 1 || result.unearnedWinFlag == 1)
            {
                switch (gameResult.result)
                {
                    case (int)CommonDefine.TournamentGameResult.BYE:
                        break;
                    case (int)CommonDefine.TournamentGameResult.LeftWin:
                        objects.teamObject[0].Winner.SetActive(true);
                        break;
                    case (int)CommonDefine.TournamentGameResult.RightWin:
                        objects.teamObject[1].Winner.SetActive(true);
                        break;
                    case (int)CommonDefine.TournamentGameResult.DRAW:
                        break;
                }
            }

            // Single-game scores are written per side. They repeat the values SetGameData set for
            // a confirmed game and show 0 when there are no parts.
            if (result.gameType == 0 
                && objects.Score != null && objects.Score.Count > 0)
            {
                objects.Score[LR].text = teamScore.ToString();
            }
        }

        /// <summary>
        /// Selects every row whose part gameId matches; if none matches, nothing is selected.
        /// </summary>
        public void Select(long gameId)
        {
            foreach (TournamentGameListPanel panel in gameListPanels)
            {
                if (panel.gameParResult.gameId == gameId)
                {
                    panel.Select();
                }
            }
        }

        /// <summary>
        /// Selects only the first row, if there is one, because the loop breaks after its first
        /// pass.
        /// </summary>
        public void SelectTopPanel()
        {
            foreach (TournamentGameListPanel panel in gameListPanels)
            {
                panel.Select();
                break;
            }
        }

        /// <summary>
        /// 本日のスケジュールロックする（1スケジュールだった場合にパネル自体に処理をしたいので取ってきてます
        /// </summary>
        public void LockGameSelect()
        {
            // With zero or one row, the card's own UIButton is disabled instead of the rows.
            if (gameListPanels.Count <= 1)
            {
                UIButton button = gameObject.GetComponent<UIButton>();
                if (button != null)
                {
                    button.isEnabled = false;
                }
            }
            else
            {
                foreach (TournamentGameListPanel panel in gameListPanels)
                {
                    panel.LockSelect();
                }
            }
        }

        /// <summary>
        /// 本日のスケジュールロック解除（1スケジュールだった場合にパネル自体に処理をしたいので取ってきてます
        /// </summary>
        public void UnLockGameSelect()
        {
            // Mirrors LockGameSelect: with zero or one row the card's UIButton is re-enabled,
            // otherwise every row is unlocked.
            if (gameListPanels.Count <= 1)
            {
                UIButton button = gameObject.GetComponent<UIButton>();
                if (button != null)
                {
                    button.isEnabled = true;
                }
            }
            else
            {
                foreach (TournamentGameListPanel panel in gameListPanels)
                {
                    panel.UnLockSelect();
                }
            }
        }

        /// <summary>
        /// 予選アニメーション用
        /// </summary>
        /// <returns></returns>
        public IEnumerator CoAnimationQualifying()
        {
            // Reveals the scores: the container is shown and both scores are hidden, then the left
            // score appears after 0.2 s and the right after another 0.5 s. A further 0.5 s passes
            // before the winner tween, about 1.2 s in all.
            objects.VSLogo.SetActive(false);
            objects.Score[0].transform.parent.gameObject.SetActive(true);
            // 最初は全部無効
            objects.Score[0].gameObject.SetActive(false);
            objects.Score[1].gameObject.SetActive(false);
            yield return new WaitForSeconds(0.2f);
            objects.Score[0].gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);
            objects.Score[1].gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);

            //--------------------
            // アニメーションするーーー
            UIPlayTween tween = gameObject.AddComponent<UIPlayTween>();
            // For BYE or DRAW no tween target is set and no Winner marker is shown.
            switch ((CommonDefine.TournamentGameResult)gameResult.result)
            {
                case CommonDefine.TournamentGameResult.BYE:
                    break;
                case CommonDefine.TournamentGameResult.LeftWin:
                    objects.teamObject[0].Winner.SetActive(true);
                    tween.tweenTarget = objects.teamObject[0].Winner;
                    break;
                case CommonDefine.TournamentGameResult.RightWin:
                    objects.teamObject[1].Winner.SetActive(true);
                    tween.tweenTarget = objects.teamObject[1].Winner;
                    break;
                case CommonDefine.TournamentGameResult.DRAW:
                    break;
            }
            
            tween.includeChildren = true;
            // A new UIPlayTween is added on every call. It plays the tweens in group 10 on the
            // Winner object, including its children.
            tween.tweenGroup = 10;
            tween.Play(true);
            SeHandler.Instance.Play(SeId._118);

            // ラベルも合わせて表示
            SetGameStatusLabel(GameStatusType.Confirmed);

            // 処理終わるまで待機
            bool isBusy = true;
            // EventDelegate.Set replaces any earlier onFinished callbacks. The coroutine then
            // polls the flag once per frame until the tween reports it has finished.
            EventDelegate.Set(tween.onFinished, () => { isBusy = false; });
            while (isBusy)
            {
                yield return null;
            }


            yield return null;
        }


        /// <summary>
        /// スケジュールの試合結果のアニメーションを順番にしより
        /// </summary>
        public IEnumerator CoShowAnimation(List<TournamentGamePartResult> gameResults)
        {
            // Plays each row's animation in turn and lights one star per win as it goes.
            // gameResults is matched to gameListPanels by index, so the row list must be at least
            // as long.
            int index = 0;
            int winCountLeft = 0;
            int winCountRight = 0;
            int sumYP = 0;
            foreach (TournamentGamePartResult result in gameResults)
            {
                // Unity's == null also catches destroyed rows; a list shorter than gameResults
                // still throws.
                if (gameListPanels[index] != null)
                {
                    yield return StartCoroutine(gameListPanels[index].CoAnimation());
                }
                index++;
                // Stars are not reset here; they are lit from index 0 after each row's animation
                // finishes.
                switch (result.result)
                {
                    case (int)CommonDefine.TournamentGameResult.BYE:
                        break;
                    case (int)CommonDefine.TournamentGameResult.LeftWin:
                        objects.teamObject[0].WinningStar[winCountLeft].spriteName = SpriteNameWinningStar;
                        winCountLeft++;
                        break;
                    case (int)CommonDefine.TournamentGameResult.RightWin:
                        objects.teamObject[1].WinningStar[winCountRight].spriteName = SpriteNameWinningStar;
                        winCountRight++;
                        break;
                    case (int)CommonDefine.TournamentGameResult.DRAW:
                        break;
                }

                // Sums the points of part results whose confirmed is 0; two such parts worth 10
                // and 20 give sumYP = 30.
                if(result.confirmed == 0)
                {
                    sumYP += result.point;
                }
            }

            //--------------------
            // アニメーションするーーー
            UIPlayTween tween = gameObject.AddComponent<UIPlayTween>();
            // Same winner tween as in CoAnimationQualifying, started only after every row has
            // finished animating.
            switch ((CommonDefine.TournamentGameResult)gameResult.result)
            {
                case CommonDefine.TournamentGameResult.BYE:
                    break;
                case CommonDefine.TournamentGameResult.LeftWin:
                    objects.teamObject[0].Winner.SetActive(true);
                    tween.tweenTarget = objects.teamObject[0].Winner;
                    break;
                case CommonDefine.TournamentGameResult.RightWin:
                    objects.teamObject[1].Winner.SetActive(true);
                    tween.tweenTarget = objects.teamObject[1].Winner;
                    break;
                case CommonDefine.TournamentGameResult.DRAW:
                    break;
            }
            
            tween.includeChildren = true;
            tween.tweenGroup = 10;
            tween.Play(true);
            SeHandler.Instance.Play(SeId._118);

            // The top bar receives pointInfo.ap plus the summed points through an UpdateYP cue.
            PostCue(
                new TopBarCue(Cue.Category.Data, TopBarCue.Id.UpdateYP)
                   .With(MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.ap + sumYP)
                );
            // ラベルも合わせて表示
            SetGameStatusLabel(GameStatusType.Confirmed);

            // 処理終わるまで待機
            bool isBusy = true;
            // Waits on the tween's onFinished, replacing earlier callbacks, before the coroutine
            // ends.
            EventDelegate.Set(tween.onFinished, () => { isBusy = false; });
            while (isBusy)
            {
                yield return null;
            }


            yield return null;
        }

        /// <summary>
        /// Turns off the BoxCollider on each team's TeamName child so the names do not react to
        /// clicks. Teams without that child or collider are skipped.
        /// </summary>
        public void DisableTeamNameCollider()
        {
            // チーム名クリックできないようにするだけ
            foreach (TeamObject teamObject in objects.teamObject)
            {
                GameObject TeamNameGO = UnityExtention.FindChild(teamObject.TeamName.gameObject, "TeamName", true);
                if (TeamNameGO != null)
                {
                    BoxCollider TeamNameBoxCollider = TeamNameGO.GetComponent<BoxCollider>();
                    if (TeamNameBoxCollider != null)
                    {
                        TeamNameBoxCollider.enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Reverses DisableTeamNameCollider by re-enabling the same colliders.
        /// </summary>
        public void EnableTeamNameCollider()
        {
            // チーム名をクリックできるようにするだけ
            foreach (TeamObject teamObject in objects.teamObject)
            {
                GameObject TeamNameGO = UnityExtention.FindChild(teamObject.TeamName.gameObject, "TeamName", true);
                if (TeamNameGO != null)
                {
                    BoxCollider TeamNameBoxCollider = TeamNameGO.GetComponent<BoxCollider>();
                    if (TeamNameBoxCollider != null)
                    {
                        TeamNameBoxCollider.enabled = true;
                    }
                }
            }
        }
    }
}

/*
 * Drives one game tile in a tournament bracket, showing a round number, two team scores and winner
 * marks. SetGameData stores the round and part results, labels the round and calls SetTeamObject
 * for the left slot and then the right slot; those calls record WinnerTeam and write the scores. A
 * confirmed round shows its scores at once, while SetGameDataIsDummy fills a placeholder that
 * shows only a round number. CoAnimation reveals the scores and then the winner mark from
 * WinnerTeam, so SetGameData must run before it. A click selects the tile's toggles and copies its
 * data into static fields on TournamentSceneWorker.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;
using Zentenix.Define;

namespace Zentenix
{
    public class TournamentGameListPanel : MonoBehaviourExtends
    {
        /// <summary>
        /// Inspector references for the tile; TeamObject is indexed as 0 for the left team and 1
        /// for the right, so it needs at least two entries.
        /// </summary>
        [Serializable]
        public class ObjectGroup
        {
            /// <summary>
            /// 回戦ラベル
            /// </summary>
            public UILabel GameNumber;

            /// <summary>
            /// スコア決着
            /// </summary>
            public GameObject Score;

            public List<TeamObject> TeamObject;
        }

        [Serializable]
        public class TeamObject
        {
            public GameObject Winner;

            /// <summary>
            /// スコア決着
            /// </summary>
            public UILabel Score;
        }

        /// <summary>
        /// Raised by OnClick after Select has run, with this panel as the sender.
        /// </summary>
        public event EventHandler onClick;

        public ObjectGroup objects;

        /// <summary>
        /// 回戦情報
        /// </summary>
        TournamentGameResult gameResult;

        /// <summary>
        /// Assigned by SetGameData; Select reads its gameId when the tile is clicked.
        /// </summary>
        public TournamentGamePartResult gameParResult;

        /// <summary>
        /// Holds -1 when there is no winner, 0 for left and 1 for right; written by SetTeamObject
        /// and read by CoAnimation.
        /// </summary>
        int WinnerTeam;

        /// <summary>
        /// Normal is set by SetGameData and Dummy by SetGameDataIsDummy; None is the default value
        /// until either runs.
        /// </summary>
        public enum Status
        {
            None,
            Normal,
            Dummy,
        }

    public Status currentStatus{get;private set;}

        // Use this for initialization
        void Start () 
        {
            UIButton button = GetComponent<UIButton>();
            if (button != null)
            {
                // Hooks OnClick into the button's NGUI click list, so a tap runs Select first and
                // then raises onClick.
                EventDelegate.Add(button.onClick, OnClick);
            }
        }

    /// <summary>
    /// Drops the inspector references on destroy; null team entries are skipped.
    /// </summary>
    public void OnDestroy()
    {
        objects.GameNumber = null;
        objects.Score = null;
        foreach(TeamObject t in objects.TeamObject)
        {
            if(t != null){
                t.Score = null;
                t.Winner = null;
            }
        }

        objects.TeamObject = null;
    }

    // Update is called once per frame
    void Update () 
        {
        }

        public void OnClick()
        {
            Select();

            if (onClick != null)
            {
                onClick(this, new EventArgs());
            }
        }

        public void SetGameData(TournamentGameResult result, TournamentGamePartResult parResult)
        {
            gameResult = result;
            gameParResult = parResult;

            objects.Score.SetActive(false);

            objects.GameNumber.gameObject.transform.parent.gameObject.SetActive(true);
            // The GameCnt wildcard gets parResult.gameCnt as it is, with no offset, unlike the
            // dummy path.
            objects.GameNumber.text = GetText(TextId.TOURNAMENT_GAME_NUMBER, new Dictionary<TextWildCard, string> { {TextWildCard.GameCnt, parResult.gameCnt.ToString()}});

            // Reset before both slot calls so a winner from earlier data does not carry over; an
            // Undecided result leaves it at -1.
            WinnerTeam = -1;
            SetTeamObject(parResult, objects.TeamObject[0], 0);
            SetTeamObject(parResult, objects.TeamObject[1], 1);

            // A confirmed round hides the round label, because SetTeamObject has already shown the
            // score group.
            if (result.confirmed == (int)CommonDefine.JudgeFlag.Enabled)
            {
                objects.GameNumber.gameObject.transform.parent.gameObject.SetActive(false);
            }

            currentStatus = Status.Normal;
            gameObject.SetActive(true);
        }

        public void SetGameDataIsDummy(int gameNum)
        {
            objects.Score.SetActive(false);
            objects.GameNumber.gameObject.transform.parent.gameObject.SetActive(true);

            // gameNum is zero-based here: gameNum 0 shows round 1.
            objects.GameNumber.text = GetText(TextId.TOURNAMENT_GAME_NUMBER, new Dictionary<TextWildCard, string> { { TextWildCard.GameCnt, (gameNum + 1).ToString() }});

            objects.TeamObject[0].Winner.SetActive(false);
            objects.TeamObject[1].Winner.SetActive(false);
            objects.Score.SetActive(false);

            currentStatus = Status.Dummy;
        }


        public IEnumerator CoAnimation()
        {
            objects.GameNumber.gameObject.transform.parent.gameObject.SetActive(false);
            objects.Score.SetActive(true);

            objects.TeamObject[0].Score.gameObject.SetActive(false);
            objects.TeamObject[1].Score.gameObject.SetActive(false);
           
            // The staggered waits give about 1.2 seconds from the first score to the winner mark.
            yield return new WaitForSeconds(0.2f);

            objects.TeamObject[0].Score.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);

            objects.TeamObject[1].Score.gameObject.SetActive(true);
            yield return new WaitForSeconds(0.5f);

            // Skipped when no side won, so no sound or mark appears for an undecided game.
            if (WinnerTeam != -1)
            {
                SeHandler.Instance.Play(138);
                objects.TeamObject[WinnerTeam].Winner.gameObject.SetActive(true);
            }
            
            yield return null;
        }

        /// <summary>
        /// LR selects the slot, 0 for left and 1 for right. An Undecided result returns before the
        /// score is written, which leaves the label text as it was.
        /// </summary>
        private void SetTeamObject(TournamentGamePartResult result, TeamObject teamObject, int LR)
        {
            teamObject.Winner.SetActive(false);
            objects.Score.SetActive(false);

            // 部分結果.結果によって、勝敗を判定する
            switch ((CommonDefine.TournamentGameResult)result.result)
            {
                case CommonDefine.TournamentGameResult.Undecided:       // 未決着
                    objects.Score.SetActive(false);
                    return;
                case CommonDefine.TournamentGameResult.LeftPlayerWin:   // 左プレイヤー勝ち
                    // Each side's win is recorded only on that side's call; after calls for 0 and
                    // then 1, WinnerTeam holds the winner. Result values not listed fall through
                    // to the score step with no winner set.
                    if (LR == 0)
                    {
                        WinnerTeam = 0;
                    }
                    break;
                case CommonDefine.TournamentGameResult.RightPlayerWin:  // 右プレイヤー勝ち
                    if (LR == 1)
                    {
                        WinnerTeam = 1;
                    }
                    break;
            }

            // スコア設定
            if (LR == 0)
            {
                teamObject.Score.text = result.leftTeamScore.ToString();
            }
            else
            {
                teamObject.Score.text = result.rightTeamScore.ToString();
            }

            // 回戦結果.確定済みの場合は、スコア決着を表示する
            if (gameResult.confirmed == (int)CommonDefine.JudgeFlag.Enabled)
            {
                objects.Score.SetActive(true);
                objects.TeamObject[0].Score.gameObject.SetActive(true);
                objects.TeamObject[1].Score.gameObject.SetActive(true);

                if (WinnerTeam >= 0 && WinnerTeam <= 1)
                {
                    objects.TeamObject[WinnerTeam].Winner.gameObject.SetActive(true);
                }
            }
        }


        /// <summary>
        /// 選択状態の設定
        /// </summary>
        public void Select()
        {
            // Passing true includes inactive children, so every toggle under the tile is switched
            // on.
            UIToggle[] toggles = GetComponentsInChildren<UIToggle>(true);

            foreach (UIToggle comp in toggles)
            {
                comp.Set(true);
            }

            //クリックした部分結果情報を取っておく
            TournamentSceneWorker.currentGameId = gameParResult.gameId;
            // Static fields shared with the scene worker; the last tile selected overwrites them.
            TournamentSceneWorker.currentRoundResult = gameResult;

        }

        public void LockSelect()
        {
            // Disabling the button stops clicks from reaching OnClick until UnLockSelect turns it
            // back on.
            UIButton btn = gameObject.GetComponent<UIButton>();
            if (btn != null)
            {
                btn.isEnabled = false;
            }
        }

        public void UnLockSelect()
        {
            UIButton btn = gameObject.GetComponent<UIButton>();
            if (btn != null)
            {
                btn.isEnabled = true;
            }
        }
    }
}

/*
 * Drives the excite-match ranking screen, which has four tabs (current standing, top ranks,
 * friends, past matches) plus a reward line-up button. OnClick only posts Select cues on the
 * ExciteMatchRanking stream. This panel's handlers react to Open and FixNow cues, whose parameter
 * carries a server response. The current tab is filled by FixNowPanel, which also caches the
 * response that OnClick later reads for the reward line-up. The three list tabs share SetTopList,
 * which rebuilds a scroll view of RankingListData rows, and each handler opens its tab by playing
 * the button's tweens through CoOpen after a short delay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zentenix;
using Zentenix.ProtocolService.Param;
using Zentenix.ProtocolService;

namespace Zentenix
{
    /// <summary>
    /// ランキング画面を管理するスクリプト
    /// </summary>
    public class RankingPanel : UIElement, ICueReceiver<ExciteMatchRankingCue>
    {
        /// <summary>
        /// 圏外の順位
        /// </summary>
        public const int UNDER_RANK = 1000000;

        /// <summary>
        /// 圏外用のフラグ
        /// </summary>
        public const int UNDER_RANK_FLAG = -1;

        /// <summary>
        /// 未参加の際のフラグ
        /// </summary>
        public const int NOT_PARTICIPATION = 0;

        /// <summary>
        /// 報酬の種類
        /// </summary>
        public enum RewardType
        {
            /// <summary>
            /// メダル獲得
            /// </summary>
            Medal,

            /// <summary>
            /// アイテム獲得
            /// </summary>
            Item,

            /// <summary>
            /// 選手消費
            /// </summary>
            PlayerCard,

            /// <summary>
            /// 監督消費
            /// </summary>
            ManagerCard,
        }

        /// <summary>
        /// オブジェクトの親
        /// </summary>
        [Serializable]
        public class ObjectParent
        {
            /// <summary>
            /// 資格のオブジェクト
            /// </summary>
            public GameObject Qualification;

            /// <summary>
            /// 現在のオブジェクト
            /// </summary>
            public GameObject Now;

            /// <summary>
            /// Top10のオブジェクト
            /// </summary>
            public GameObject Top;

            /// <summary>
            /// 友達のオブジェクト
            /// </summary>
            public GameObject Friend;

            /// <summary>
            /// 歴代のオブジェクト
            /// </summary>
            public GameObject Old;
        }

        /// <summary>
        /// オープンボタン
        /// </summary>
        [Serializable]
        public class OpenButton
        {
            /// <summary>
            /// 現在
            /// </summary>
            public UIButton Now;

            /// <summary>
            /// Top10
            /// </summary>
            public UIButton Top;

            /// <summary>
            /// 友達
            /// </summary>
            public UIButton Friend;

            /// <summary>
            /// 歴代
            /// </summary>
            public UIButton Old;

            /// <summary>
            /// もらえるラインナップ
            /// </summary>
            public UIButton RewardLineUp;
        }

        /// <summary>
        /// 資格ラベル
        /// </summary>
        [Serializable]
        public class QualificationLabel
        {
            /// <summary>
            /// 「現在の資格」ラベル
            /// </summary>
            public UILabel Caption;

            /// <summary>
            /// 資格ラベル
            /// </summary>
            public UILabel Qualification;


            /// <summary>
            /// 資格期間ラベル
            /// </summary>
            public UILabel Term;
        }

        /// <summary>
        /// リストの親。スクロールビュー
        /// </summary>
        [Serializable]
        public class ListBaseObject
        {
            /// <summary>
            /// スクロールバー
            /// </summary>
            public GameObject ScrollBar;

            /// <summary>
            /// スクロールビュー
            /// </summary>
            public GameObject ScrollView;

            
        }
        /// <summary>
        /// 【現在】で表示する要素
        /// </summary>
        [Serializable]
        public class NowObject
        {
            /// <summary>
            /// 現在の順位
            /// </summary>
            public UILabel Ranking;

            /// <summary>
            /// 現在の時間
            /// </summary>
            public UILabel Time;

            /// <summary>
            /// 現在のメダル
            /// </summary>
            public UILabel GetMedal;

            /// <summary>
            /// 次点の【〜位に入ると】
            /// </summary>
            public UILabel NextLevel;

            /// <summary>
            /// 【〜位に入ると　〜】
            /// </summary>
            public UILabel GetNextMedal;

            /// <summary>
            /// 次点獲得の条件
            /// </summary>
            public UILabel Criterion;
        }

        /// <summary>
        /// リストの生成に使用するオブジェクト
        /// </summary>
        [Serializable]
        public class ListObject
        {
            /// <summary>
            /// リストの親Obj
            /// </summary>
            public GameObject Parent;

            /// <summary>
            /// リストの高さ
            /// </summary>
            public int ListHeight = 24;
        }

        /// <summary>
        /// オブジェクトの親
        /// </summary>
        public ObjectParent objectParent;

        /// <summary>
        /// ボタン
        /// </summary>
        public OpenButton openButton;

        /// <summary>
        /// 資格ラベル
        /// </summary>
        public QualificationLabel qualificationLabel;

        /// <summary>
        /// TOP10のリストの親
        /// </summary>
        public ListBaseObject topObject;

        /// <summary>
        /// 友達のリストの親
        /// </summary>
        public ListBaseObject friendObject;

        /// <summary>
        /// 歴代のリストの親
        /// </summary>
        public ListBaseObject oldObject;

        /// <summary>
        /// 現在で表示するオブジェクト
        /// </summary>
        public NowObject nowObject;

        /// <summary>
        /// TOP10に使用するオブジェクト
        /// </summary>
        public ListObject topListObject;

        /// <summary>
        /// 友達に使用するオブジェクト
        /// </summary>
        public ListObject friendListObject;

        /// <summary>
        /// 歴代に使用するオブジェクト
        /// </summary>
        public ListObject oldListObject;

        /// <summary>
        /// もらえるラインナップリスト
        /// </summary>
        public RankingRewardListData rankingRewardListData;

        /// <summary>
        /// 注意文
        /// </summary>
        public UILabel coutionLabel;

        /// <summary>
        /// アプリケーションモデル
        /// </summary>
        private ApplicationModel model;

        /// <summary>
        /// キューコールバック
        /// </summary>
        private Cue.CallBackTable<ExciteMatchRankingCue> callBackTableRanking;

        /// <summary>
        /// 現在情報を取得する
        /// </summary>
        private GetExciteMatchRanking.Response response;


        /// <summary>
        /// 現在ボタンのトグル
        /// </summary>
        private UIToggle toggleNow;

        /// <summary>
        /// Top10ボタンのトグル
        /// </summary>
        private UIToggle toggleTop;

        /// <summary>
        /// 友達ボタンのトグル
        /// </summary>
        private UIToggle toggleFriend;

        /// <summary>
        /// 歴代ボタンのトグル
        /// </summary>
        private UIToggle toggleOld;

        /// <summary>
        /// キュー受信
        /// </summary>
        /// <param name="cue"></param>
        public void OnReceivedCue(ExciteMatchRankingCue cue)
        {
            // The dispatch table is built lazily on the first cue. Only the four Open ids and
            // FixNow have entries here. SelectRewardLineUp is handled by
            // RankingRewardDetailWindow, which listens on the same stream.
            if (callBackTableRanking == null)
            {
                callBackTableRanking = new Cue.CallBackTable<ExciteMatchRankingCue>()
                {
                    { ExciteMatchRankingCue.Id.OpenNow, OnReceivedCue_OpenNow },
                    { ExciteMatchRankingCue.Id.OpenTop, OnReceivedCue_OpenTop },
                    { ExciteMatchRankingCue.Id.OpenFriend, OnReceivedCue_OpenFriend },
                    { ExciteMatchRankingCue.Id.OpenOld, OnReceivedCue_OpenOld },
                    { ExciteMatchRankingCue.Id.FixNow, c => FixNowPanel(c) }
                };
            }

            callBackTableRanking.Execute(cue);
        }

        /// <summary>
        /// オブジェクト破棄時の際
        /// </summary>
        public override void OnDestroy()
        {
            // Unregisters from the cue stream so a destroyed panel receives no further cues, then
            // clears the row prefab references.
            base.OnDestroy();
            RemoveCueReceiver(this);

            topListObject.Parent = null;
            friendListObject.Parent = null;
            topListObject.Parent = null;
        }

        /// <summary>
        /// スタート
        /// </summary>
        void Start()
        {
            // Registers this panel on the ExciteMatchRanking stream so that OnReceivedCue gets its
            // cues.
            this.AddCueReceiver(Cue.Stream.ExciteMatchRanking, this);

            model = MonoBehaviourSingleton<ApplicationModel>.Instance;

            UIButton[] buttons = new UIButton[]
            {
                openButton.Now,
                openButton.Top,
                openButton.Friend,
                openButton.Old,
                openButton.RewardLineUp
            };
            // All five buttons share OnClick, which tells them apart through UIButton.current.
            UIButtonDelegater.DelegateAddAll(OnClick, buttons);

            // The tab buttons carry UIToggle components that OnReceivedCue_OpenNow sets directly.
            // GetComponent returns null for a button that has no toggle.
            toggleNow = openButton.Now.gameObject.GetComponent<UIToggle>();
            toggleTop = openButton.Top.gameObject.GetComponent<UIToggle>();
            toggleFriend = openButton.Friend.gameObject.GetComponent<UIToggle>();
            toggleOld = openButton.Old.gameObject.GetComponent<UIToggle>();

            // The caution label is shared by every tab. It stays hidden until a list handler ends
            // up with zero rows.
            NGUITools.SetActive(coutionLabel.gameObject, false);

            // Clears any rows already under the top list's scroll view. SetTopList clears again
            // before each fill.
            UnityExtention.DestroyChildren(topObject.ScrollView);

            openButton.RewardLineUp.isEnabled = true;

            AllowInput = true;
        }

        /// <summary>
        /// 現在を開く
        /// </summary>
        /// <param name="cue"></param>
        private void OnReceivedCue_OpenNow(ExciteMatchRankingCue cue)
        {
            // Fills the current tab first. The tab's tweens start only from FixNowPanel's
            // callback, after all of its labels are written.
            FixNowPanel(cue, () => 
            {
                StartCoroutine(CoOpen(openButton.Now));
            });


            // Marks only the current tab as selected, whichever button was pressed before.
            toggleNow.value = true;
            toggleTop.value = false;
            toggleFriend.value = false;
            toggleOld.value = false;


            // Hides the caution label, which a list tab may have left visible.
            NGUITools.SetActive(coutionLabel.gameObject, false);

            //初回説明開始
            if (FirstDescriptionHelper.FirstDescriptionCheck(Zentenix.Define.CommonDefine.SecretaryDescription.FirstExciteMatch))
            {
                // The first-visit explanation starts only when FirstDescriptionCheck passes for
                // FirstExciteMatch. Its completion callback does nothing.
                FirstDescriptionHelper.FirstDescriptionStart(Zentenix.Define.CommonDefine.SecretaryDescription.FirstExciteMatch, () =>
                {
                });
            }
        }

        /// <summary>
        /// 現在情報を取得し直す
        /// </summary>
        /// <param name="cue"></param>
        private void FixNowPanel(ExciteMatchRankingCue cue, Action onAction = null)
        {
            // Caches the response. OnClick reads its matchInfo.exciteMatchId for the reward
            // line-up, so that button depends on this having run at least once.
            response = (GetExciteMatchRanking.Response)cue.parameter;

            // Finds the reward tier whose inclusive range holds the player's rank. For example,
            // with tiers 1–1, 2–10 and 11–100, rank 25 selects 11–100. Find returns null when no
            // tier matches.
            ExciteMatchRankedReward rankedReward = response.rankedRewards.Find((x) =>
            {
                return (x.rankBegin <= response.matchInfo.rank && x.rankEnd >= response.matchInfo.rank);
            });

            string medalNum = GetText(TextId.EXCITE_MEDAL_NUM_WC, new Dictionary<TextWildCard, string>()
            {
                { TextWildCard.COMM_NUMBER, response.matchInfo.winNum.ToString()}
            });
            // The ranking line is the win-count text, a slash, then either the rank or the
            // out-of-range text. Rank 25 shows as rank 25, while -1 or any value from 1000000 up
            // shows as out of range.
            medalNum += GetText(TextId.COMM_SLASH);
            if (response.matchInfo.rank < RankingPanel.UNDER_RANK && response.matchInfo.rank != -1)
            {
                medalNum += GetText(TextId.EXCITE_RANK_WC, new Dictionary<TextWildCard, string>()
                {
                    { TextWildCard.EXCITE_RANK, response.matchInfo.rank.ToString() }
                });
            }
            else
            {
                medalNum += GetText(TextId.EXCITE_OUT_OF_RANGE);
            }

            nowObject.Ranking.text = medalNum;
            // lastUpdateAt is shown as received in the response, followed by the EXCITE_NOW text.
            nowObject.Time.text = response.lastUpdateAt + GetText(TextId.EXCITE_NOW);

            //現在のメダル獲得数
            string rewardMess = GetText(TextId.EXCITE_WITHOUT);
            // The medal line defaults to the EXCITE_WITHOUT text. It is replaced only when a tier
            // matched and the rank is in range, and GetRewardMess overwrites the string through
            // ref.
            if (rankedReward != null && response.matchInfo.rank < RankingPanel.UNDER_RANK && response.matchInfo.rank != -1)
            {
                rankingRewardListData.GetRewardMess(rankedReward.addMedalNum, ref rewardMess);
            }

            nowObject.GetMedal.text = rewardMess;

            //次点メダル報酬の順位
            string nextMedalRank = string.Empty;
            //次点メダル報酬
            string nextMedalMess = string.Empty;
            //次点の獲得条件
            string nextCriterion = string.Empty;

            // The next-tier hints need the matched tier's position in the list ordered by
            // rankBegin. Without a matched tier, all three hint labels are cleared.
            if (rankedReward != null)
            {
                List<ExciteMatchRankedReward> rankList = response.rankedRewards;
                if(rankList.Count != 0)
                {
                    // Sorts response.rankedRewards in place, so the cached response's list stays
                    // ordered by rankBegin. The tier is then located again by its begin and end
                    // values.
                    rankList.Sort((x, y) => { return x.rankBegin - y.rankBegin; });
                    int index = rankList.FindIndex((x) =>
                    {
                        return (x.rankBegin == rankedReward.rankBegin && x.rankEnd == rankedReward.rankEnd);
                    });
                    // Only a tier after the first has a better tier to aim for. With tiers 1–1,
                    // 2–10, 11–100 and rank 25, the index is 2, so the hint names rank 10 (the
                    // rankEnd of 2–10), that tier's medals, and estimatedWinNum as the win
                    // criterion. At index 0 the three hint strings stay empty.
                    if(index >= 1)
                    {
                        SetWildCard(TextWildCard.PENNANT_TEAM_RANKING, rankList[index - 1].rankEnd.ToString());
                        nextMedalRank = GetText(TextId.EXITE_WITHIN_RANK);
                        if (rankingRewardListData.GetRewardMess(rankList[index - 1].addMedalNum, ref nextMedalMess))
                        {
                            // The EXITE_BECOME suffix is appended only when GetRewardMess reports
                            // success.
                            nextMedalMess += GetText(TextId.EXITE_BECOME);
                        }
                        SetWildCard(TextWildCard.COMM_NUMBER, response.estimatedWinNum.ToString());
                        nextCriterion = GetText(TextId.EXITE_WIN_INDICATION);
                    }
                }
            }

            nowObject.NextLevel.text = nextMedalRank;
            nowObject.GetNextMedal.text = nextMedalMess;
            nowObject.Criterion.text = nextCriterion;

            //資格を取得できない場合はここで終える
            if(SetQualification(response.matchInfo.exciteMatchId) == false)
            {
                // Without a current match, the labels show the not-open text and onAction is still
                // invoked before returning, so the tab opens either way.
                onAction.Call();
                return;
            }
            if (onAction != null)
            {
                onAction();
            }
        }

        /// <summary>
        /// Top10を開く
        /// </summary>
        /// <param name="cue"></param>
        private void OnReceivedCue_OpenTop(ExciteMatchRankingCue cue)
        {
            // The entries are boxed into a list of object so that SetTopList can take rank entries
            // and history entries alike.
            GetExciteMatchRankingTop.Response response = (GetExciteMatchRankingTop.Response)cue.parameter;
            List<object> listInfo = new List<object>();
            foreach (ExciteMatchRank rank in response.ranking)
            {
                listInfo.Add(rank);
            }
            int listCount = 0;//リストの追加数
            // listCount is a local captured by the callback. SetTopList increments it through ref
            // before invoking the callback, so the callback sees the final number of rows added.
            SetTopList(listInfo, RankingListData.ListType.Top, ref listCount, () =>
            {
                StartCoroutine(CoOpen(openButton.Top));

                // Zero rows shows the no-ranking caution. Otherwise the caution is hidden, because
                // the label is shared by every tab.
                if (listCount == 0)
                {
                    //記録がないよ
                    NGUITools.SetActive(coutionLabel.gameObject, true);
                    coutionLabel.text = GetText(TextId.EXCITE_NO_RANKING);
                }
                else
                {
                    NGUITools.SetActive(coutionLabel.gameObject, false);
                }
            });
        }

        /// <summary>
        /// 友達の情報を開く
        /// </summary>
        /// <param name="cue"></param>
        private void OnReceivedCue_OpenFriend(ExciteMatchRankingCue cue)
        {
            GetExciteMatchRankingFriend.Response response = (GetExciteMatchRankingFriend.Response)cue.parameter;
            // A null friend response skips the rebuild, so the previous friend rows remain, the
            // caution is hidden and the tab still opens.
            if (response == null)
            {
                NGUITools.SetActive(coutionLabel.gameObject, false);
                StartCoroutine(CoOpen(openButton.Friend));
                return;
            }
            List<object> listInfo = new List<object>();
            // A null ranking list is treated as empty, which leads to the no-ranking caution.
            if(response.ranking != null)
            {
                foreach (ExciteMatchRank rank in response.ranking)
                {
                    listInfo.Add(rank);
                }
            }
            
            int listCount = 0;//リストの追加数
            SetTopList(listInfo, RankingListData.ListType.Friend, ref listCount, () =>
            {
                StartCoroutine(CoOpen(openButton.Friend));
                if (listCount == 0)
                {
                    //記録がないよ
                    NGUITools.SetActive(coutionLabel.gameObject, true);
                    coutionLabel.text = GetText(TextId.EXCITE_NO_RANKING);
                }
                else
                {
                    NGUITools.SetActive(coutionLabel.gameObject, false);
                }
            });
        }

        /// <summary>
        /// 歴代を開く
        /// </summary>
        /// <param name="cue"></param>
        private void OnReceivedCue_OpenOld(ExciteMatchRankingCue cue)
        {
            StartCoroutine(CoOpen(openButton.Old));

            GetExciteMatchRankingHistory.Response response = (GetExciteMatchRankingHistory.Response)cue.parameter;

            List<object> listInfo = new List<object>();
            // Each history entry becomes one Old row, formatted through RankingListData's history
            // overload.
            foreach (ExciteMatchRankingHistory history in response.histories)
            {
                listInfo.Add(history);
            }
            int listCount = 0;//リストの追加数
            SetTopList(listInfo, RankingListData.ListType.Old, ref listCount, () =>
            {
                StartCoroutine(CoOpen(openButton.Old));
                if (listCount == 0)
                {
                    //記録がないよ
                    NGUITools.SetActive(coutionLabel.gameObject, true);
                    coutionLabel.text = GetText(TextId.EXCITE_NO_RANKING);
                }
                else
                {
                    NGUITools.SetActive(coutionLabel.gameObject, false);
                }
            });
        }

        /// <summary>
        /// 資格を取得する
        /// </summary>
        /// <param name="exciteMatchId"></param>
        /// <returns></returns>
        private bool SetQualification(int exciteMatchId)
        {
            // The qualification labels are filled from ExciteMatchSceneWorker's current match.
            // With none, the not-open text is shown, the term is cleared and the method returns
            // false.
            ExciteMatchInfo matchInfo = ExciteMatchSceneWorker.GetCurrentExciteMatch();
            if (matchInfo == null)
            {
                qualificationLabel.Qualification.text = GetText(TextId.EXCITE_NO_OPEN);
                qualificationLabel.Term.text = string.Empty;
                return false;
            }

            qualificationLabel.Qualification.text = matchInfo.name;
            // The term is the start date, then the COMM_FROM text, then the end date.
            // DateTime.Parse throws a FormatException on a date it cannot parse.
            qualificationLabel.Term.text = TimeUtility.DateToStr(System.DateTime.Parse(matchInfo.startAt)) + GetText(TextId.COMM_FROM) + TimeUtility.DateToStr(System.DateTime.Parse(matchInfo.endAt));
            return true;
        }

        /// <summary>
        /// クリックした際のイベント
        /// </summary>
        private void OnClick()
        {
            // Plays sound effect 0 when the sound handler exists, then posts one Select cue for
            // whichever button raised the click. This panel's own table has no entries for the
            // Select ids.
            if (SeHandler.Instance != null)
                SeHandler.Instance.Play(0); 

            if(UIButton.current == openButton.Now)
            {
                PostCue(new ExciteMatchRankingCue(Cue.Category.UI, ExciteMatchRankingCue.Id.SelectNow));
                return;
            }
            if (UIButton.current == openButton.Top)
            {
                PostCue(new ExciteMatchRankingCue(Cue.Category.UI, ExciteMatchRankingCue.Id.SelectTop));
                return;
            }
            if(UIButton.current == openButton.Friend)
            {
                PostCue(new ExciteMatchRankingCue(Cue.Category.UI, ExciteMatchRankingCue.Id.SelectFriend));
                return;
            }
            if (UIButton.current == openButton.Old)
            {
                PostCue(new ExciteMatchRankingCue(Cue.Category.UI, ExciteMatchRankingCue.Id.SelectOld));
                return;
            }
            if (UIButton.current == openButton.RewardLineUp)
            {
                // The line-up cue carries the match id from the cached response, and
                // RankingRewardDetailWindow reads it back as an int. FixNowPanel must therefore
                // have stored a response first.
                PostCue(new ExciteMatchRankingCue(Cue.Category.UI, ExciteMatchRankingCue.Id.SelectRewardLineUp).With(response.matchInfo.exciteMatchId));
            }
        }


        /// <summary>
        /// アニメーションを再生
        /// </summary>
        /// <param name="AnimationButton"></param>
        /// <returns></returns>
        private IEnumerator CoOpen(UIButton AnimationButton)
        {
            // The delay lets the calling handler and its list rebuild finish before the tweens
            // start. Every UIPlayTween on the button is then played forward.
            yield return new WaitForSeconds(0.1f);
            UIPlayTween[] playTweens = AnimationButton.GetComponents<UIPlayTween>();
            foreach (UIPlayTween tween in playTweens)
            {
                tween.Play(true);
            }
        }

        /// <summary>
        /// TOP10のリスト表示を行う
        /// </summary>
        /// <param name="infos"></param>
        /// <param name="listCount"></param>
        private void SetTopList(List<object> infos, RankingListData.ListType listType, ref int listCount, Action onAction = null)
        {
            // Top is the default pair. Friend and Old select their own scroll view and row prefab.
            ListBaseObject baseObj = topObject;
            ListObject listObj = topListObject;
            
            if (listType == RankingListData.ListType.Friend)
            {
                baseObj = friendObject;
                listObj = friendListObject;
            }
            else if(listType == RankingListData.ListType.Old)
            {
                baseObj = oldObject;
                listObj = oldListObject;
            }

            // Existing rows are removed first, so each call fully replaces the list.
            UnityExtention.DestroyChildren(baseObj.ScrollView);

            //スクロールビューのインスタンスを取得する
            UIScrollViewCustom scrollView = baseObj.ScrollView.GetComponent<UIScrollViewCustom>();
            UIScrollContent content = baseObj.ScrollView.GetComponent<UIScrollContent>();

            int count = 0;
            foreach (var info in infos)
            {
                // A row that fails to instantiate or lacks RankingListData is skipped without
                // taking a position index, so placed rows stay contiguous.
                GameObject listObject = baseObj.ScrollView.AddChild(listObj.Parent);
                if (listObject == null)
                {
                    continue;
                }
                //リストの中身を取得する
                RankingListData listData = listObject.GetComponent<RankingListData>();
                if (listData == null)
                {
                    continue;
                }

                // Dispatch compares exact runtime types against ExciteMatchRank and
                // ExciteMatchRankingHistory.
                if (info.GetType() == typeof(ExciteMatchRank))
                {
                    listData.SetViewData(info as ExciteMatchRank, listType);
                }
                else if (info.GetType() == typeof(ExciteMatchRankingHistory))
                {
                    // A false return destroys the row and leaves both counters unchanged.
                    if (listData.SetViewData(info as ExciteMatchRankingHistory) == false)
                    {
                        Destroy(listObject);
                        continue;
                    }
                }
                // Rows stack downward by ListHeight, so with the default 24 they sit at y = 0,
                // -24, -48 and so on.
                listObject.transform.localPosition = new Vector3(0, -1 * (listObj.ListHeight * count));
                count++;
                // count positions the rows within this call, while listCount reports back to the
                // caller through ref. Both grow only for placed rows.
                listCount++;
            }
            // Scroll bounds and scrollbars are recalculated only when both custom components exist
            // on the scroll view. Otherwise rows are placed but the scroll state is left
            // untouched.
            if (scrollView != null && content != null)
            {
                scrollView.ResetPosition();
                content.UpdateBoundsNoSort();
                scrollView.UpdateScrollbars();
                scrollView.setScrollable(true);
            }
            // onAction runs after every row is placed, which is why callers read listCount inside
            // it.
            if (onAction != null)
            {
                onAction();
            }
        }
    }
}

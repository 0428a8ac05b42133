/*
 * Shows the reward line-up window, which lists medal rewards per rank range for the current excite
 * match. It listens on the ExciteMatchRanking stream and reacts only to SelectRewardLineUp, which
 * RankingPanel posts with a match id. The handler plays a sound, rebuilds the list through
 * SetData, and then plays the RewardLineUp tweens to open the window. Rows are
 * RankingRewardListData instances stacked LIST_HEIGHT apart. A second SetData overload builds the
 * same list from a GetExciteMatchRanking response instead of from ExciteMatchSceneWorker.
 */
using System.Collections.Generic;
using UnityEngine;
using Zentenix;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
    /// <summary>
    /// メダルのもらえるラインナップ
    /// </summary>
    public class RankingRewardDetailWindow : MonoBehaviourExtends, ICueReceiver<ExciteMatchRankingCue>
    {
        /// <summary>
        /// もらえるラインナップボタン
        /// </summary>
        public UIButton RewardLineUp;

        /// <summary>
        /// リストの生成に使用するゲームオブジェクト
        /// </summary>
        public GameObject ListObject;

        public UILabel Title;

        public UILabel Trem;
        
        /// <summary>
        /// リストのスクロールビューの親
        /// </summary>
        public GameObject ScrollView;

        /// <summary>
        /// キューコールバック
        /// </summary>
        private Cue.CallBackTable<ExciteMatchRankingCue> callBackTableRanking;

        /// <summary>
        /// アプリケーションモデル
        /// </summary>
        private ApplicationModel model;

        /// <summary>
        /// Row spacing in the scroll view: the n-th placed row sits at y = -24 × n.
        /// </summary>
        private int LIST_HEIGHT = 24;

        /// <summary>
        /// スタート
        /// </summary>
        void Start()
        {
            model = MonoBehaviourSingleton<ApplicationModel>.Instance;

            // Registration happens here in Start and is undone in OnDestroy.
            this.AddCueReceiver(Cue.Stream.ExciteMatchRanking, this);
        }

        /// <summary>
        /// 破壊時
        /// </summary>
        void OnDestroy()
        {
            RemoveCueReceiver(this);
        }


        /// <summary>
        /// キュー受信
        /// </summary>
        /// <param name="cue"></param>
        public void OnReceivedCue(ExciteMatchRankingCue cue)
        {
            // Built lazily on the first cue. Only SelectRewardLineUp has a handler in this table.
            if (callBackTableRanking == null)
            {
                callBackTableRanking = new Cue.CallBackTable<ExciteMatchRankingCue>()
                {
                    { ExciteMatchRankingCue.Id.SelectRewardLineUp, OnReceivedCue_OpenWindow }
                };
            }

            callBackTableRanking.Execute(cue);
        }

        /// <summary>
        /// ウィンドウを開く
        /// </summary>
        /// <param name="cue"></param>
        private void OnReceivedCue_OpenWindow(ExciteMatchRankingCue cue)
        {
            if (SeHandler.Instance != null)
                SeHandler.Instance.Play(3);
            // The cue parameter is unboxed as an int. A null parameter throws
            // NullReferenceException, and a non-int parameter throws InvalidCastException.
            int exciteMatchId = (int)cue.parameter;
            // The tweens that open the window run only through SetData's callback, which SetData
            // skips when the reward list or match info is missing.
            SetData(exciteMatchId, () => 
            {
                UIPlayTween[] playTweens = RewardLineUp.GetComponents<UIPlayTween>();
                foreach (UIPlayTween tween in playTweens)
                {
                    tween.Play(true);
                }
            });
        }    

        /// <summary>
        /// データをセットする
        /// </summary>
        /// <param name="exciteMatchId"></param>
        /// <param name="action"></param>
        private void SetData(int exciteMatchId, System.Action action = null)
        {
            // Old rows are cleared before the null checks, so an early return leaves an empty list
            // and no opening tweens.
            UnityExtention.DestroyChildren(ScrollView);

            // The rows come from the current match's reward list held by ExciteMatchSceneWorker.
            List<ExciteMatchRankedReward> rewards = ExciteMatchSceneWorker.GetCurrentRankedReward();
            if (rewards == null)
            {
                return;
            }

            ExciteMatchInfo info = ExciteMatchSceneWorker.GetCurrentExciteMatch();

            if(info == null)
            {
                return;
            }

            Title.text = info.name;
            // The term is the start date, then the COMM_FROM text, then the end date.
            // DateTime.Parse throws a FormatException on a date it cannot parse.
            Trem.text = TimeUtility.DateToStr(System.DateTime.Parse(info.startAt)) + GetText(TextId.COMM_FROM) + TimeUtility.DateToStr(System.DateTime.Parse(info.endAt)) ;
            int count = 0;
            foreach (ExciteMatchRankedReward reward in rewards)
            {
                GameObject listObject = this.ScrollView.AddChild(this.ListObject);
                if (listObject == null)
                {
                    continue;
                }
                //リストの中身を取得する
                RankingRewardListData listData = listObject.GetComponent<RankingRewardListData>();

                // A false result skips positioning and does not advance count.
                if (listData.SetData(reward) == false)
                {
                    continue;
                }

                // Rows stack downward, so the first three sit at y = 0, -24 and -48.
                listObject.transform.localPosition = new Vector3(0, -1 * (LIST_HEIGHT * count));
                count++;
            }

            if(action != null)
            {
                action();
            }
        }

        /// <summary>
        /// データをセットする
        /// </summary>
        /// <param name="response"></param>
        /// <param name="action"></param>
        private void SetData(Zentenix.ProtocolService.GetExciteMatchRanking.Response response,System.Action action = null)
        {
            UnityExtention.DestroyChildren(ScrollView);
            // Uses the same layout as the other overload, but the title, term and tiers come from
            // the given response.
            Title.text = response.matchInfo.name;
            Trem.text = TimeUtility.DateToStr(System.DateTime.Parse(response.matchInfo.startAt)) + GetText(TextId.COMM_FROM) + TimeUtility.DateToStr(System.DateTime.Parse(response.matchInfo.endAt));
            int count = 0;
            foreach (Zentenix.ProtocolService.Param.ExciteMatchRankedReward reward in response.rankedRewards)
            {
                GameObject listObject = this.ScrollView.AddChild(this.ListObject);
                if (listObject == null)
                {
                    continue;
                }
                //リストの中身を取得する
                RankingRewardListData listData = listObject.GetComponent<RankingRewardListData>();

                if (listData.SetData(reward) == false)
                {
                    continue;
                }

                listObject.transform.localPosition = new Vector3(0, -1 * (LIST_HEIGHT * count));
                count++;
            }

            if (action != null)
            {
                action();
            }
        }

    }
}

/*
 * Shows the excite match ranking result for a term: the period, the player's rank and the medal
 * reward, with the team logo, and plays the opening animation and sound. SetRankingCaption fills
 * and opens it. The return button calls Finish, which sets Finished, plays the closing tweens and
 * keeps the button disabled until its own tween has had time to run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Zentenix;
using Zentenix.ProtocolService;
using UnityEngine;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
    public class ExciteMatchRankingCaption : MonoBehaviourExtends
    {
        /// <summary>
        /// Holds win, rank, medal and term; the four-argument constructor assigns w, r, m and t to
        /// them in that order.
        /// </summary>
        public class RankingResultReceiver
        {
            public int win;
            public int rank;
            public int medal;
            public string term;

            public RankingResultReceiver() { }
            public RankingResultReceiver(int w, int r, int m, string t)
            {
                this.win = w;
                this.rank = r;
                this.medal = m;
                this.term = t;
            }
        }

        public GameObject TeamLogoPlace;

        public UILabel TermLabel;
        public UILabel ResultLabel;
        public UILabel RewardLabel;

        public UIButton ReturnButton;

        /// <summary>
        /// Set by Finish when the return button is pressed; it is not serialized, so it starts
        /// false on each load.
        /// </summary>
        [NonSerialized] public bool Finished = false;

        void Start()
        {
            EventDelegate.Add(this.ReturnButton.onClick, Finish);
        }

        void Update()
        {
        }

        public void SetRankingCaption(ExciteMatchInfo info)
        {
            string start = info.startAt;
            string end = info.endAt;

            // When a time string has two or more colons, the part after the last colon is cut off,
            // so 12:30:45 becomes 12:30 while 12:30 is kept as it is.
            if (start.Contains(":") && (start.IndexOf(":") != start.LastIndexOf(":")))
            {
                int i = start.LastIndexOf(":");
                start = start.Remove(i);
            }

            if (end.Contains(":") && (end.IndexOf(":") != end.LastIndexOf(":")))
            {
                int i = end.LastIndexOf(":");
                end = end.Remove(i);
            }

            this.TermLabel.text = GetText(TextId.EXCITE_MATCH_TERM_WC,
                new Dictionary<TextWildCard, string>()
                {
                    {TextWildCard.ExciteMatch_Weekly_Term_Start, start},
                    {TextWildCard.ExciteMatch_Weekly_Term_End, end},
                }
            );

            this.ResultLabel.text = GetText(TextId.EXCITE_RANK_WC,
                new Dictionary<TextWildCard, string>()
                {
                    {TextWildCard.ExciteMatch_Rank, info.rank.ToString()}
                }
            );

            this.RewardLabel.text = CreateRewardData(info.rewardMedalNum);

            if (MonoBehaviourSingleton<TeamLogoManager>.IsExist)
            {
                MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(this.TeamLogoPlace.GetComponent<UIWidget>(), ApplicationModel.Instance.teamInfo.teamIcon, false);
            }

            // Group 1 tweens play the opening; Finish uses group 2 for the closing.
            this.gameObject.ResetToBeginningWithPlay(1);

            if (SeHandler.Instance != null)
            {
                SeHandler.Instance.Play(4);
            }
        }

        private string CreateRewardData(int medalNum)
        {
            var result = string.Empty;
            // The medal count is placed between two localized texts.
            result = GetText(TextId.EXCITE_WIN_MEDAL) + medalNum + GetText(TextId.COMM_PIECE);
            return result;
        }

        private void Finish()
        {
            if (SeHandler.Instance != null)
            {
                SeHandler.Instance.Play(0);
            }
            // The coroutine runs up to its first wait at once, so the button is disabled before
            // the closing tweens start and cannot be pressed again while they play.
            this.StartCoroutine(this.WaitReturnButton());
            this.Finished = true;
            this.gameObject.ResetToBeginningWithPlay(2);
        }

        private IEnumerator WaitReturnButton()
        {
            var pt = this.ReturnButton.GetComponent<UIPlayTween>();
            // Without a UIPlayTween on the button, the coroutine ends at once and the button is
            // never disabled.
            if (pt == null)
            {
                yield break;
            }

            this.ReturnButton.isEnabled = false;
            // The first tweener on the play tween target that shares its group sets the wait. With
            // a duration of 0.3 and a delay of 0.2 the button stays disabled for 0.5 seconds, and
            // when no tweener is found it waits zero seconds.
            var tween = Array.Find(pt.tweenTarget.GetComponents<UITweener>(), x => (x.tweenGroup == pt.tweenGroup));
            var WaitTime = (float)0;
            if (tween != null)
            {
                WaitTime = tween.duration + tween.delay;
            }
            yield return new WaitForSeconds(WaitTime);
            this.ReturnButton.isEnabled = true;
        }
    }
}

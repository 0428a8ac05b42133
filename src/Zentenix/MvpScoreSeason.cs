/*
 * Shows the season MVP: team and owner labels, six result and stat label pairs, a half-transparent
 * team logo, and a mini card that opens the large card on double click. Its entry animation
 * includes every UITweener in tween group 1 on this object and on Trophy. Start, SetValue and
 * DisplaySeasonMvp each rewind that group, and the last two then play it forward, so each call
 * restarts the animation from the beginning. SetValue also turns the Effect object on.
 */
using UnityEngine;
using System.Collections.Generic;
using Zentenix;
using Zentenix.Pennant;

namespace Zentenix
{
    public class MvpScoreSeason : MonoBehaviourExtends
    {
        public UILabel teamNameLabel;
        public UILabel ownerNameLabel;
        public List<UILabel> ScoreNameLabels;
        public List<UILabel> resultLabels;
        public MiniCardDrawer MiniCard;
        public GameObject TeamLogoPlace;
        public GameObject Trophy;
        public GameObject Effect;

        private bool mine = new bool();

        private UITexture TeamLogo;
    
        private long playerId = new long();
        private long teamId = new long();

        // Use this for initialization
        void Start()
        {
            // Only group 1 is reset. Tweens in other groups on the same objects keep their state.
            var tweens = gameObject.GetComponents<UITweener>();
            foreach (var tween in tweens)
            {
                if (tween.tweenGroup == 1)
                {
                    tween.ResetToBeginning();
                }
            }
            var tweenT = Trophy.GetComponents<UITweener>();
            foreach (var t in tweenT)
            {
                if (t.tweenGroup == 1)
                {
                    t.ResetToBeginning();
                }
            }
        }

        // Update is called once per frame
        void Update()
        {

        }

        /// <summary>
        /// The order is: rewind the animation, replace the logo, fill the labels and card, then
        /// play the animation forward. This way the animation never runs over stale data.
        /// </summary>
        public void SetValue(MvpScore.SeasonScoreData data)
        {
            //アニメーションを初期化する
            var tweens = gameObject.GetComponents<UITweener>();
            foreach (var tween in tweens)
            {
                if (tween.tweenGroup == 1)
                {
                    tween.ResetToBeginning();
                }
            }
            var tweenT = Trophy.GetComponents<UITweener>();
            foreach (var t in tweenT)
            {
                if (t.tweenGroup == 1)
                {
                    t.ResetToBeginning();
                }
            }

            //前回表示したロゴを削除
            if (TeamLogo != null && TeamLogo.gameObject != null)
            {
                Destroy(TeamLogo.gameObject);
            }

            //ロゴを半透明に表示する
            TeamLogo = MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(TeamLogoPlace.GetComponent<UIWidget>(), data.teamLogo);
            // Alpha 128 of 255 draws the logo at about half opacity.
            TeamLogo.color = new Color32(255, 255, 255, 128);

            //各データをセット
            teamNameLabel.text = data.teamName;
            
            //オーナー名がなく送れる場合があるバグ対応
            UITeamName.SetShiftOwnerInformation(teamNameLabel.gameObject, data.teamName, data.TeamId);

            ownerNameLabel.text = data.ownerName;
            playerId = data.PlayerId;
            teamId = data.TeamId;

            int i = 0;
            // Both loops index by label position, so data.results and data.ScoreNameList must each
            // have at least as many entries as their label lists. ScoreNameList is empty for a
            // type that is neither fielder nor pitcher.
            foreach (var result in resultLabels)
            {
                result.text = data.results[i];
                i++;
            }
            i = 0;
            foreach (var score in ScoreNameLabels)
            {
                score.text = data.ScoreNameList[i];
                i++;
            }

            mine = data.Mine;
            //シーズンMVPカードをセット
            SetMiniCard(data.CardId, data.OriginalPlayerId, data.cardInfo, data.teamLogo);


            var tweens2 = gameObject.GetComponents<UITweener>();
            foreach (var tween in tweens2)
            {
                if (tween.tweenGroup == 1)
                {
                    tween.PlayForward();
                }
            }
            var tweenT2 = Trophy.GetComponents<UITweener>();
            foreach (var t in tweenT2)
            {
                if (t.tweenGroup == 1)
                {
                    t.PlayForward();
                }
            }

            // The effect is turned on here and nothing in this class turns it off again.
            NGUITools.SetActive(Effect, true);
            
        }

        /// <summary>
        /// Same steps as MvpScoreDaily.SetMiniCard. It relies on playerId and teamId having been
        /// set by SetValue first.
        /// </summary>
        private void SetMiniCard(int cardId, long originalPlayerId, List<double> cardInfo, int teamLogo)
        {
            if (cardInfo == null || cardInfo.Count <= 0)
            {
                return;
            }

            var info = new PennantCue.OpenBigCardParam()
            {
                playerId = playerId,
                teamId = teamId,
                teamLogoId = teamLogo
            };

            // player.playerCardId で対象cardが存在しない場合、ベースとなるオリジナルのカードIDで代用する。
            var spec = PlayerInfoExtends.GetPlayerSpec(cardId, originalPlayerId);
            int exR = cardInfo.Count >= 5 ? (int)cardInfo[4] : 0;
            if ((int)cardInfo[0] == (int)Zentenix.Define.Player.Rarity.R_SPECIAL)
            {
                MiniCard.SetOriginalTeamLogo(teamLogo);
            }
            MiniCard.SetPlayerInfo(spec, (Zentenix.Define.Player.Rarity)cardInfo[0],
                                            (int)cardInfo[1], (int)cardInfo[2], mine, exR);
            MiniCard.OnDoubleClickAction = (GameObject go) =>
            {
                var cue = new PennantCue(Cue.Category.UI, PennantCue.Id.OpenBigCard);
                PostCue(cue.With(info));
            };
        }

        //Seasonモードを押下した時の演出出き表示を再生する
        public void DisplaySeasonMvp()
        {

            var tweens3 = gameObject.GetComponents<UITweener>();
            foreach (var tween in tweens3)
            {
                if (tween.tweenGroup == 1)
                {
                    tween.ResetToBeginning();
                }
            }
            var tweenT3 = Trophy.GetComponents<UITweener>();
            foreach (var t in tweenT3)
            {
                if (t.tweenGroup == 1)
                {
                    t.ResetToBeginning();
                }
            }


            var tweens2 = gameObject.GetComponents<UITweener>();
            foreach (var tween in tweens2)
            {
                if (tween.tweenGroup == 1)
                {
                    tween.PlayForward();
                }
            }
            var tweenT2 = Trophy.GetComponents<UITweener>();
            foreach (var t in tweenT2)
            {
                if (t.tweenGroup == 1)
                {
                    t.PlayForward();
                }
            }
        }
    }
}

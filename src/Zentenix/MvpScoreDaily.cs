/*
 * Fills one daily MVP panel, fielder or pitcher, from a ScoreData. It sets the team and owner
 * labels, one result label per entry, the team logo, and a mini card that opens the large card
 * view on double click. SetData stores the player and team ids before calling SetMiniCard, because
 * the double-click payload is built from those fields.
 */
using UnityEngine;
using System.Collections.Generic;
using Zentenix;
using Zentenix.Pennant;

namespace Zentenix
{
    public class MvpScoreDaily : UIElement
    {
        public MiniCardDrawer MiniCard;
        public GameObject TeamLogoPlace;
        public UILabel TeamNameLabel;
        public UITeamName TeamName;
        public UILabel OwnerNameLabel;
        public List<UILabel> ResultLabels;
    
        private UITexture TeamLogo;
    
        private long playerId = new long();
        private long teamId = new long();
        private bool mine = new bool();

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        public void SetData(MvpScore.ScoreData data)
        {
            AllowInput = true;
            TeamNameLabel.text = data.teamName;
            OwnerNameLabel.text = data.ownerName;
            playerId = data.PlayerId;
            teamId = data.TeamId;
            int i = 0;
            // Each label takes the result at its own index, so data.results must have at least as
            // many entries as ResultLabels.
            foreach (var result in ResultLabels)
            {
                result.text = data.results[i];
                i++;
            }
            mine = data.Mine;
            SetMiniCard(data.CardId, data.OriginalPlayerId, data.cardInfo, data.teamLogo);
            // Destroys the logo from the previous call before creating a new one, so logos do not
            // pile up under TeamLogoPlace.
            if (TeamLogo != null && TeamLogo.gameObject != null)
            {
                Destroy(TeamLogo.gameObject);
            }
            TeamLogo = MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(TeamLogoPlace.GetComponent<UIWidget>(), data.teamLogo);
            NGUITools.SetActive(gameObject,true);

            UITeamName.SetShiftOwnerInformation(TeamNameLabel.gameObject, data.teamName, data.TeamId);

        }

        public void SetMiniCard(int cardId, long originalPlayerId, List<double> cardInfo, int teamLogo)
        {
            // With no card info, the method returns early and the mini card keeps whatever it
            // showed before.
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
            // Index 0 of cardInfo is the rarity, indexes 1 and 2 are passed on as ints, and index
            // 4 is optional, defaulting to 0 when fewer than five entries exist.
            int exR = cardInfo.Count >= 5 ? (int)cardInfo[4] : 0;
            if ((int)cardInfo[0] == (int)Zentenix.Define.Player.Rarity.R_SPECIAL)
            {
                MiniCard.SetOriginalTeamLogo(teamLogo);
            }
            MiniCard.SetPlayerInfo(spec, (Zentenix.Define.Player.Rarity)cardInfo[0],
                                            (int)cardInfo[1], (int)cardInfo[2], mine, exR);
            // The payload is captured when the handler is built, so a double click reports the
            // player and team from this call.
            MiniCard.OnDoubleClickAction = (GameObject go) =>
            {
                var cue = new PennantCue(Cue.Category.UI, PennantCue.Id.OpenBigCard);
                PostCue(cue.With(info));
            };
        }
    


    }
}

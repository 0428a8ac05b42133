/*
 * Shows one MVP title entry (title, owner, team, result, score, team logo, medal and mini player
 * card) and lets the user cycle through several entries. The list overload copies the entries,
 * shows the arrow buttons only when there is more than one entry, and displays the first.
 * ShiftPlayer moves a wrap-around index and redisplays through the single-entry overload, which
 * fills the labels and stores the player and team ids. SetMiniCard then reads those stored ids for
 * the card's double-click cue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Zentenix
{
    public class MvpScoreTitle : MonoBehaviourExtends
    {
        public UISprite MvpSprite;
        public MiniCardDrawer MiniCard;
        public UILabel TitleLabel;
        public UILabel ScoreLabel;
        public UILabel ResultLabel;
        public GameObject TeamLogoPlace;
        public UILabel TeamNameLabel;
        public UILabel OwnerNameLabel;
        public GameObject PitcherMedal;

        public GameObject FielderMedal;
        public GameObject ButtonsObject;
        public UIButton LeftAllow;
        public UIButton RightAllow;
        /// <summary>
        /// Not saved by Unity serialization; set by the single-entry SetValue and passed back in
        /// unchanged by ShiftPlayer.
        /// </summary>
        [NonSerialized]
        public int Number;

        private bool mine;
        private UITexture TeamLogo;
        private long playerId;
        private long teamId;
        private int selectedNumber;

        /// <summary>
        /// Keys are TitleScoreData.ScoreType values, the same 0 and 1 that pick the fielder and
        /// pitcher medals; any other ScoreType makes the lookup throw KeyNotFoundException.
        /// </summary>
        private Dictionary<int, string> MvpSpriteDictionary = new Dictionary<int, string>()
        {
            { 0, "UIParts_icon_title_batter_2" },
            { 1, "UIParts_icon_title_pitcher_2" },
        };
        /// <summary>
        /// Private copy of the entries last passed to the list overload; selectedNumber indexes
        /// into it.
        /// </summary>
        private List<MvpScore.TitleScoreData> playerList = new List<MvpScore.TitleScoreData>();

        void Start()
        {
        }

        void Update()
        {

        }

        public void SetValue(List<MvpScore.TitleScoreData> data, int id)
        {
            if (data.IsNullOrEmpty()) return;
            playerList = new List<MvpScore.TitleScoreData>(data);
            // The arrow buttons are only useful when there is a second entry to move to.
            if (data.Count > 1)
            {
                NGUITools.SetActive(ButtonsObject, true);
                EventDelegate.Add(LeftAllow.onClick, () =>
                    {
                        ShiftPlayer(-1);
                    });

                EventDelegate.Add(RightAllow.onClick, () =>
                    {
                        ShiftPlayer(1);
                    });
            }
            else
            {
                NGUITools.SetActive(ButtonsObject, false);
            }
            this.SetValue(data[0], id);
        }
        private void ShiftPlayer(int value)
        {
            if (playerList.IsNullOrEmpty() || playerList.Count <= 1) return;
            // Wraps at both ends: with 3 entries, index 0 and -1 gives 2, and index 2 and +1 gives
            // 0.
            var next = this.selectedNumber + value;
            if (next < 0) next = playerList.Count - 1;
            else if (next >= playerList.Count) next = 0;
            this.selectedNumber = next;
            SetValue(playerList[selectedNumber], this.Number);
        }

        public void SetValue(MvpScore.TitleScoreData data, int id)
        {
            this.Number = id;
            TitleLabel.text = data.title;
            OwnerNameLabel.text = data.ownerName;
            TeamNameLabel.text = data.teamName;
            UITeamName.SetShiftOwnerInformation(TeamNameLabel.gameObject, data.teamName, data.TeamId, false);
            ResultLabel.text = data.result;
            ScoreLabel.text = data.scoreName;
            // playerId and teamId must be stored before SetMiniCard runs, because SetMiniCard
            // builds the OpenBigCard parameters from these fields.
            playerId = data.PlayerId;
            teamId = data.TeamId;
            MvpSprite.spriteName = MvpSpriteDictionary[data.ScoreType];
            mine = data.Mine;
            SetMiniCard(data.CardId, data.OriginalPlayerId, data.cardInfo, data.TeamLogo);
            // The previous logo widget is destroyed first so that repeated calls, such as arrow
            // presses, do not stack logos in TeamLogoPlace.
            if (TeamLogo != null && TeamLogo.gameObject != null)
            {
                DestroyObject(TeamLogo.gameObject);
            }
            TeamLogo = MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(TeamLogoPlace.GetComponent<UIWidget>(),
                data.TeamLogo, false, null);
            NGUITools.SetActive(PitcherMedal, (data.ScoreType == 1));
            NGUITools.SetActive(FielderMedal, (data.ScoreType == 0));
        }

        private void SetMiniCard(Int32 cardId, Int64 originalPlayerId, List<double> cardInfo, int teamLogo)
        {
            // Without card data the mini card keeps whatever it showed before.
            if (cardInfo == null || cardInfo.Count <= 0) return;

            var info = new PennantCue.OpenBigCardParam { playerId = playerId, teamId = teamId, teamLogoId = teamLogo };
            var playerSpec = PlayerInfoExtends.GetPlayerSpec(cardId, originalPlayerId);
            // Level is optional: it is taken from the fifth value when present, otherwise 0.
            var level = cardInfo.Count >= 5 ? (int)cardInfo[4] : 0;
            if ((int)cardInfo[0] == 8)//OBは固定で元オーナーのロゴに
            {
                MiniCard.SetOriginalTeamLogo(teamLogo);
            }
            // cardInfo layout as used here: the first value is the rarity and the second and third
            // are passed as ints to the card.
            MiniCard.SetPlayerInfo(playerSpec, (Define.Player.Rarity)(int)cardInfo[0], (int)cardInfo[1], (int)cardInfo[2], mine, level);
            // info is built at this call, so a double click opens the big card for the entry shown
            // when it was set.
            MiniCard.OnDoubleClickAction = go =>
            {
                var cue = new PennantCue(Cue.Category.UI, PennantCue.Id.OpenBigCard);
                PostCue(cue.With(info));
            };
        }
    }
}

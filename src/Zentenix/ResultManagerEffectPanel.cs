/*
 * Fills a panel showing one manager's effect for a game record: its level, two wrapped effect
 * descriptions, and pitcher and fielder lists that mark the players the effects apply to.
 * ManagerEffectPanelSet is the only entry point. Each call redraws the lists, replaces every mini
 * card under ReplaceArea with a new one, and hooks a double-click that opens the large manager
 * card when a plan is attached.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zentenix.Define.Manager;

namespace Zentenix
{
    public class ResultManagerEffectPanel : MonoBehaviourExtends
    {
        /// <summary>
        /// A planLineId equal to this value selects the default display with no level and
        /// placeholder effect texts.
        /// </summary>
        private const int DefaultManagerId = 0;

        /// <summary>
        /// This value and MaxTextLength are passed as the width and row arguments to JPHyphenation.
        /// </summary>
        private const int MaxRow = 3;

        private const int MaxTextLength = 20;

        //Prefab Inspector
        public UILabel effectName;
        public UILabel effectLv;

        public UILabel[] effectDetails;

        public EffectedTeamColorObject FielderListObject;

        public EffectedTeamColorObject PitcherListObject;

        public GameObject ReplaceArea;
        public GameObject MiniCardPrefab;

        RecordInfo recordInfo;

        /// <summary>
        /// ManagerEffectPanelのセット
        /// </summary>
        public void ManagerEffectPanelSet(RecordInfo record)
        {
            recordInfo = record;

            effectLv.text = string.Empty;

            // 元データのセット
            if (recordInfo.firstTeamBatterList != null && recordInfo.firstTeamPitcherList != null)
            {
                // The lists are drawn first with no affected ids, and drawn again below when
                // effect info exists.
                PitcherListObject.SetData(recordInfo.firstTeamPitcherList, new List<long>());
                FielderListObject.SetData(recordInfo.firstTeamBatterList, new List<long>());
            }

            // 未装着の場合、初期表示
            if (record.manager.info.planLineId == DefaultManagerId)
            {
                effectDetails[0].text = GetText(TextId.MANAGER_DEFAULT_NOT_COLOR);
                effectDetails[1].text = GetText(TextId.MANAGER_DEFAULT_NOT_COLOR);
            }
            // 装着後の場合、プランごとに表示を分けてセットする
            else
            {
                effectLv.text = ManagerDefines.GetManagerEffectLv((Define.Player.Rarity)record.manager.info.rarity, record.manager.info.powerupCount);

                List<string> effectText = ManagerDefines.GetManagerEffectList(record.manager);
                // GetManagerEffectList must return at least two entries, since indexes 0 and 1 are
                // read.
                effectDetails[0].text = StringConversion.JPHyphenation(MaxTextLength, MaxRow, effectText[0]);
                effectDetails[1].text = StringConversion.JPHyphenation(MaxTextLength, MaxRow, effectText[1]);
            }

            // 被効果候補性を色付け
            if (recordInfo.managerEffectInfo != null)
            {
                List<long> effectedPlayerIds = new List<long>();

                foreach (Zentenix.ProtocolService.Param.ManagerEffectInfo effect in recordInfo.managerEffectInfo)
                {
                    effectedPlayerIds.AddRange(effect.playerIds);
                }

                // Player ids from all effects are merged without duplicates, so effects listing
                // [1, 2] and [2, 3] give [1, 2, 3].
                effectedPlayerIds = effectedPlayerIds.Distinct().ToList();
                PitcherListObject.SetData(recordInfo.firstTeamPitcherList, effectedPlayerIds);
                FielderListObject.SetData(recordInfo.firstTeamBatterList, effectedPlayerIds);
            }

            // ミニカードを削除
            int managerCardCount = ReplaceArea.transform.childCount;
            // Unity's Destroy takes effect at the end of the frame, so the child count and indexes
            // stay stable during the loop. The new card added below exists alongside the old ones
            // until then.
            for (int i = 0; i < managerCardCount; i++)
            {
                var child = ReplaceArea.transform.GetChild(i);
                Destroy(child.gameObject);
            }

            // ミニカードを再生
            GameObject oldCard = NGUITools.AddChild(ReplaceArea, MiniCardPrefab);
            var miniCardDrawer = oldCard.GetComponent<MiniCardDrawer>();
            miniCardDrawer.SetManagerInfo(record.manager);
            // 空で無い場合はプランアタッチで
            if (record.manager.info.planLineId != DefaultManagerId)
            {
                // The double-click handler is attached only when a plan is attached; it posts a
                // cue carrying the manager to open the large card.
                miniCardDrawer.OnDoubleClickAction = target => { PostCue(new PennantCue(Cue.Category.UI, PennantCue.Id.OpenBigManagerCard).With(record.manager)); };
            }                          
        }
    }
}

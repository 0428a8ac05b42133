using System.Collections.Generic;
using UnityEngine;

namespace Zentenix.Result
{
    public class SkillInspirationListItem : MonoBehaviourExtends
    {
        /// <summary>
        /// イニング
        /// </summary>
        public UILabel inning;

        /// <summary>
        /// 選手名
        /// </summary>
        public UILabel playerName;

        /// <summary>
        /// スキル名
        /// </summary>
        public UILabel skillName;

        /// <summary>
        /// レベルコストの変換
        /// </summary>
        private readonly Dictionary<int, string> skillLevelCostStar = new Dictionary<int, string>()
        {
            { 1, TextId.COMM_COST1 },{ 2, TextId.COMM_COST2 },{ 3, TextId.COMM_COST3 },{ 4, TextId.COMM_COST4 },{ 5, TextId.COMM_COST5 },
            { 6, TextId.COMM_COST6 },{ 7, TextId.COMM_COST7 },{ 8, TextId.COMM_COST8 },{ 9, TextId.COMM_COST9 },{ 10, TextId.COMM_COST10 },
        };

        /// <summary>
        /// 情報を表示する
        /// </summary>
        /// <param name="prop"></param>
        public void SetProperty(SkillInspirationProperty prop)
        {
            // The INNING wildcard must be set before the inning text is fetched, since GetText
            // fills the wildcard at that moment.
            SetWildCard(TextWildCard.INNING, prop.skill.inningNo.ToString());
            // Only inning value 1 picks the first-half text; every other value, including 0, falls
            // to the second-half text.
            inning.text = prop.skill.inning == 1 ? GetText(TextId.PENNANT_INNING_FIRST_WC) : GetText(TextId.PENNANT_INNING_SECOND_WC);
            playerName.text = prop.playerName;
            skillName.text = prop.skillName;
            // skillRare must be a key from 1 to 10; any other value throws KeyNotFoundException
            // from the dictionary lookup.
            skillName.text += GetText(skillLevelCostStar[prop.skillRare]);
        }
    }

    /// <summary>
    /// Plain data carrier built per row by SkillInspirationPanel and handed to
    /// SkillInspirationListItem.SetProperty.
    /// </summary>
    public class SkillInspirationProperty
    {
        /// <summary>
        /// スキル
        /// </summary>
        public Zentenix.ProtocolService.Param.Skill skill;

        /// <summary>
        /// 選手名
        /// </summary>
        public string playerName;

        /// <summary>
        /// スキル名
        /// </summary>
        public string skillName;

        /// <summary>
        /// スキルのレア度
        /// </summary>
        public int skillRare;
    }

    /// <summary>
    /// スキルインスピレーションパネル
    /// </summary>
    public class SkillInspirationPanel : MonoBehaviourExtends
    {
        /// <summary>
        /// Neither constant is read in the shown code.
        /// </summary>
        private const int ListItemHeight = 52;
        private const int FirstVisibleListItemCount = 8;

        /// <summary>
        /// スキル数
        /// </summary>
        public UILabel skillCount;

        /// <summary>
        /// リスト
        /// </summary>
        public UIScrollView scrollView;

        /// <summary>
        /// リストアイテム
        /// </summary>
        public GameObject skillInspirationListItem;

        /// <summary>
        /// アプリケーションモデル
        /// </summary>
        private ApplicationModel appModel;

        /// <summary>
        /// Start
        /// </summary>
        private void Start()
        {
            // appModel is set in Start, so SetViewData called before Start would hit a null
            // reference on GetSkillItemSpec.
            appModel = MonoBehaviourSingleton<ApplicationModel>.Instance;
        }

        /// <summary>
        /// 一覧表示する
        /// </summary>
        /// <param name="skillList"></param>
        /// <param name="isAnimate"></param>
        public void SetViewData(List<Zentenix.ProtocolService.Param.Skill> skillList, bool isAnimate = false)
        {
            // リストのクリア
            ClearList();

            foreach (var skill in skillList)
            {
                // One row per skill; rows are parented to the scroll view so the UIGrid on the
                // same object lays them out.
                var listItem = NGUITools.AddChild(scrollView.gameObject, skillInspirationListItem);

                SkillInspirationProperty prop = new SkillInspirationProperty();

                PlayerSpec playerSpec = PlayerInfoExtends.GetPlayerSpec(skill.playerId, skill.originalPlayerId);
                prop.playerName = playerSpec.FullName;

                SkillItemSpec skillSpec = appModel.GetSkillItemSpec(skill.skillId);

                prop.skillName = skillSpec.itemSpec.Name;
                prop.skillRare = skillSpec.skillSpec.Level;
                prop.skill = skill;

                var ctl = listItem.GetComponent<SkillInspirationListItem>();
                ctl.SetProperty(prop);
            }

            // Reposition must run after all rows are added, and ResetPosition after that, so the
            // scroll bounds match the new grid.
            scrollView.gameObject.GetComponent<UIGrid>().Reposition();
            scrollView.ResetPosition();

            // 件数表示
            skillCount.text = skillList.Count.ToString();
        }

        /// <summary>
        /// リストのクリア
        /// </summary>
        private void ClearList()
        {
            // Destroy is deferred to end of frame, so DestroyChildren detaches the old children
            // first and they are not laid out with the new ones added in the same call.
            scrollView.gameObject.DestroyChildren();
        }
    }

}

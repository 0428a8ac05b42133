/*
 * Fills a detail panel for the skill center facility from a SkillFacilityInfo. SetDetails rebuilds
 * the facility image, writes the level, creatable skill level and discount labels, and replaces
 * the scroll list with one icon per progress condition. Start wires the cancel and home buttons to
 * one shared handler, which tells them apart with UIButton.current.
 */
using UnityEngine;
using System.Text;
using Zentenix.Define.Skill;

namespace Zentenix
{
    public class SkillCenterDetailPanel : UIElement
    {
        public UISprite CenterImage;
        public UILabel CenterLevel;
        public UILabel CreateLevel;
        public UILabel DiscountTitle;
        public UILabel DiscountRate;

        public UIScrollView ScrollView;

        public GameObject IconItem;

        public UIButtonCustom HomeButton;
        public UIButtonCustom CancelButton;

        public FacilityPrefabManager FacilityPrefabManager;

        /// <summary>
        /// The inspector value of FacilityPrefabManager is replaced here by the singleton instance
        /// that PutFacilityImage uses.
        /// </summary>
        void Start()
        {
            FacilityPrefabManager = MonoBehaviourSingleton<FacilityPrefabManager>.Instance;
            EventDelegate.Add(CancelButton.onClick, OnClick);
            EventDelegate.Add(HomeButton.onClick, OnClick);
            Basic.AllowInput = true;
        }

        /// <summary>
        /// Cancel only plays a sound here. Home also asks the skill scene worker, when one exists,
        /// to go to the home town.
        /// </summary>
        void OnClick()
        {
            if (UIButton.current == CancelButton)
            {
                SeHandler.Instance.Play(SystemSeID.Cancel);
            }
            else if (UIButton.current == HomeButton)
            {
                var worker = SceneManager.FindWorker<SkillSceneWorker>();
                if (worker != null)
                    worker.GoToHomeTown();
                SeHandler.Instance.Play(SystemSeID.Click);
            }
        }

        public void SetDetails(SkillFacilityInfo info)
        {
            //センター画像生成
            CenterImage.gameObject.DestroyChildren();
            PutFacilityImage(CenterImage.gameObject, 6, info.spec.Level);

            //センターレベル表記
            var sb = new StringBuilder();
            sb.Append(GetText(TextId.COMM_PARAMETER_LEVEL));
            sb.Append(info.spec.Level);
            CenterLevel.text = sb.ToString();

            //作成可能レベル表記
            SetWildCard(Zentenix.TextWildCard.Level, info.spec.CreatableSkillLevel.ToString());
            CreateLevel.text = GetText(TextId.SKILL_SYNTHESIS_LEVEL_INFO);

            //割引説明
            if (info.spec.DiscountRate > 0)
            {
                SetWildCard(TextWildCard.Rate, info.spec.DiscountRate.ToString());
                DiscountRate.text = GetText(TextId.SKILL_YP_DISCOUNT_INFO);
                DiscountTitle.gameObject.SetActive(true);
            }
            else
            {
                DiscountTitle.gameObject.SetActive(false);
            }

            //スクロールパネルより一旦リストアイテムを廃棄
            var ChildList = ScrollView.GetComponent<UIGrid>().GetChildList();
            foreach (var item in ChildList)
            {
                // Destroy takes effect only at the end of the frame, so each item is detached
                // first; this keeps it out of the grid's child list when Reposition runs below.
                item.parent = null;
                UnityEngine.Object.Destroy(item.gameObject);
            }

            //スクロールパネルにリストアイテムを生成
            foreach (var i in info.progress)
            {
                var obj = NGUITools.AddChild(ScrollView.gameObject, IconItem);
                var custom = obj.GetComponent<LevelUpIconValue>();
                // A value of 1 marks a met condition, shown with IconValueOff. Unmet conditions
                // get a checkmark when ItemRetrieveCheck passes, then IconValueSet.
                if (i.isComplete == 1)
                {
                    custom.IconValueOff(i.conditionId);
                }
                else
                {
                    if (LevelUpMainPanel.ItemRetrieveCheck(i.conditionId))
                    {
                        custom.CheckmarkSet();
                    }
                    custom.IconValueSet(i.conditionId);
                }
            }
            // The grid is laid out again and the scroll view moved back to its start after the
            // item list changes.
            ScrollView.GetComponent<UIGrid>().Reposition();
            ScrollView.ResetPosition();
        }
        /// <summary>
        /// Does nothing when the manager has no prefab for this type and level. Otherwise it puts
        /// the first sprite at depth 4 and shifts the image by the negative centre of its widget
        /// bounds, so a centre at (10, -20) gives a local position of (-10, 20) and the image is
        /// centred on the parent.
        /// </summary>
        void PutFacilityImage(GameObject parent, int type, int level)
        {
            GameObject image = FacilityPrefabManager.GetPrefab(type, level);
            if (image != null)
            {
                var back = AddChild(parent, image);
                back.GetComponentInChildren<UISprite>().depth = 4;
                Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(back.transform);
                back.transform.localPosition = new Vector3(-bounds.center.x, -bounds.center.y, 0);
            }
        }
    }
}

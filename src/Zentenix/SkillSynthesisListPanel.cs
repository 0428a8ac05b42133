/*
 * Builds a scrolling list of skill synthesis entries, filtered by skill kind (batter or pitcher)
 * and by a level tab from 1 to 6. Data comes in through SetSkillDataProperty or through the
 * coroutines that fetch it from SkillSceneWorker. Both paths then call SetSynthesisItems, which
 * clears the grid, filters the cached list and places two entries per prefab row. Tab clicks go
 * through OnClick, which rebuilds only when the selection really changes. After a synthesis,
 * UpdateSkillNum and UpdateSynthesisDataProperties rewrite held counts in the cached entries,
 * recompute the shortfall flag and redraw the rows that exist without rebuilding them.
 */
using Zentenix;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Zentenix.Define.Skill;

namespace Zentenix
{
    /*
     * 世界/スキルガルーンのスキル合成の画面に関するクラス
     */
    public class SkillSynthesisListPanel : UIElement
    {
        /// <summary>
        /// Buttons assigned in the inspector; OnLevel6 can be replaced in Start by a child lookup.
        /// </summary>
        [System.Serializable]
        public class ButtonGroup
        {
            public UIButtonCustom OnBatter;
            public UIButtonCustom OnPitcher;
            public UIButtonCustom OnLevel1;
            public UIButtonCustom OnLevel2;
            public UIButtonCustom OnLevel3;
            public UIButtonCustom OnLevel4;
            public UIButtonCustom OnLevel5;
            public UIButtonCustom OnLevel6;
        }

        /// <summary>
        /// Start registers all eight buttons with OnClick, so each one must be non-null by then.
        /// </summary>
        public ButtonGroup Buttons;

        //スキルカテゴリ
        public SkillKind selectSkillCategory;

        //スキル強化段階
        public int selectSkillLevel;

        /// <summary>
        /// Parent of the list rows. ClearSynthesisItems reads its UIGrid, so this object must carry
        /// a UIGrid component.
        /// </summary>
        public UIScrollView ScrollView;

        //スキルのプレハブ
        public GameObject SynthesisListItem;

        //合成可能なスキルリスト
        private List<SynthesisDataProperty> synthesisDataProperty;

        private UIPlayTween playListTween;

        private int tweenCounter = 0;

        public override void Awake()
        {
            base.Awake();
            // The UIPlayTween is added at runtime and set to include children, reset on play and
            // drive tweens in group 1.
            playListTween = gameObject.AddComponent<UIPlayTween>();
            playListTween.includeChildren = true;
            playListTween.resetOnPlay = true;
            playListTween.tweenGroup = 1;
        }

        // Use this for initialization
        void Start()
        {
            GameObject go = gameObject.FindChildPath("Tab_Lv/Tab_Lv6");
            if (go != null)
            {
                Buttons.OnLevel6 = go.GetComponent<UIButtonCustom>();
            }

            // All eight buttons share one handler, and OnClick tells them apart through
            // UIButton.current.
            EventDelegate.Add(Buttons.OnBatter.onClick, OnClick);
            EventDelegate.Add(Buttons.OnPitcher.onClick, OnClick);
            EventDelegate.Add(Buttons.OnLevel1.onClick, OnClick);
            EventDelegate.Add(Buttons.OnLevel2.onClick, OnClick);
            EventDelegate.Add(Buttons.OnLevel3.onClick, OnClick);
            EventDelegate.Add(Buttons.OnLevel4.onClick, OnClick);
            EventDelegate.Add(Buttons.OnLevel5.onClick, OnClick);
            EventDelegate.Add(Buttons.OnLevel6.onClick, OnClick);

            // Level 0 matches no tab and marks "no level chosen yet". SetSkillDataProperty and
            // RefleshSynthesisList check for it before choosing a default level.
            selectSkillCategory = SkillKind.Batter;
            selectSkillLevel = 0;

            Basic.AllowInput = true;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        /// <summary>
        /// The old values are kept so the sound and the rebuild happen only on a real change. For
        /// example, clicking Level3 while level 3 is already selected does nothing.
        /// </summary>
        private void OnClick()
        {
            SkillKind oldSkillCategory = selectSkillCategory;
            int oldSkillLevel = selectSkillLevel;

            // A category button changes only the category and a level button only the level, so
            // the other half of the filter keeps its value.
            if (UIButton.current == Buttons.OnBatter)
            {
                selectSkillCategory = SkillKind.Batter;
            }
            else if (UIButton.current == Buttons.OnPitcher)
            {
                selectSkillCategory = SkillKind.Pitcher;
            }
            else if (UIButton.current == Buttons.OnLevel1)
            {
                selectSkillLevel = 1;
            }
            else if (UIButton.current == Buttons.OnLevel2)
            {
                selectSkillLevel = 2;
            }
            else if (UIButton.current == Buttons.OnLevel3)
            {
                selectSkillLevel = 3;
            }
            else if (UIButton.current == Buttons.OnLevel4)
            {
                selectSkillLevel = 4;
            }
            else if (UIButton.current == Buttons.OnLevel5)
            {
                selectSkillLevel = 5;
            }
            else if (UIButton.current == Buttons.OnLevel6)
            {
                selectSkillLevel = 6;
            }

            if (oldSkillCategory != selectSkillCategory || oldSkillLevel != selectSkillLevel)
            {
                // Category buttons play the Click sound and level tabs play TabSwitch.
                if (UIButton.current == Buttons.OnBatter || UIButton.current == Buttons.OnPitcher)
                {
                    SeHandler.Instance.Play(SystemSeID.Click);
                }
                else
                {
                    SeHandler.Instance.Play(SystemSeID.TabSwitch);
                }

                SetSynthesisItems();
            }
        }

        /// <summary>
        /// Stores the caller's list object itself, so UpdateSynthesisDataProperties later changes
        /// the same entry objects the caller holds.
        /// </summary>
        public void SetSkillDataProperty(List<SynthesisDataProperty> propList, int usableOwnerLevel)
        {
            synthesisDataProperty = propList;
            // Only when no level is chosen yet does the panel adopt usableOwnerLevel and switch on
            // that tab's toggle. A value outside 1–6 changes no toggle but still becomes the level
            // filter. If that value is 0, the default is applied again on the next call.
            if (selectSkillLevel == 0)
            {
                selectSkillLevel = usableOwnerLevel;
                switch (selectSkillLevel)
                {
                    case 1:
                        {
                            Buttons.OnLevel1.gameObject.GetComponent<UIToggle>().Set(true);
                        }
                        break;
                    case 2:
                        {
                            Buttons.OnLevel2.gameObject.GetComponent<UIToggle>().Set(true);
                        }
                        break;
                    case 3:
                        {
                            Buttons.OnLevel3.gameObject.GetComponent<UIToggle>().Set(true);
                        }
                        break;
                    case 4:
                        {
                            Buttons.OnLevel4.gameObject.GetComponent<UIToggle>().Set(true);
                        }
                        break;
                    case 5:
                        {
                            Buttons.OnLevel5.gameObject.GetComponent<UIToggle>().Set(true);
                        }
                        break;
                    case 6:
                        {
                            Buttons.OnLevel6.gameObject.GetComponent<UIToggle>().Set(true);
                        }
                        break;
                    default:
                        break;
                }
            }
            // Rebuilds every time, even if the selection is unchanged, because the data itself may
            // be new.
            SetSynthesisItems();
        }

        /// <summary>
        /// 受け取ったデータからスキル合成可能リストを作成して、画面に表示する。
        /// </summary>
        private void SetSynthesisItems()
        {
            // Clears first so rows never pile up across rebuilds.
            ClearSynthesisItems();

            //フィルタリングをかける
            List<SynthesisDataProperty> filteringList = GetFilteringList(synthesisDataProperty, selectSkillCategory, selectSkillLevel);
            // An empty filter result leaves the grid empty and skips the scroll reset and the row
            // layout.
            if (filteringList.Count <= 0)
            {
                return;
            }

            List<GameObject> itemList = new List<GameObject>();

            for (int row = 0; row < filteringList.Count; row++)
            {
                GameObject item = NGUITools.AddChild(ScrollView.gameObject, SynthesisListItem);
                itemList.Add(item);

                //左側
                SynthesisDataProperty prop1 = filteringList[row];
                SkillSynthesisListItem itemInfo = item.GetComponent<SkillSynthesisListItem>();
                itemInfo.SetSkillListItem(0, prop1);
                // Moves to the entry for the right slot; the loop increment then steps past it.
                row++;

                //右側
                if (row < filteringList.Count)
                {
                    SynthesisDataProperty prop2 = filteringList[row];
                    itemInfo.SetSkillListItem(1, prop2);
                    itemInfo.SetEnable(true, true);
                }
                else
                {
                    // With an odd count the last row shows only its left slot.
                    itemInfo.SetEnable(true, false);
                }
            }

            ScrollView.ResetPosition();
            ScrollView.Scroll(0);

            // For each row, removes the position tweens so prefab animations cannot move it,
            // places it at y = -120 × i (row 2 at -240) and sets its sprite to opaque white.
            for (int i = 0; i < itemList.Count; ++i)
            {
                GameObject go = itemList[i];

                Destroy(go.GetComponent<TweenPosition>());
                go.transform.localPosition = new Vector3(0, -120 * i, 0);

                UITweener twn = go.GetComponent<UITweener>();
                if (twn != null)
                {
                    Destroy(twn);
                }

                UISprite sprite = go.GetComponent<UISprite>();
                if (sprite != null)
                {
                    sprite.color = new Color(1, 1, 1, 1);
                }
            }
        }

        /// <summary>
        /// スキルリストをクリアする
        /// </summary>
        private void ClearSynthesisItems()
        {
            // Each child is detached before Destroy because Unity destroys at the end of the
            // frame. Detaching takes old rows out of the hierarchy at once, before new rows are
            // added under the same parent.
            List<Transform> childList = ScrollView.GetComponent<UIGrid>().GetChildList();
            foreach (Transform child in childList)
            {
                child.parent = null;
                Destroy(child.gameObject);
            }
        }

        /// <summary>
        /// スキルカガテゴリとレベルの条件でフィルタリングする
        /// </summary>
        /// <param name="list">フィルタリング前のリスト(データ)</param>
        /// <param name="category">スキルカテゴリ</param>
        /// <param name="level">スキル強化段階</param>
        /// <returns>フィルタリング後のリスト(データ)</returns>
        private List<SynthesisDataProperty> GetFilteringList(List<SynthesisDataProperty> list, SkillKind category, int level)
        {
            // Keeps entries whose skill kind and level both match, in their original order. The
            // input list must not be null, because foreach over null throws.
            List<SynthesisDataProperty> newList = new List<SynthesisDataProperty>();
            foreach(SynthesisDataProperty prop in list)
            {
                if(prop.skillData.kind == category && prop.skillData.level == level)
                {
                    newList.Add(prop);
                }
            }
            return newList;
        }

        /// <summary>
        /// Waits for fresh data from the scene worker, then applies the same default-level rule as
        /// SetSkillDataProperty and rebuilds.
        /// </summary>
        public IEnumerator RefleshSynthesisList(int usableOwnerLevel)
        {
            // yield return StartCoroutine suspends until the nested coroutine has finished, so
            // synthesisDataProperty has been replaced before the code below runs.
            yield return StartCoroutine(GetSynthesisDataList());

            if (selectSkillLevel == 0)
            {
                selectSkillLevel = usableOwnerLevel;
                switch (selectSkillLevel)
                {
                    case 1:
                        {
                            Buttons.OnLevel1.gameObject.GetComponent<UIToggle>().Set(true);
                        }
                        break;
                    case 2:
                        {
                            Buttons.OnLevel2.gameObject.GetComponent<UIToggle>().Set(true);
                        }
                        break;
                    case 3:
                        {
                            Buttons.OnLevel3.gameObject.GetComponent<UIToggle>().Set(true);
                        }
                        break;
                    case 4:
                        {
                            Buttons.OnLevel4.gameObject.GetComponent<UIToggle>().Set(true);
                        }
                        break;
                    case 5:
                        {
                            Buttons.OnLevel5.gameObject.GetComponent<UIToggle>().Set(true);
                        }
                        break;
                    case 6:
                        {
                            Buttons.OnLevel6.gameObject.GetComponent<UIToggle>().Set(true);
                        }
                        break;
                    default:
                        break;
                }
            }
            SetSynthesisItems();
        }

        /// <summary>
        /// 画面に表示されている一つのアイテムの、必要素材所持数を、サーバーから取ってきた結果に更新する
        /// </summary>
        /// <param name="synthesizeProperty">作成したスキル情報</param>
        public void UpdateSynthesisDataProperties(SynthesisDataProperty synthesizeProperty)
        {
            // For every cached entry, each material's held count is overwritten by the made
            // skill's own count when the ids match, and by the count of a matching material used
            // in the synthesis. That second loop runs after the first, so its value wins when both
            // match.
            foreach (SynthesisDataProperty prop in synthesisDataProperty)
            {
                foreach (SynthesisMaterialParam mat in prop.materials)
                {
                    if (mat.id == synthesizeProperty.skillData.id)
                    {
                        mat.count = synthesizeProperty.skillData.count;
                    }

                    foreach (SynthesisMaterialParam synMat in synthesizeProperty.materials)
                    {
                        if (mat.id == synMat.id)
                        {
                            mat.count = synMat.count;
                        }
                    }
                }
                // isLessCost is reset, then set to true at the first material needing more than is
                // held. For example, num 3 against count 2 makes it true.
                prop.isLessCost = false;
                foreach (var mat in prop.materials)
                {
                    if (mat.num > mat.count)
                    {
                        prop.isLessCost = true;
                        break;
                    }
                }
            }
            // Re-applies each SkillListItem's own parameter so its display redraws from the
            // changed entry objects.
            SkillListItem[] itemProperty = ScrollView.GetComponentsInChildren<SkillListItem>();
            foreach (var item in itemProperty)
            {
                item.SetParameter(item.GetParameter());
            }
        }

        /// <summary>
        /// 画面に表示されている一つのアイテムの、必要素材所持数、所持数を、サーバーから取ってきた結果に更新する
        /// </summary>
        /// <param name="skillId">作成したスキルのID</param>
        /// <param name="num">所持数</param>
        public IEnumerator UpdateSkillNum(int skillId, int num)
        {
            // Fetches a fresh list first, then sets the count on every entry with a matching id in
            // that new list and passes each one on to update the material counts.
            yield return StartCoroutine(GetSynthesisDataList());
            foreach (SynthesisDataProperty skill in synthesisDataProperty)
            {
                if (skill.skillData.id == skillId)
                {
                    skill.skillData.count = num;
                    UpdateSynthesisDataProperties(skill);
                }
            }
        }

        /// <summary>
        /// Waits for the skill list and then the material list, in that order, before replacing the
        /// cached entries with the worker's synthesis data.
        /// </summary>
        private IEnumerator GetSynthesisDataList()
        {
            SkillSceneWorker sceneWorker = SceneManager.FindWorker<SkillSceneWorker>();
            yield return StartCoroutine(sceneWorker.WaitGetSkillList());
            yield return StartCoroutine(sceneWorker.WaitGetMaterialList());
            synthesisDataProperty = sceneWorker.GetSkilSynthesisDataList();
        }
    }
}

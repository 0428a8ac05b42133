/*
 * Builds a scrollable list of manager cards, sorts it, adds status marks to each card and plays a
 * staggered slide-in. SetManagerList sorts the incoming cards by the team order from
 * ApplicationModel, keeps owned type-3 managers plus all other types, updates the owned-count
 * label, then calls DataSet. DataSet picks the organization-style or support-style builder from
 * Type. Each builder clears the scroll content, adds one prefab per manager that is not on the
 * exclusion list, and then lays the items out directly or through SetupListAnimation.
 * SetExclusionList and SetOrganizationGameType change state that only takes effect when the list
 * is rebuilt.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zentenix.Define;
using Zentenix.Define.Player;

namespace Zentenix
{
    public class ManagerListPanel : MonoBehaviourExtends
    {
        /// <summary>
        /// Vertical spacing between rows in local units; row i sits at y = -96 * i.
        /// </summary>
        private const int ListItemHeight = 96;

        /// <summary>
        /// Only this many leading rows get the slide-in tween; rows after them are placed at once.
        /// </summary>
        private const int ListMaxNum = 5;

        /// <summary>
        /// Managers with this many remaining days or fewer show the contract-shortage effect,
        /// unless they already carry a higher-priority mark.
        /// </summary>
        private const int ContractDaysLimit = 7;

        /// <summary>
        /// Extra tween delay added per row, so row j starts 0.2 + 0.1 * j seconds after the list
        /// opens.
        /// </summary>
        private const float ListAnimationDeley = 0.1f;

        public enum ListType
        {
            TeamOrganization,
            ExtendContact,
            ContactFree,
            SupportCenter
        }

        /// <summary>
        /// Handlers the owner sets before the list is built; the builders copy OnDrop, OnDragStart
        /// and OnDragEnd into each drag item, while the click handlers read Callbacks only when a
        /// click happens.
        /// </summary>
        public class CallbackGroup
        {
            public System.Func<GameObject, GameObject, bool> OnDrop;
            public System.Action<GameObject> OnDragStart;
            public System.Action<GameObject> OnDragEnd;
            public System.Action<GameObject, ManagerCard> OnClick;
            public System.Action<GameObject, ManagerCard> OnDoubleClick;
            public System.Action<GameObject, PlayerListItemProperty> OnItemCustomize;
        }

        public ListType Type;

        public UIScrollViewCustom ScrollView;

        public GameObject managerDetailPrefab;

        public PropertyReference managerNumberOwned;

        public UILabel notManagerMessage;

        public CallbackGroup Callbacks = new CallbackGroup();

        /// <summary>
        /// planLineId values to leave out when the list is built.
        /// </summary>
        private List<int> excludeManagerList = new List<int>();

        private List<ManagerDetailValues> listItem = new List<ManagerDetailValues>();

        /// <summary>
        /// Filtered and ordered cards that the builders iterate; it stays null until SetManagerList
        /// runs, which SetExclusionList uses to tell whether the list is already shown.
        /// </summary>
        private List<ManagerCard> defaultManagerCards;

        private ManagerDetailValues lastClickItem;

        private CommonDefine.GameBattleType organizationGameType = CommonDefine.GameBattleType.None;

        /// <summary>
        /// planLineId that gets the registration mark when Type is TeamOrganization and the game
        /// type is GVG.
        /// </summary>
        private int firstManagerId;

        private void Start()
        {
        }

        private void Update()
        {
        }

        public void SetManagerList(List<ManagerCard> ManagerCards, int ManagerId = 0, bool noAnimation = false)
        {
            firstManagerId = ManagerId;

            // OrderBy keys on the team's index in this list. A team that is not in it gets index
            // -1 and sorts first, and ties keep their input order because OrderBy is stable.
            List<TeamNo> order = MonoBehaviourSingleton<ApplicationModel>.Instance.GetNPBSortingOrder();

            var orderedItems = ManagerCards.OrderBy(manager => order.IndexOf(manager.spec.TeamNumber));
            ManagerCards = orderedItems.ToList();

            // Unowned type-3 managers are dropped. Owned type-3 managers come first and every
            // other type follows, each group in sorted order. For example, with A (type 3, owned),
            // B (type 3, unowned), C (type 1, owned) and D (type 2, unowned), the result is [A, C,
            // D].
            defaultManagerCards = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(ManagerCards, (ManagerCard n) => n.info.hasFlag == 1 && n.spec.ManagerType == 3));
            List<ManagerCard> otherManagers = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(ManagerCards, (ManagerCard n) => n.spec.ManagerType != 3));
            defaultManagerCards.AddRange(otherManagers);
            int ownedCount = System.Linq.Enumerable.Count(System.Linq.Enumerable.Where(defaultManagerCards, (ManagerCard n) => n.info.hasFlag == 1));
            // Shows owned count, the slash text, then the total; for the [A, C, D] case that is 2,
            // the slash, then 3.
            managerNumberOwned.Set(ownedCount + GetText(TextId.COMM_SLASH) + defaultManagerCards.Count);

            if (notManagerMessage != null)
            {
                // Tests the full sorted input rather than the filtered list, so the message stays
                // hidden if every input card is an unowned type-3 manager.
                if (ManagerCards.Count <= 0)
                {
                    this.notManagerMessage.text = GetText(TextId.COMM_NOT_MANAGER);
                    this.notManagerMessage.gameObject.SetActive(true);
                }
                else
                {
                    this.notManagerMessage.gameObject.SetActive(false);
                }
            }

            DataSet(noAnimation);
        }

        private void DataSet(bool noAnimation = false)
        {
            switch (Type)
            {
                case ListType.TeamOrganization:
                case ListType.ExtendContact:
                case ListType.ContactFree:
                    DataSetOrganization(noAnimation);
                    break;
                case ListType.SupportCenter:
                    DataSetSupport(noAnimation);
                    break;
            }
        }

        private void DataSetOrganization(bool noAnimation)
        {
            this.ScrollView.GetComponent<UIScrollContent>().ClearAll();
            List<GameObject> gameObjects = new List<GameObject>();
            foreach (var info in defaultManagerCards)
            {
                // FirstOrDefault returns the matching id itself, so an id of 0 or below never
                // counts as found and is never excluded.
                if (excludeManagerList.Count > 0 && System.Linq.Enumerable.FirstOrDefault(excludeManagerList, i => i == info.info.planLineId) > 0)
                {
                    // リストに存在したら追加しない
                    continue;
                }

                GameObject gameObject = this.ScrollView.gameObject.AddChild(managerDetailPrefab);
                ManagerDetailValues component = gameObject.GetComponent<ManagerDetailValues>();

                gameObjects.Add(gameObject);

                component.miniCard.EnableDragAndDrop = false;
                // Only one mark is applied per card, in priority order: the GVG registration mark
                // for firstManagerId, then FirstTeam for a manager registered in any match, then
                // the contract-shortage effect.
                if (Type == ListType.TeamOrganization && organizationGameType == CommonDefine.GameBattleType.GVG && firstManagerId == info.info.planLineId)
                {
                    // 編成なら登録済みのマネージャーは大きい丸付き
                    component.miniCard.Param.Status.RegistrationIn = true;
                }
                else if (info.info.registPennant == 1 || info.info.registExciteMatch == 1 || info.info.registGvgEvent == 1)
                {
                    // 試合に出る監督なら大きい丸付き
                    component.miniCard.Param.Status.FirstTeam = true;
                }
                else if (info.info.remaining <= ContractDaysLimit)
                {
                    // 残り日数が少ない監督なら契約マーク
                    component.miniCard.Widgets.EffectStudyAbroadConstractShortage.SetActive(true);
                }

                // The card comes from the clicked object's MiniCardDrawer when the click happens,
                // not from the loop variable.
                component.miniCard.OnDoubleClickAction = delegate (GameObject target)
                {
                    MiniCardDrawer drawer = target.GetComponent<MiniCardDrawer>();
                    Callbacks.OnDoubleClick.Call(target, drawer.mCard);
                };
                component.miniCard.OnClickAction = delegate (GameObject target)
                {
                    MiniCardDrawer drawer = target.GetComponent<MiniCardDrawer>();
                    Callbacks.OnClick.Call(target, drawer.mCard);
                };

                // Only ExtendContact can set this to true, so drag and drop is wired only for
                // managers in that mode whose contract is not yet extended.
                bool allowEdit = false;
                var ddp = component.miniCard.GetComponent<UITeamOrganizationDragDropItem>();
                if (Type == ListType.ExtendContact)
                {
                    // A manager whose contract is already extended keeps no click handler and
                    // shows the Extended status.
                    if (info.info.contractFlag > 0)
                    {
                        // 契約延長済みの場合はクリック不可にする
                        allowEdit = false;
                        component.miniCard.Param.Status.Extended = true;
                    }
                    else
                    {
                        // 再度クリック出来る様に
                        allowEdit = true;
                    }
                    if (allowEdit)
                    {
                        component.miniCard.OnClickAction = delegate (GameObject target)
                        {
                            MiniCardDrawer minicDrawer = target.GetComponent<MiniCardDrawer>();
                            this.Callbacks.OnClick.Call(target, minicDrawer.mCard);
                        };
                    }
                    else
                    {
                        component.miniCard.OnClickAction = null;
                    }
                }
                if (Type == ListType.ContactFree)
                {
                    // In ContactFree mode a manager registered in pennant, excite match or GVG
                    // event loses its click handler, while double-click still works.
                    if (info.info.registPennant == 1 || info.info.registExciteMatch == 1 || info.info.registGvgEvent == 1)
                    {
                        // 試合に出る監督の場合はクリック不可にする
                        allowEdit = false;
                        component.miniCard.OnClickAction = null;
                    }
                }


                // この画面ではドラッグドロップは編成画面で通常ユニットに行われている処理と同じことを行う
                // ドラッグドロップアイテムがセットされている前提で、アタッチしてドラッグドロップを動作させる。
                if (allowEdit && ddp)
                {
                    ddp.OnDropAction = Callbacks.OnDrop;
                    ddp.OnDragStartAction = Callbacks.OnDragStart;
                    ddp.OnDragEndAction = Callbacks.OnDragEnd;
                }

                // The card data is applied only after the marks and handlers are configured.
                component.SetManagerData(info);
                listItem.Add(component);
            }

            if (noAnimation)
            {
                // Without animation the tween is removed so it cannot move the item later, and
                // items are placed directly at ListItemHeight steps (e.g. the third item at y = -192).
                for (int j = 0; j < gameObjects.Count; j++)
                {
                    GameObject gameObject = gameObjects[j];
                    Object.Destroy(gameObject.GetComponent<TweenPosition>());
                    gameObject.transform.localPosition = new Vector3(0f, -ListItemHeight * j, 0f);
                }
            }
            else
            {
                // SortSimple runs before the items are positioned by hand in SetupListAnimation.
                this.ScrollView.GetComponent<UIScrollContent>().SortSimple();
                SetupListAnimation(this.ScrollView, gameObjects, ListItemHeight, ListMaxNum, 0.2f, ListAnimationDeley);
            }
        }

        /// <summary>
        /// Works like DataSetOrganization but reads a SupportManagerListItem. Its match check
        /// leaves out the GVG event, it has no mode-specific click rules, and it gates clicks on
        /// the item's Clickable flag.
        /// </summary>
        private void DataSetSupport(bool noAnimation)
        {
            this.ScrollView.GetComponent<UIScrollContent>().ClearAll();
            List<GameObject> gameObjects = new List<GameObject>();
            foreach (var info in defaultManagerCards)
            {
                if (excludeManagerList.Count > 0 && System.Linq.Enumerable.FirstOrDefault(excludeManagerList, i => i == info.info.planLineId) > 0)
                {
                    // リストに存在したら追加しない
                    continue;
                }

                GameObject gameObject = this.ScrollView.gameObject.AddChild(managerDetailPrefab);
                SupportManagerListItem item = gameObject.GetComponent<SupportManagerListItem>();

                gameObjects.Add(gameObject);

                item.miniCard.EnableDragAndDrop = false;
                // Unlike the organization list, GVG event registration alone does not earn the
                // FirstTeam mark here.
                if (info.info.registPennant == 1 || info.info.registExciteMatch == 1)
                {
                    // 試合に出る監督なら大きい丸付き
                    item.miniCard.Param.Status.FirstTeam = true;
                }
                else if (info.info.remaining <= ContractDaysLimit)
                {
                    // 残り日数が少ない監督なら契約マーク
                    item.miniCard.Widgets.EffectStudyAbroadConstractShortage.SetActive(true);
                }

                item.miniCard.OnDoubleClickAction = delegate (GameObject target)
                {
                    MiniCardDrawer drawer = target.GetComponent<MiniCardDrawer>();
                    Callbacks.OnDoubleClick.Call(target, drawer.mCard);
                };
                item.miniCard.OnClickAction = delegate (GameObject target)
                {
                    // Clickable is read when the click happens, so the item can switch clicks on
                    // or off after the list is built.
                    if (item.Clickable)
                    {
                        MiniCardDrawer drawer = target.GetComponent<MiniCardDrawer>();
                        Callbacks.OnClick.Call(target, drawer.mCard);
                    }
                };

                bool allowEdit = false;
                var ddp = item.miniCard.GetComponent<UITeamOrganizationDragDropItem>();

                // この画面ではドラッグドロップは編成画面で通常ユニットに行われている処理と同じことを行う
                // ドラッグドロップアイテムがセットされている前提で、アタッチしてドラッグドロップを動作させる。
                if (allowEdit && ddp)
                {
                    ddp.OnDropAction = Callbacks.OnDrop;
                    ddp.OnDragStartAction = Callbacks.OnDragStart;
                    ddp.OnDragEndAction = Callbacks.OnDragEnd;
                }

                item.SetManagerData(info);
                listItem.Add(item);
            }

            if (noAnimation)
            {
                // Same direct layout as the organization list: the tween component is removed and
                // each row is placed at its final slot.
                for (int j = 0; j < gameObjects.Count; j++)
                {
                    GameObject gameObject = gameObjects[j];
                    Object.Destroy(gameObject.GetComponent<TweenPosition>());
                    gameObject.transform.localPosition = new Vector3(0f, -ListItemHeight * j, 0f);
                }
            }
            else
            {
                this.ScrollView.GetComponent<UIScrollContent>().SortSimple();
                SetupListAnimation(this.ScrollView, gameObjects, ListItemHeight, ListMaxNum, 0.2f, ListAnimationDeley);
            }
        }

        /// <summary>
        /// Rows are first placed at their final slots so that ResetPosition measures the full
        /// content height. Then the first few rows are moved below the panel to start their tweens
        /// from there.
        /// </summary>
        private void SetupListAnimation(UIScrollView scrollView, List<GameObject> itemList, int itemHeight, int itemCountInPage, float startDelay, float incrementalDelay)
        {
            for (int i = 0; i < itemList.Count; i++)
            {
                GameObject gameObject = itemList[i].gameObject;
                gameObject.transform.localPosition = new Vector3(0f, -itemHeight * i, 0f);
            }
            scrollView.ResetPosition();
            // With 3 items and itemCountInPage 5, all 3 animate; with 8 items, rows 0 to 4 animate
            // and rows 5 to 7 are placed directly.
            int animatedCount = Mathf.Min(itemList.Count, itemCountInPage);
            // Starting one panel height below the top keeps the animated rows out of view until
            // their tweens run.
            float y = -scrollView.panel.height;
            for (int j = 0; j < animatedCount; j++)
            {
                GameObject animatedItem = itemList[j].gameObject;
                TweenPosition tweenPosition = animatedItem.GetComponent<TweenPosition>();
                tweenPosition.from = new Vector3(0f, y, 0f);
                tweenPosition.to = new Vector3(0f, -itemHeight * j, 0f);
                // Row 0 waits 0.2 s and row 4 waits 0.6 s when called with the builders'
                // arguments.
                tweenPosition.delay = startDelay + incrementalDelay * j;
                animatedItem.transform.localPosition = new Vector3(0f, y, 0f);
            }
            for (int k = animatedCount; k < itemList.Count; k++)
            {
                GameObject obj = itemList[k];
                // Removing the tween keeps it from moving rows that are placed statically.
                Object.Destroy(obj.GetComponent<TweenPosition>());
                obj.transform.localPosition = new Vector3(0f, -itemHeight * k, 0f);
            }
        }

        public void SetExclusionList(List<int> managerIdList)
        {
            // Copies the caller's list, so later changes to it do not affect this panel.
            excludeManagerList = new List<int>(managerIdList);

            // すでに表示しているとき
            if (defaultManagerCards != null)
            {
                // Rebuilds without animation so the exclusion applies at once; before
                // SetManagerList the list is only stored and used on the first build.
                DataSet(true);
            }
        }

        /// <summary>
        /// Resets the scroll to the top and waits one frame before starting the open tween.
        /// </summary>
        public IEnumerator managerListOpen()
        {
            //一番上に戻す
            this.ScrollView.GetComponent<UIScrollView>().ResetPosition();
            //アニメーションの1フレーム不備でスクロールしない様子が稀に見られるので調整
            yield return 0;

            SelectPlayerListPanel.PlayOpenTween(this);
        }
        /// <summary>
        /// Starts the open sequence as a coroutine on this component.
        /// </summary>
        public void AnimateList()
        {
            StartCoroutine(managerListOpen());
        }

        /// <summary>
        /// 編成画面内で使用するか設定
        /// </summary>
        public void SetOrganizationGameType(CommonDefine.GameBattleType gameType)
        {
            // Marks are assigned while the list is built, so this must be called before
            // SetManagerList or SetExclusionList for the GVG mark to appear.
            organizationGameType = gameType;
        }
    }

}

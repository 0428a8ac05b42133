/*
 * Window listing the effects of the equipped manager and its two coaches. Open first loads the
 * mini-card prefab asynchronously, and only in the callback builds the UI and opens the window.
 * InitializeUI hides the row template, recreates the scroll list and adds one row per card in the
 * order manager, coach 1, coach 2. Each row receives two wrapped effect lines, a title, a level
 * label and an instantiated mini card.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zentenix
{
    // ロスターマネージャーメインにある各リストアイテムの情報をセット
    public class ManagerEffectPanel : AppUIWindow
    {
        // Grid内の最大行数
        private const int MaxRow = 3;
        // 半角換算で最大表示文字数は20文字まで対応
        private const int MaxTextLength = 20;

        /// <summary>
        /// マネージャーデータ
        /// </summary>
        private ManagerInfo m_managerInfo;
        /// <summary>
        /// 閉じるボタン
        /// </summary>
        private AppUIButton m_closeButton;
        /// <summary>
        ///  スクロールビュー用
        /// </summary>
        private AppUIScrollViewController m_scrollViewController;
        /// <summary>
        /// マネージャースクロールビューのアイテムのプレハブ
        /// </summary>
        private GameObject managerPrefab;

        // レアリティ
        private UILabel ManagerLv;
        // 効果説明(1行目)
        private UILabel ManagerEffect1;
        // 効果説明(2行目)
        private UILabel ManagerEffect2;

        /// <summary>
        /// The loaded mini-card prefab; it is instantiated once under every row.
        /// </summary>
        private GameObject miniCard;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="go"></param>
        public ManagerEffectPanel(AppUIControl parent, GameObject go, ManagerInfo managerInfo)
            : base(parent, go, AppUIWindow.Type.None, true, true)
        {
            // Read only in InitializeUI, which runs after the asynchronous load in Open.
            this.m_managerInfo = managerInfo;
        }

        /// <summary>
        /// 解放
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// 更新処理
        /// </summary>
        /// <param name="elapsedTime"></param>
        public override void Update(float elapsedTime)
        {
            base.Update(elapsedTime);
        }

        /// <summary>
        /// 開く
        /// </summary>
        public override void Open()
        {
            // base.Open runs inside the load callback, so the window is not shown until the prefab
            // is loaded and all rows are built.
            MiniCardUtility.LoadAsync((g) =>
            {
                this.miniCard = g;
                // Puts the prefab on the "NGUI : UITop" layer; copies made from it in the rows
                // start on that layer.
                NGUITools.SetLayer(this.miniCard, LayerMask.NameToLayer("NGUI : UITop"));
                InitializeUI();
                base.Open();
            });
        }

        /// <summary>
        /// 「もどる」ボタンが押された
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void OnClickClose(object sender, object args)
        {
            // Plays the click sound, then closes the window.
            SeHandler.Play(SystemSeID.Click);
            this.Close();
        }

        /// <summary>
        /// UIの初期化
        /// </summary>
        private void InitializeUI()
        {
            // Both objects are found by path under PanelRoot; scrollView is dereferenced below, so
            // it must exist.
            GameObject scrollView = UnityExtention.FindChildPath(PanelRoot, "Scroll View");
            GameObject scrollbar = UnityExtention.FindChildPath(PanelRoot, "Scroll Bar");

            // マネージャー選手のプレハブ
            this.managerPrefab = UnityExtention.FindChild(this.gameObject, "Listitem_Manager");
            if (this.managerPrefab != null)
            {
                // The template is moved next to the scroll view and deactivated, so it serves only
                // as a clone source and never shows as a row.
                this.managerPrefab.transform.parent = scrollView.transform.parent;
                this.managerPrefab.SetActive(false);
            }

            AppUIButton closeButton = this.GetButton("Panel_Manager_Effect/Button_Close");
            if (closeButton != null)
            {
                // Clicking the close button empties the scroll list; the check covers a click
                // before the controller below has been assigned.
                closeButton.onClick += (object sender, object args) =>
                {
                    if (this.m_scrollViewController != null)
                    {
                        this.m_scrollViewController.RemoveAll();
                    }
                };
            }
            this.m_scrollViewController = new AppUIScrollViewController(scrollView, scrollbar, false);
            // Cleared before adding, so exactly the three rows below are present.
            this.m_scrollViewController.RemoveAll();

            // Row order is fixed: manager first, then coach 1, then coach 2.
            this.ManagerEffectTextSet(m_managerInfo.firstManagerData, true);
            this.ManagerEffectTextSet(m_managerInfo.firstCoach1Data, false);
            this.ManagerEffectTextSet(m_managerInfo.firstCoach2Data, false);

            // Opened only after every row has been added.
            this.m_scrollViewController.Open(false);

        }

        /// <summary>
        /// 各テキストの表示
        /// </summary>
        /// <param name="managerCard"></param>
        /// <param name="isManager"></param>
        void ManagerEffectTextSet(ManagerCard managerCard, bool isManager)
        {
            // Fetched first because it also sets the team-name wildcard; list[0] and list[1] are
            // read below.
            List<string> list = Define.Manager.ManagerDefines.GetManagerEffectList(managerCard);

            // Returns without building the row if the controller yields no item.
            GameObject item = this.m_scrollViewController.AddItemWithUIDragScrollView(this.managerPrefab, true);
            if (item == null)
            {
                return;
            }
            // Clones of the inactive template start inactive, so each row is activated explicitly.
            item.SetActive(true);

            // 効果説明(1行目)
            GameObject effect1 = item.transform.FindChild("Effect_1/Label_Effect").gameObject;
            if (effect1 != null)
            {
                UILabel label = effect1.GetComponent<UILabel>();
                if (label != null)
                {
                    // コーチ強化状態によって発動する効果があるので、説明は変える
                    if (!isManager && managerCard.spec.EffectId == 0)
                    {
                        // A coach with EffectId 0 shows the same default text on both effect lines
                        // instead of the spec details.
                        label.text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.MANAGER_DEFAULT_NOT_EFFECT_COACH);
                    }
                    else
                    {
                        // Wrapped to at most 3 rows of 20 half-width characters each.
                        label.text = StringConversion.JPHyphenation(MaxTextLength, MaxRow, list[0]);
                    }
                }
            }

            // 効果説明(2行目)
            effect1 = item.transform.FindChild("Effect_2/Label_Effect").gameObject;
            if (effect1 != null)
            {
                UILabel label = effect1.GetComponent<UILabel>();
                if (label != null)
                {
                    // コーチ強化状態によって発動する効果があるので、説明は変える
                    if (!isManager && managerCard.spec.EffectId == 0)
                    {
                        label.text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.MANAGER_DEFAULT_NOT_EFFECT_COACH);
                    }
                    else
                    {
                        label.text = StringConversion.JPHyphenation(MaxTextLength, MaxRow, list[1]);
                    }
                }
            }

            // タイトル
            effect1 = item.transform.FindChild("Title/Label_Caption").gameObject;
            if (effect1 != null)
            {
                UILabel label = effect1.GetComponent<UILabel>();
                if (label != null)
                {
                    // Only the title distinguishes the manager row from the coach rows.
                    if (isManager == true)
                    {
                        label.text = GetText(TextId.MANAGER_EFFECT);
                    }
                    else
                    {
                        label.text = GetText(TextId.MANAGER_EFFECT_COACH);
                    }
                }
            }

            // レア度
            // データが不完全でRarityが0になっている不具合への対応
            effect1 = item.transform.FindChild("Title/Label_Lv").gameObject;
            if (effect1 != null)
            {
                UILabel label = effect1.GetComponent<UILabel>();
                if (label != null)
                {
                    // Values below 3 are raised to 3 before the cast; for example, rarity 0 or 1
                    // is passed as 3, while 5 stays 5. powerupCount is passed unchanged.
                    label.text = Define.Manager.ManagerDefines.GetManagerEffectLv(
                            (Define.Player.Rarity)Mathf.Max(managerCard.info.rarity, 3),
                            managerCard.info.powerupCount);
                }
            }

            GameObject miniObj = item.transform.FindChild("Mini_Card").gameObject;
            if (miniObj != null)
            {
                // The placeholder sprite is removed (at the end of the frame) before the real mini
                // card is added in its place.
                GameObject.Destroy( miniObj.GetComponent<UISprite>() );

                // Instantiates the loaded prefab as a child of the Mini_Card slot.
                GameObject miniInstance = NGUITools.AddChild(miniObj, this.miniCard);

                MiniCardDrawer miniCardDrawer = miniInstance.GetComponent<MiniCardDrawer>();
                
                if( this.miniCard != null )
                {
                    // The second argument is true for coach rows and false for the manager row.
                    miniCardDrawer.SetManagerInfo(managerCard, !isManager);

                    // A double-click action is attached only when the card's planLineId is
                    // nonzero.
                    if( managerCard.info.planLineId != 0 )
                    {
                        miniCardDrawer.OnDoubleClickAction = (GameObject target) =>
                        {
                            // The lambda captures this row's managerCard, so each row posts the
                            // cue with its own card.
                            MonoBehaviourSingleton<CueManager>.Instance.Post(new ManagerCue(Cue.Category.UI, ManagerCue.Id.MiniCardDoubleClick).With(managerCard));
                        };
                    }
                }
            }
        }
    }
}
